/*
 * Bobbing pickup: each frame it shifts vertically by a cosine of time, and on player contact it
 * plays audioSrdce through NinjaSystem and destroys itself.
 */
using UnityEngine;

public class SrdcePeklo : MonoBehaviour
{
    public AudioClip audioSrdce;

    private Transform tr;
    private NinjaSystem ninjaSystem;

    void Awake()
    {
        tr = transform;
    }

    void Start()
    {
        ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();
    }

    void Update()
    {
        // The vertical speed is 0.05·cos(3t) per second, so the object oscillates around its
        // start.
        tr.localPosition += new Vector3(0,Mathf.Cos(Time.time * 3f)*0.05f,0) * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            ninjaSystem.PrehrejZvuk(audioSrdce);
            Destroy(gameObject);
        }
    }
}
