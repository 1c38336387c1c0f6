/*
 * Kills the player on touch: if the player enters the trigger while alive and muzeZabijet is set,
 * it sets the control's smrt flag.
 */
using UnityEngine;

public class ZabijNaDotek : MonoBehaviour
{
    private Ovladani ovladani;
    /// <summary>
    /// ZpomalovacPosunuVeci clears this while it slows the object.
    /// </summary>
    public bool muzeZabijet = true;

    void Start()
    {
        ovladani = GameObject.FindGameObjectWithTag("Player").GetComponent<Ovladani>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!(ovladani.smrt) && muzeZabijet) //pokud ninja nezemrel a ty je dovoleno zabijet
        {
            //zemri
            if (other.tag == "Player")
            {
                ovladani.smrt = true;
                print("Zabijim");
            }
        }

    }
}
