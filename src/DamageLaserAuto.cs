/*
 * Casts a short ray from the gun each frame against the Player layer only. On a hit it spawns an
 * explosion at the hit point and drains the player car's health. Either way it draws a
 * LineRenderer beam from the gun to the aim point.
 */
using UnityEngine;

public class DamageLaserAuto : DamageBase
{

	public Vector3 AimPoint;
	public GameObject Explosion;

	private LineRenderer trail;
	GenericCar playerGo;
	
	public int Range = 2;
	
	void Awake()
	{
		// Looks up the current car by name, then falls back to the first of MainCar0 to MainCar2
		// that exists.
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
	}
	
	void Update()
	{
		trail = gameObject.GetComponent<LineRenderer>();
		RaycastHit hit;
		
		//raycast from gun along a ray in the gun's forward direction
		//if it hit
		if (Physics.Raycast(transform.position, transform.forward, out hit, Range, 1<<LayerMask.NameToLayer("Player")))
		{
			Debug.DrawRay(transform.position, transform.forward*Range, Color.red);
			AimPoint = hit.point;
			
			if (Explosion != null)
			{
				GameObject explo = (GameObject)Instantiate(Explosion,AimPoint, transform.rotation);
				// Scaling by deltaTime makes Damage a rate per second while the beam stays on the
				// car; damage is applied only when an Explosion prefab is set.
				playerGo.ApplyDamage(Damage*Time.deltaTime);
				
				if(explo)
				{
					DamageBase eDamageBase = explo.GetComponent<DamageBase>();
					if(eDamageBase)
					{
						eDamageBase.TargetTag = TargetTag;
					}
				}
			}
			
		}
		else
		{
			AimPoint = transform.forward+ new Vector3(transform.position.x - Range+1, transform.position.y, transform.position.z);
			Debug.DrawRay(transform.position, transform.forward*Range, Color.blue);
		}
		
		if (trail)
		{
				trail.SetPosition(0, transform.position);
				trail.SetPosition(1, AimPoint);
		}
		
	}
	
}
