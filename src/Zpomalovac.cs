using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider2D))]

public class Zpomalovac : MonoBehaviour
{
    private float puvodniRychlost;
    public float jakDlouhoZpomalovat = 1f;

    /// <summary>
    /// Slows tagged shots to 0.05 for jakDlouhoZpomalovat seconds, then restores their speed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "OstepProps" || other.tag == "HvezdiceProps")
        {
            // Shots with these tags need a LetStrely component.
            LetStrely provadenyLetZpomal = other.gameObject.GetComponent<LetStrely>();

            puvodniRychlost = provadenyLetZpomal.rychlostStrely;

            StartCoroutine(Zpomal(provadenyLetZpomal));
        }
    }

    IEnumerator Zpomal(LetStrely letStrely)
    {
        letStrely.rychlostStrely = 0.05f;
        yield return new WaitForSeconds(jakDlouhoZpomalovat);
        letStrely.rychlostStrely = puvodniRychlost;
    }
}
