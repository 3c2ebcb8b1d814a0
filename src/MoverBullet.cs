/*
 * Drives a homing enemy bullet. Start finds the player car and, two seconds later, picks a random
 * marker under the grandparent's TargetHolder and shows it. Update then turns the bullet toward
 * that marker, while FixedUpdate pushes it forward at Speed. On impact with anything named
 * differently it hides the marker and plays Effect. It damages the player once if within
 * ExplosionRadius and shakes the camera; otherwise it is destroyed after Lifetime seconds.
 */
using UnityEngine;

public class MoverBullet : WeaponBase
{
	public int Lifetime;
	public float Speed = 80.0f;
	public float SpeedMax = 80.0f;
	public float SpeedMult = 1.0f;
	public float Damping = 3f;
	
	GameObject target;
	GameObject targetHolder;
	
	public bool Explosive = false;
	public float TimeActive = 0;
	public float ExplosionRadius = 20;
	public float ExplosionForce = 1000;
	public float Damage = 10;
	public bool HitedActive = true;
	GenericCar playerGo;
	GameObject bulletHolder;
	
	public GameObject Effect;
	int tempRandomChild;
	private int playerLayer;
	GameStatus gameStatus;
	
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
			Debug.Break();
		}

		gameStatus = GameManager.Instance.GetGameStatus();
		playerLayer = LayerMask.NameToLayer("Player");
		// This requires the bullet to sit two levels deep under an object with a TargetHolder
		// child.
		targetHolder = transform.parent.parent.FindChild("TargetHolder").gameObject;
		Invoke("FindTarget" , 2.0f);
		Destroy(gameObject , Lifetime);
	}
	
	void FindTarget()
	{
		// The upper bound is exclusive, so with three markers the index is 0, 1 or 2; at least one
		// child is needed.
		int ChildIndex = Random.Range(0,targetHolder.transform.childCount);
		target = targetHolder.transform.GetChild(ChildIndex).gameObject;
		target.GetComponent<MeshRenderer>().enabled = true;
	}
	
	void FixedUpdate ()
	{
		if (!rigidbody) 
		{
			return;
		}
		
		// Unless RigidbodyProjectile is set, velocity is overwritten each step, so physics forces
		// do not bend the path; otherwise the bullet is turned to face its velocity.
		if (!RigidbodyProjectile)
		{
			rigidbody.velocity = transform.TransformDirection(Vector3.forward * Speed);
		}
		else if (rigidbody.velocity.normalized != Vector3.zero)
		{
			transform.forward = rigidbody.velocity.normalized;
		}
		
		if (Speed < SpeedMax)
		{
			Speed = Speed + SpeedMult * Time.fixedDeltaTime;
		}
	}
	
	public void Active()
	{
		if (Effect)
		{
			GameObject effect = (GameObject)Instantiate(Effect, transform.position, transform.rotation);
			Destroy(effect, 3.0f);
		}
		Destroy (gameObject);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(gameStatus.savedProperties.currentLevel < 5)
		{
			this.Damage = 5;
		}else
		{
			this.Damage = 20;
		}
		
		if(collision.gameObject.name != transform.name)
		{		
			if(target)
			{
				target.GetComponent<MeshRenderer>().enabled = false;
			}
			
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
		return;
	}
	
	void Update()
	{
		if (target)
		{		
			Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - this.transform.position);
			// Damping times deltaTime is the fraction of the turn made per frame, so a higher
			// Damping homes more tightly.
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * Damping);
		}	
	}
}
