/*
 * Flies a shotgun pellet forward at Speed, rising toward SpeedMax, and destroys it after Lifetime
 * seconds; with Lifetime left at 0 it is removed at the end of its first frame.
 */
using UnityEngine;

public class MoverBulletShootgun : WeaponBase
{
	public int Lifetime;
	public float Speed = 80.0f;
	public float SpeedMax = 80.0f;
	public float SpeedMult = 1.0f;
	public float Damping = 3f;


	

	void Start()
	{
		Destroy(gameObject , Lifetime);
	}

	void FixedUpdate ()
	{
		if (!rigidbody) 
		{
			return;
		}
		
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
}
