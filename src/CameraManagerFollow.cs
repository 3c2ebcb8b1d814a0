using UnityEngine;

/// <summary>
/// Keeps the level camera behind the player car, and shakes it while the shake time left runs down.
/// </summary>
public class CameraManagerFollow : MonoBehaviour
{
	public static bool cameraShake;
	public static float timeForShake = 0.5f;
	public static float tempTimeForShake;

	public Vector3 offset = new Vector3 (0, 5, -12);
	public float shakeAmount = 0.3f;
	private Transform target;

	private void Start ()
	{
		GameObject playerGo = GameObject.Find ("MainCar" + GameManager.Instance.GetGameStatus ().savedProperties.currentCar);
		for (int i = 0; i < 3 && playerGo == null; i++) {
			playerGo = GameObject.Find ("MainCar" + i);
		}
		target = playerGo.transform;
	}

	private void LateUpdate ()
	{
		if (!target) {
			return;
		}
		transform.position = target.position + offset;
		if (cameraShake) {
			transform.position += new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0);
			tempTimeForShake -= Time.deltaTime;
			if (tempTimeForShake <= 0) {
				cameraShake = false;
			}
		}
	}
}
