using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider2D))]

public class Zpomalovac : MonoBehaviour
{
    public float jakDlouhoZpomalovat = 1f;

    /// <summary>
    /// Slows tagged shots to 0.05 for jakDlouhoZpomalovat seconds, then restores their speed. A shot
    /// that is still slowed keeps its first slowdown.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "OstepProps" || other.tag == "HvezdiceProps")
        {
            // Shots with these tags need a LetStrely component.
            LetStrely provadenyLetZpomal = other.gameObject.GetComponent<LetStrely>();

            if (provadenyLetZpomal.rychlostStrely == 0.05f) return;

            StartCoroutine(Zpomal(provadenyLetZpomal, provadenyLetZpomal.rychlostStrely));
        }
    }

    IEnumerator Zpomal(LetStrely letStrely, float puvodniRychlost)
    {
        letStrely.rychlostStrely = 0.05f;
        yield return new WaitForSeconds(jakDlouhoZpomalovat);
        letStrely.rychlostStrely = puvodniRychlost;
    }
}
