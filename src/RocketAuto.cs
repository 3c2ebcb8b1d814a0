/*
 * Launches seeking rockets taken from PoolingScript. Start finds the player car and waits a random
 * 0.5 to 2 seconds, so that launchers fire out of step. After that, every 5 seconds a rocket is
 * fired, but only if the launcher is between 0 and 200 units ahead of the car along z and the car
 * is not stopped.
 */
using System.Collections;
using UnityEngine;

public class RocketAuto : MonoBehaviour {

	private GameObject Missile;
	private float launchTime;
	private GameObject playerGo;

	void Start()
	{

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
		Missile = Resources.Load("Bullet/RocketAuto") as GameObject;
		float randomTimeStart = Random.Range(0.5f, 2f);
		Invoke(("StartRocketLauncher"),randomTimeStart);
	}

	void StartRocketLauncher()
	{
		StartCoroutine(InstantiateRocket());
	}

	IEnumerator InstantiateRocket()
	{
		float distancebetweenRocketAndCar = transform.position.z - playerGo.transform.position.z;
		if(!LevelController.stopCar && distancebetweenRocketAndCar < 200f && distancebetweenRocketAndCar > 0)
		{
			GameObject bullet = PoolingScript.current.GetRocketAutoObject();
			bullet.transform.position = transform.position;
			bullet.transform.rotation = transform.rotation;
			bullet.SetActive(true);
			// Rearming the mover and damage parts after SetActive resets the speed, lock and
			// rocket health left from any earlier flight.
			bullet.GetComponent<MoverMissileAuto>().SetVariableMissle();
			bullet.GetComponent<MoverMissileAuto>().enabled = true;
			DamageRocketAuto rocket = bullet.GetComponent<DamageRocketAuto>();
			rocket.StartDamageRocketAuto();
			
			bullet.transform.forward = transform.right;
		}
		yield return new WaitForSeconds(5f);
		StartCoroutine(InstantiateRocket());
	}
}
