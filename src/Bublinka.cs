/*
 * Short-lived floating sprite: on Start it picks a sprite according to its kind and schedules its
 * own destruction after one second, then each frame it drifts upward at 0.2 units per second while
 * fading out.
 */
using UnityEngine;

public class Bublinka : MonoBehaviour
{
    public enum TypBublinky {Zniceni, SmrtEnemy,Vystrel, SmrtHrace};
    public TypBublinky bublinka;

    private Transform tr;
    private SpriteRenderer spriteRenderer;

    public Sprite[] bublinkaSprite;
    public Sprite[] bublinkaSpriteSmrt;

	private float alfa = 1f;

	void Start ()
	{
	    tr = transform;
	    spriteRenderer = GetComponent<SpriteRenderer>();

        // Zniceni, SmrtEnemy and Vystrel use fixed indices 0 to 2 of bublinkaSprite, so that array
        // needs at least three entries; SmrtHrace picks any entry of bublinkaSpriteSmrt, whose
        // upper bound is exclusive.
        switch (bublinka)
        {
            case TypBublinky.Zniceni:
                spriteRenderer.sprite = bublinkaSprite[0];
                break;
            case TypBublinky.SmrtEnemy:
                spriteRenderer.sprite = bublinkaSprite[1];
                break;
            case TypBublinky.Vystrel:
                spriteRenderer.sprite = bublinkaSprite[2];
                break;
            case TypBublinky.SmrtHrace:
                spriteRenderer.sprite = bublinkaSpriteSmrt[Random.Range(0,bublinkaSpriteSmrt.Length)];
                break;
        }

        Destroy(gameObject, 1);
	}
	

	void Update ()
	{
        tr.localPosition += new Vector3(0, 0.2f, 0)*Time.deltaTime;

	    // Alpha drops by one per second, reaching zero at about the time the one-second Destroy
	    // fires.
	    alfa -= Time.deltaTime;
        spriteRenderer.color = new Vector4(1,1,1,alfa);
	}
}
