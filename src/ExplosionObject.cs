using UnityEngine;

/// <summary>
/// A pooled rocket explosion.
/// </summary>
public class ExplosionObject : MonoBehaviour
{
	/// <summary>
	/// Once it has played, after 2 s, it turns itself off and so goes back to its pool.
	/// </summary>
	private void OnEnable ()
	{
		Invoke ("ReturnToPool", 2f);
	}

	private void ReturnToPool ()
	{
		gameObject.SetActive (false);
	}

	public void StartSoundExplosion ()
	{
		if (GameManager.Instance.GetGameStatus ().savedProperties.soundOn) {
			GetComponent<AudioSource> ().Play ();
		}
	}
}
