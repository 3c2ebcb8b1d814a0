/*
 * Handles the damage side of an enemy rocket. StartDamageRocketAuto must run on each launch before
 * any collision, since it finds the player car, caches game status and resets the rocket's health.
 * A rocket ends in one of two ways, both through Active, which places an explosion from
 * PoolingScript and deactivates the rocket. Hitting something damages the player if inside
 * ExplosionRadius and shakes the camera. Being shot down goes through ObjectHit.
 */
using UnityEngine;

public class DamageRocketAuto : DamageBase
{
	public bool Explosive = false;
	public float TimeActive = 0;
	public int RocketLife = 20;
	public int TempRocketLife;
	private int playerLayer;
	
	public float ExplosionRadius = 20;
	public float ExplosionForce = 1000;
	public bool HitedActive = true;

	GenericCar playerGo;
	GameStatus gameStatus;

	public void Active()
	{
		GameObject explosionRocket = PoolingScript.current.GetExplosionRocketObject();
		// If no explosion object is available, the rocket is left active and keeps flying.
		if(explosionRocket == null)
		{
			return;
		}
		explosionRocket.transform.position = transform.position;	
		explosionRocket.transform.rotation = transform.rotation;	
		explosionRocket.SetActive(true);
		explosionRocket.GetComponent<ExplosionObject>().StartSoundExplosion();
		DisableGameObject();
	}

	public void StartDamageRocketAuto ()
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

		gameStatus = GameManager.Instance.GetGameStatus();
		TempRocketLife = RocketLife;
		playerLayer = LayerMask.NameToLayer("Player");

	}

	void DisableGameObject()
	{
		gameObject.GetComponent<MoverMissileAuto>().enabled = false;
		gameObject.SetActive(false);
	}

	public void ObjectHit(int damage)
	{
		// Each hit lowers TempRocketLife, reset from RocketLife on every launch. With the default
		// of 20, two hits of 10 destroy the rocket.
		TempRocketLife = TempRocketLife - damage;
		if(TempRocketLife <= 0)
		{
			Active();

			gameStatus.savedProperties.totalMissileDestroy++;
			if(gameStatus.savedProperties.totalMissileDestroy >= 100)
			{
				// Every destroyed rocket from the 100th on submits the achievement again.
				GameManager.Instance.GetAchievementManager().SubmitAchievement(AchievementName.Destroy100Missiles);
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		// Levels below 5 give 5 damage, later levels 20.
		if(gameStatus.savedProperties.currentLevel < 5)
		{
			this.Damage = 5;
		}else
		{
			this.Damage = 20;
		}

		// Hits on another object with the same name, such as a second rocket, are ignored.
		if(collision.gameObject.name != transform.name)
		{
			Active();
			Collider[] colliders = Physics.OverlapSphere(collision.contacts[0].point, ExplosionRadius);
			foreach (Collider hit in colliders)
			{
				if(hit.gameObject.layer == playerLayer)
				{	
					playerGo.ApplyDamage(Damage);
					CameraManagerFollow.cameraShake = true;
					CameraManagerFollow.tempTimeForShake = CameraManagerFollow.timeForShake;
					return;
				}
			}
		}
	}
}
