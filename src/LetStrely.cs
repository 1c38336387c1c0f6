/*
 * Straight-flying shot: Start turns the direction into a unit vector, rotating the sprite for up
 * and down and mirroring its x scale for left. Each frame it then moves by that vector times
 * rychlostStrely per second.
 */
using UnityEngine;

public class LetStrely : Strileni
{

    private Vector3 posunStrely = Vector3.zero;

    void Start()
    {
        switch (smerStrely)
        {
            case SmerStrely.Nahoru:
                transform.rotation = Quaternion.Euler(0, 0, 90);
                posunStrely = new Vector3(0, 1, 0);
                break;
            case SmerStrely.Dolu:
                transform.rotation = Quaternion.Euler(0, 0, -90);
                posunStrely = new Vector3(0, -1, 0);
                break;
            case SmerStrely.Doprava:
                posunStrely = new Vector3(1, 0, 0);
                break;
            case SmerStrely.Doleva:
                transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
                posunStrely = new Vector3(-1, 0, 0);
                break;
        }
        if (znicPoCase)
        {
            // With znicPoCase set, the shot removes itself after 20 seconds.
            Destroy(gameObject, 20);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // rychlostStrely is read every frame, so changing it slows or speeds a shot already in
        // flight.
        transform.localPosition += posunStrely*rychlostStrely*Time.deltaTime;
    }
}
