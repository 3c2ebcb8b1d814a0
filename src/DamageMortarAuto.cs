/*
 * Handles a mortar shell's impact. On a collision with anything whose name differs from its own,
 * it plays Effect and destroys the shell. If a Player-layer collider lies within 5 units of the
 * contact, it deals a fixed 10 damage to the car found in Start.
 */
using UnityEngine;

public class DamageMortarAuto : DamageBase
{
	public bool Explosive = false;
	public float TimeActive = 0;
	public float ExplosionRadius = 20;
	public float ExplosionForce = 1000;
	public bool HitedActive = true;
	GenericCar playerGo;
	private int playerLayer;
	
	public void Active()
	{
		if (Effect)
		{
			GameObject effect = (GameObject)Instantiate(Effect, transform.position, transform.rotation);
			Destroy(effect, 3.0f);
		}
		Destroy(gameObject);
	}
	
	void Start()
	{

		GameObject currentCarGo = GameObject.Find("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar);
		if(currentCarGo)
		{
			playerGo = currentCarGo.GetComponent<GenericCar>();
		}
		if(playerGo == null)
		{
			for(int i = 0; i < 3; i++)
			{
				GameObject tempGo =  GameObject.Find("MainCar" + i);
				if(tempGo)
				{
					playerGo = tempGo.GetComponent<GenericCar>();
					break;
				}
				
			}
		}
		if(playerGo == null)
		{
			Debug.Log("acuma sigur nu-i nici o masina in scena");
			// With no car in the scene this pauses the editor, since playerGo would be null at
			// impact.
			Debug.Break();
		}

		playerLayer = LayerMask.NameToLayer("Player");
	}
	
	void OnCollisionEnter(Collision collision)
    {
		if(collision.gameObject.name != transform.name)
		{
			Active();
			Collider[] colliders = Physics.OverlapSphere(collision.contacts[0].point, 5);
			foreach (Collider hit in colliders)
			{
				print(hit.gameObject.layer);
				print(playerLayer);
				if(hit.gameObject.layer == playerLayer)
				{
					playerGo.ApplyDamage(10);
					// Returning here applies damage once per impact, however many player colliders
					// overlap the sphere.
					return;
				}
			}
		}
		return;
    }
}
