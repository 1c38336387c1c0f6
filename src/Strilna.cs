/*
 * Turret that fires repeatedly: Start finds NinjaSystem, picks the shot prefab by typStrely, works
 * out a spawn offset from the direction, and schedules Strilej after prvniVystrel seconds and then
 * every jakCastoStrili seconds. Each shot receives this turret's direction and speed.
 */
using UnityEngine;

public class Strilna : Strileni
{
    private NinjaSystem ninjaSystem;
    public enum TypStrely { Hvezdice, Ostep, HvezdiceOdraziva};
    public TypStrely typStrely;
    public float prvniVystrel;
    public float jakCastoStrili;

    private Transform strela;
    private Transform strelaInstance;
    private Vector3 startOffset = Vector3.zero;

	void Start () {
	    ninjaSystem = GameObject.FindGameObjectWithTag("NinjaSystem").GetComponent<NinjaSystem>();

        switch (typStrely)
        {
            case TypStrely.Hvezdice:
                strela = ninjaSystem.Hvezdice;
                break;
            case TypStrely.HvezdiceOdraziva:
                strela = ninjaSystem.HvezdiceOdraziva;
                break;
            case TypStrely.Ostep:
                strela = ninjaSystem.Ostep;
                break;
        }


        // The offset sits half a unit against the flight direction; for example, Doprava spawns at
        // the turret position plus (-0.5, 0, 0).
        switch (smerStrely)
        {
            case SmerStrely.Nahoru:
                startOffset = new Vector3(0, -0.5f, 0);
                break;
            case SmerStrely.Dolu:
                startOffset = new Vector3(0, 0.5f, 0);
                break;
            case SmerStrely.Doprava:
                startOffset = new Vector3(-0.5f, 0, 0);
                break;
            case SmerStrely.Doleva:
                startOffset = new Vector3(0.5f, 0, 0);
                break;
        }

        InvokeRepeating("Strilej", prvniVystrel, jakCastoStrili);
	}
	
    void Strilej()
    {
        // The bouncing star spawns at the turret's own position, without an offset.
        if(typStrely == TypStrely.HvezdiceOdraziva)
        {
            strelaInstance = Instantiate(strela, transform.position, Quaternion.identity) as Transform;
        }
        else
        {
            strelaInstance = Instantiate(strela, transform.position + startOffset, Quaternion.identity) as Transform;
        }

        // These are set right after Instantiate and before the shot's Start runs, so the shot's
        // Start reads the turret's values.
        strelaInstance.GetComponent<Strileni>().smerStrely = this.smerStrely;
        strelaInstance.GetComponent<Strileni>().rychlostStrely = this.rychlostStrely;

    }

}
