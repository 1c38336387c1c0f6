/*
 * Every half second, starting at once, enables the PosunVeci on this object while the linked
 * Spoustec's spust is set, and disables it otherwise.
 */
using UnityEngine;

public class SpoustecPosunuVeci : MonoBehaviour
{
    private PosunVeci posunVeci;
    public Spoustec spoustec;

    void Awake()
    {
        posunVeci = GetComponent<PosunVeci>();

        InvokeRepeating("ZapniVypniPosunVeci",0,0.5f);
    }

    void ZapniVypniPosunVeci()
    {
        if(spoustec.spust)
        {
            posunVeci.enabled = true;
        }
        else
        {
            posunVeci.enabled = false;
        }
    }
}
