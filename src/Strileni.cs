/*
 * Shared shot settings: direction, speed and timed self-destruction.
 */
using UnityEngine;

public class Strileni : MonoBehaviour
{
    public enum SmerStrely { Doleva, Doprava, Nahoru, Dolu };
    public float rychlostStrely;
    public SmerStrely smerStrely;
    public bool znicPoCase = true;
}
