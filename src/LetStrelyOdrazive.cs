/*
 * Physics-driven shot: Start gives the Rigidbody2D a diagonal velocity and a spin, and the body
 * handles all later motion.
 */
using UnityEngine;

public class LetStrelyOdrazive : Strileni {

    private Rigidbody2D rb;

    void Awake() {
        rb = rigidbody2D;
    }

    void Start()
    {
        // Directions are paired: Doleva and Nahoru launch up-left, while Doprava and Dolu launch
        // down-left; with rychlostStrely 3 the velocity is (-3, 3) or (-3, -3).
        switch (smerStrely)
        {
            case SmerStrely.Doleva:
            case SmerStrely.Nahoru:
                transform.rotation = Quaternion.Euler(0, 0, 90); //pro otoceni sprite
                rb.velocity = new Vector3(-rychlostStrely, rychlostStrely, 0); //vystrel
                rb.AddTorque(rychlostStrely); //rotace
                break;
            case SmerStrely.Doprava:
            case SmerStrely.Dolu:
                transform.rotation = Quaternion.Euler(0, 0, -90); //pro otoceni sprite
                rb.velocity = new Vector3(-rychlostStrely, -rychlostStrely, 0); //vystrel
                rb.AddTorque(rychlostStrely); //rotace
                break;
        }      
        if (znicPoCase)
        {
            Destroy(gameObject, 20);
        }

    }

}
