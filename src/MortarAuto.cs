using System.Collections;
using UnityEngine;

public class MortarAuto : MonoBehaviour
{

	private GameObject Missile;
	public float timeToDestroy;
	private GameObject playerGo;
	public  float  delayTime = 3;
	
	void Start()
	{
		
		// Current car first, then the first of MainCar0..MainCar2 that exists.
		playerGo = GameObject.Find("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar);
		if(playerGo == null)
		{
			for(int i = 0; i < 3; i++)
			{
				playerGo =  GameObject.Find("MainCar" + i);
				if(playerGo)
				{
					break;
				}
				
			}
		}
		Missile = Resources.Load("Bullet/MortarAuto") as GameObject;
		StartCoroutine(InstantiateMortar());
	}

	IEnumerator InstantiateMortar()
	{

		// The distance is taken after the wait, so the check uses where the car is when it fires.
		yield return new WaitForSeconds(delayTime);

		float distancebetweenRocketAndCar = transform.position.z - playerGo.transform.position.z;

		// Fires only while the mortar is ahead of the car along z by less than 400. For example,
		// mortar z 1000 and car z 700 give 300, so it fires; at car z 1010 the value is -10, so it
		// does not.
		if(!LevelController.stopCar && distancebetweenRocketAndCar < 400f && distancebetweenRocketAndCar > 0)
		{
			Vector3 direction = transform.right;
			Vector3 missileposition = transform.position;
			Quaternion missilerotate = transform.rotation;
			
			GameObject bullet = Instantiate(Missile, missileposition, missilerotate) as GameObject;
			
			// make bullet a child of the ai car just to keep it attachted to its car
			bullet.transform.SetParent(transform);
			
			bullet.transform.forward = direction;
		}



		// Repeats forever, one attempt per delayTime, whether or not it fired.
		StartCoroutine(InstantiateMortar());
	}
}
