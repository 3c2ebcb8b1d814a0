using UnityEngine;

/// <summary>
/// The player car. While the level runs it drives its Rigidbody from the input (up and down speed
/// it up and slow it down, left and right tilt it) and fires: the gun at any weapon level, the
/// special weapon from weapon level 2. Each weapon's readiness is reported from 0 to 100.
/// </summary>
public class WheelCar : GenericCar
{
	public static bool takeDamage;
	public static bool flip;

	public Transform gunMuzzle;
	public float acceleration = 15f;
	public float maxSpeed = 20f;
	public float tiltSpeed = 90f;
	public float fireRate = 0.2f;
	public float secondFireRate = 2f;

	private float fireTime;
	private float secondFireTime;

	public override void Move (UserInput input)
	{
		base.Move (input);
		if (LevelController.carDead || LevelController.stopCar) {
			return;
		}

		float speed = Vector3.Dot (carRigidbody.velocity, transform.forward);
		if (inputReader.up) {
			speed = Mathf.Min (speed + acceleration * Time.deltaTime, maxSpeed);
		}
		if (inputReader.down) {
			speed = Mathf.Max (speed - acceleration * Time.deltaTime, -maxSpeed / 2);
		}
		carRigidbody.velocity = transform.forward * speed;

		if (inputReader.left) {
			transform.Rotate (new Vector3 (-tiltSpeed * Time.deltaTime, 0, 0));
		}
		if (inputReader.right) {
			transform.Rotate (new Vector3 (tiltSpeed * Time.deltaTime, 0, 0));
		}

		Fire ();
	}

	/// <summary>
	/// Shots leave the muzzle along its up axis, the way Bullet casts its ray.
	/// </summary>
	private void Fire ()
	{
		fireTime += Time.deltaTime;
		secondFireTime += Time.deltaTime;

		if (inputReader.fire && fireTime >= fireRate) {
			fireTime = 0;
			GameObject bullet = Instantiate (Resources.Load ("Bullet/Bullet"), gunMuzzle.position, gunMuzzle.rotation) as GameObject;
			bullet.GetComponent<Bullet> ().gunMuzzle = gunMuzzle.gameObject;
			bullet.GetComponent<Bullet> ().ShootBullet ();
			Destroy (bullet, 2f);
		}

		if (inputReader.secondFire && gameStatus.currentWeapon >= 2 && secondFireTime >= secondFireRate) {
			secondFireTime = 0;
			Instantiate (Resources.Load ("Bullet/Shootgun"), gunMuzzle.position, Quaternion.LookRotation (gunMuzzle.up));
		}

		TriggerCooldownChangedEvent (Mathf.Min (fireTime / fireRate, 1f) * 100);
		TriggerSecondCooldownChangedEvent (Mathf.Min (secondFireTime / secondFireRate, 1f) * 100);
	}
}
