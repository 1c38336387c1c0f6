/*
 * Deactivates its own object once every listed ZnicitelnaVec reports jeZnicena.
 */
using UnityEngine;

public class ReagujPoZniceni : MonoBehaviour
{
    public ZnicitelnaVec[] znicitelnaVec;

    void Update()
    {
        // An empty array leaves this false, so the object then stays active.
        bool vseZniceno = false;

        foreach (ZnicitelnaVec znicena in znicitelnaVec)
        {
            if (znicena.jeZnicena)
            {
                vseZniceno = true;
            }
            else
            {
                vseZniceno = false;
                break;
            }
        }

        if (vseZniceno)
        {
            gameObject.SetActive(false);
        }

    }
}
