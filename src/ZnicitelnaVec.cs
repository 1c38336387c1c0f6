/*
 * Object a thrown star can destroy: it starts kinematic, and when a trigger tagged Hvezdice
 * enters, it spawns a Zniceni bubble, sets jeZnicena, turns physics on, pushes the object right
 * and destroys the star.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class ZnicitelnaVec : MonoBehaviour
{
	private Transform tr;
	private Rigidbody2D rb2D;
	public bool jeZnicena;
	private NinjaSystem ninjaSystem;

    void Awake()
    {
        // Without a NinjaSystem object the destruction still runs, only without the bubble.
        if(GameObject.FindWithTag("NinjaSystem") != null)
        {
            ninjaSystem = GameObject.FindWithTag("NinjaSystem").GetComponent<NinjaSystem>();
        }
        tr = transform;
        rb2D = rigidbody2D;
        rb2D.isKinematic = true;
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Hvezdice")
        {
            if (ninjaSystem != null) ninjaSystem.InstancujBublinku(tr, Bublinka.TypBublinky.Zniceni, 0f);

            jeZnicena = true;
            rb2D.isKinematic = false;
            rb2D.AddForce(new Vector2(50,0));
            Destroy(other.gameObject);
        }
    }

}
