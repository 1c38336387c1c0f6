/*
 * Each frame parents the player to the platform colliders found by Ovladani's ground probe so it
 * moves with them, and unparents it when none are found. With several platforms, the last one in
 * naPlatforme becomes the parent.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class ParentniNinju : MonoBehaviour 
{	
	Ovladani ovladani;
		
	void Start () 
	{
		ovladani = GameObject.FindWithTag("Player").GetComponent<Ovladani>();
	}
	
	void Update () 
	{
		foreach (var naPlatforme in ovladani.naPlatforme)
		{
			ovladani.transform.parent = naPlatforme.transform;
		}
		
		if (ovladani.naPlatforme.Length == 0)	ovladani.transform.parent = null;
	}
}
