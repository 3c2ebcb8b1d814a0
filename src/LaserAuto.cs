/*
 * Spawns a laser beam as a child of this car after delayTime seconds, pointed along the car's
 * right axis. When timeToDestroy is positive the spawning repeats, and the car's first child is
 * destroyed timeToDestroy seconds after each spawn. For example, delayTime 3 and timeToDestroy 2
 * spawn at 3 s and 6 s and remove a child at 5 s.
 */
using System.Collections;
using UnityEngine;

public class LaserAuto : MonoBehaviour {

	private GameObject Missile;

	public float timeToDestroy;
	public float delayTime = 3;

	void Start()
	{
		Missile = Resources.Load("Bullet/LaserAuto") as GameObject;

		StartCoroutine(InstantiateLaserRay());
	}

	IEnumerator InstantiateLaserRay()
	{
		yield return new WaitForSeconds(delayTime);

		Vector3 direction = transform.right;
		Vector3 missileposition = transform.position;
		Quaternion missilerotate = transform.rotation;
		GameObject bullet = Instantiate(Missile, missileposition, missilerotate) as GameObject;
		
		// make bullet a child of the ai car just to keep it attachted to its car
		bullet.transform.SetParent(transform);
		
		bullet.transform.forward = direction;

	
		if (timeToDestroy > 0)
		{
			StartCoroutine(InstantiateLaserRay());
			yield return new WaitForSeconds(timeToDestroy);

			if (!LevelController.stopCar)
			{
				Destroy(transform.GetChild(0).gameObject);
			}
		}
	}
}
