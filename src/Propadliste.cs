/*
 * Platform that drops after the player lands on it: contact starts a timer that darkens the sprite
 * from white to black over casDrzeni seconds, and after the same delay the body is made
 * non-kinematic so physics takes over.
 */
using UnityEngine;
using System.Collections;

public class Propadliste : MonoBehaviour
{
    public float casDrzeni;

    private bool pocitejPropadnuti;
    private float pocitadlo;
	private Rigidbody2D rb;
	private SpriteRenderer sprite;

    void Awake() {
        sprite = GetComponent<SpriteRenderer>();
        rb = rigidbody2D;
    }

    void Update()
    {
        if (pocitejPropadnuti)
        {
            pocitadlo += Time.deltaTime;

            // Color.Lerp clamps its factor, so the colour stays black once the counter passes
            // casDrzeni.
            sprite.color = Color.Lerp(Color.white, Color.black, pocitadlo * 1f / casDrzeni);
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            pocitejPropadnuti = true;
            StartCoroutine(Propadni());
        }
    }

    IEnumerator Propadni()
    {
        yield return new WaitForSeconds(casDrzeni);

        rb.isKinematic = false;
    }
}
