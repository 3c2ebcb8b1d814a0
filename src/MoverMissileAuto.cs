/*
 * Steers an enemy missile. SetVariableMissle rearms it on each launch with fixed speeds and lock
 * settings and restarts its timers. FixedUpdate pushes it along its forward axis with random
 * noise. Update turns it toward a target and drops targets outside the lock cone; as a seeker it
 * picks the nearest tagged object in range. Half a second before LifeTime ends it triggers the
 * rocket's explosion, and the coroutine deactivates the object at LifeTime.
 */
using UnityEngine;
using System.Collections;

public class MoverMissileAuto : WeaponBase
{
	public bool Seeker = false;
	public float TargetLockDirection = 0.4f;
	public int DistanceLock = 70;
	public int DurationLock = 40;
	public float Damping = 1;
	public float Speed = 80.0f;
	public float SpeedMax = 80.0f;
	public float SpeedMult = 1.0f;
	public Vector3 Noise = new Vector3(20.0f, 20.0f, 20.0f);
	private bool locked = false;
	public float LifeTime = 5;
	private int timetorock = 0;
	private float timeCount;
	private int targetDestroy = 0;
	
	
	void Start()
	{
		timeCount = Time.time;
		StartCoroutine(DisableGameObject());
	}

	public void SetVariableMissle ()
	{
		// Unity calls Start only once per component, so calling it here restarts the lifetime
		// clock and the disable timer for an object that is deactivated and activated again.
		Start ();

		// TargetTag must hold at least one entry.
		TargetTag[0] = "Player";

		timeCount = Time.time;
		
		Damping = 1;
		Speed = 1500;
		SpeedMax = 1700.0f;
		SpeedMult = 500f ;
		TargetLockDirection = 0.5f ;
		DistanceLock = 500;
		DurationLock = 40;
		Seeker = true;
		Target = null;
		locked = false;			
	}
	
	void FixedUpdate ()
	{
		
		// Speed is scaled by the step length, so Speed 1500 with a 0.02 s step gives 30 units per
		// second. Noise of up to 20 per axis is then added and redrawn every step.
		rigidbody.velocity = new Vector3(transform.forward.x * Speed * Time.fixedDeltaTime,transform.forward.y * Speed  * Time.fixedDeltaTime,transform.forward.z * Speed * Time.fixedDeltaTime);
		rigidbody.velocity += new Vector3(Random.Range(-Noise.x, Noise.x),Random.Range(-Noise.y, Noise.y),Random.Range(-Noise.z, Noise.z));
		
		if (Speed < SpeedMax)
		{
			Speed = Speed + SpeedMult * Time.fixedDeltaTime;
		}
	}
	
	void Update()
	{
			if (Time.time >= timeCount + LifeTime - 0.5f)
			{
				if(GetComponent<DamageRocketAuto>())
				{
					GetComponent<DamageRocketAuto>().Active();
				}
			}
			
			if (Target)
			{			
				Quaternion targetRotation = Quaternion.LookRotation(Target.transform.position - this.transform.position);
				// Damping is used directly as the Slerp fraction, so the value 1 set by
				// SetVariableMissle snaps the missile onto the target each frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Damping);
				
				Vector3 dir = (Target.transform.position - transform.position).normalized;
				float dp = Vector3.Dot(dir, transform.forward);
			
				// With TargetLockDirection 0.5 the target is dropped once it is more than 60
				// degrees off the nose.
				if (dp < TargetLockDirection)
				{
					Target = null;
				}
			}
			
			if (Seeker)
			{
			if (locked == false && !Target)
			{
				float distanceMAX= int.MaxValue;
				for (int t = 0; t < TargetTag.Length; t++)
				{
					if (GameObject.FindGameObjectsWithTag(TargetTag[t]).Length > 0)
					{
						GameObject[] targets = GameObject.FindGameObjectsWithTag(TargetTag[t]);
					

					
						for (int i = 0; i < targets.Length; i++)
						{
							if (targets[i])
							{
								
								Vector3 dir = (targets[i].transform.position - transform.position).normalized;
								float dp = Vector3.Dot(dir, transform.forward);
								float distance = Vector3.Distance(targets[i].transform.position, transform.position);


								if (dp >= TargetLockDirection && DistanceLock > distance)
						        {
									if(distanceMAX > distance) {
										distanceMAX = distance;
										Target = targets[i];
									}
									locked = true;
								}
							}
						}
					}
				}
			}
			
			
			if (!Target)
			{
				locked = false;
			}
		}
		
	}

	IEnumerator DisableGameObject()
	{

		yield return new WaitForSeconds(LifeTime);
		gameObject.GetComponent<MoverMissileAuto>().enabled = false;
		gameObject.SetActive(false);

	}
}
