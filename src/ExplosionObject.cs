using UnityEngine;

/// <summary>
/// A pooled rocket explosion.
/// </summary>
public class ExplosionObject : MonoBehaviour
{
	public void StartSoundExplosion ()
	{
		if (GameManager.Instance.GetGameStatus ().savedProperties.soundOn) {
			GetComponent<AudioSource> ().Play ();
		}
	}
}
