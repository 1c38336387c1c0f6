/*
 * Hammer that stays kinematic until its Spoustec fires, then falls under physics; it kills on
 * touch only while moving faster than 0.05 units per second.
 */
using UnityEngine;

public class Kladivo : MonoBehaviour 
{	
	public Spoustec spoustec;
	
	Rigidbody2D rb;
	ZabijNaDotek zabijNaDotek;
	
	void Awake()
	{
		rb = rigidbody2D;
		zabijNaDotek = GetComponent<ZabijNaDotek>();
	}
	
	void Update()
	{
		if (rb.velocity.magnitude < 0.05f)	zabijNaDotek.muzeZabijet = false;
		else	zabijNaDotek.muzeZabijet = true;
		
		if (spoustec.spust)	rb.isKinematic = false;
	}
}
