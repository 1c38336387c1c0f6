/*
 * Trigger plate: a living player entering it sets spust, which SpoustecPosunuVeci reads. From then
 * on the sprite turns from white to red over a tenth of a second.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Spoustec : MonoBehaviour
{
    public bool spust = false;
    private SpriteRenderer sprite;
    private float fazeBarvy;
    private Ovladani ovladani;

    void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    void Start()
    {
        ovladani = GameObject.FindGameObjectWithTag("Player").GetComponent<Ovladani>();
    }

    void Update()
    {
        if (spust)
        {
            fazeBarvy += Time.deltaTime * 10;
            // The clamp holds the phase at one once the sprite is fully red.
            fazeBarvy = Mathf.Clamp01(fazeBarvy);
            sprite.color = Color.Lerp(Color.white, Color.red, fazeBarvy);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && !ovladani.smrt)
        {
            spust = true;
            print("Spoustim");
        }
    }
}
