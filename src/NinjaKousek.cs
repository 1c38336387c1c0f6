/*
 * Debris piece that gets one random push when spawned: sideways between -20 and 20, upward between
 * 0 and 100.
 */
using UnityEngine;

public class NinjaKousek : MonoBehaviour 
{	
	Rigidbody2D rb;
		
	void Awake()
	{
		rb = rigidbody2D;
	}
	
	void Start () 
	{
		float rX = Random.Range(-20f,20f);
		float rY = Random.Range(0f,100f);
		rb.AddForce(new Vector2(rX,rY));
	}
}
