/*
 * Resolves a shot the moment ShootBullet is called, using raycasts along the bullet's local up
 * axis, and applies damage right away; Update then only flies the bullet forward and hides it once
 * it reaches the hit point.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public GameObject gunMuzzle;
	private float speed;
	private bool objWasHit;
	private Vector3 hitPoint;
	private float distanceToTarget;
	private GameObject hitObject;
	private int damage;

	public void ShootBullet()
	{
		// Speed stays 0 until this call, so Update leaves an unfired bullet where it is.
		speed = 100f;

		Ray ray = new Ray(transform.position, transform.up);
		float mDistance = 100;
		damage = 5;

		RaycastHit hit;
		// Only the DynamicObjects layer is tested here, up to 100 units; the nearest such collider
		// becomes the target.
		if (Physics.Raycast(ray, out hit, mDistance, 1 << LayerMask.NameToLayer("DynamicObjects")))
		{
			distanceToTarget = Vector3.Distance (transform.position, hit.point);

			RaycastHit _hit;
            // Any "T4MObj" collider that is closer than the target blocks the shot, so no damage
            // is done.
            if (Physics.Raycast(ray, out _hit, distanceToTarget, 1 << LayerMask.NameToLayer("T4MObj")))
            {
				objWasHit = false;	
            }
			else
			{
				objWasHit = true;
				hitPoint = hit.point;
				hitObject = hit.collider.gameObject;

				if(hitObject.name.Contains("Rocket"))
	            {
	                hitObject.GetComponent<DamageRocketAuto>().ObjectHit(damage);
	            }
	            else
	            {
	                hitObject.GetComponent<TriggerEvent>().ObjectHit(damage);
	                GameObject sparkle = PoolingScript.current.GetSparkleObject();
					if (sparkle == null)
						return;
	
					sparkle.transform.position = hitPoint;
					sparkle.transform.rotation = transform.rotation;
					sparkle.SetActive (true);
	            }
			}
			
		}
		else
		{	
			objWasHit = false;
		}
	}

	void Update()
	{
		if (objWasHit)
		{
			// Only world z is compared, so the bullet is hidden once it has moved to or past the
			// hit point along z; when nothing was hit, this class never hides it.
			if (transform.position.z >= hitPoint.z)
			{
				SetDisable();
			}
		}

		transform.Translate(0, speed * Time.deltaTime, 0, Space.Self);
	}

	void SetDisable()
	{
		gameObject.SetActive(false);
	}
}
