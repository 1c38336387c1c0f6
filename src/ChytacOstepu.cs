using UnityEngine;

public class ChytacOstepu : MonoBehaviour 
{	
	/// <summary>
	/// A spear that hits this trigger stops flying and becomes solid ground on the Zeme layer, so
	/// the ninja can stand on it or grab it.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Ostep")
		{
			other.gameObject.GetComponent<LetStrely>().enabled = false;
			//Pokud ostep chyta, tak meni layer a vsechny collidery na solid, provadi se z duvodu chytani hrace
			CircleCollider2D[] ostepKoliders = other.gameObject.GetComponents<CircleCollider2D>();
			foreach (var item in ostepKoliders)
			{
				item.isTrigger = false;	
			}
			other.gameObject.layer = LayerMask.NameToLayer("Zeme"); //solidni layer
		}
	}
}
