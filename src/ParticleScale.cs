using UnityEngine;

/// <summary>
/// A pooled particle effect.
/// </summary>
public class ParticleScale : MonoBehaviour
{
	public void StartParticle ()
	{
		foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem> ()) {
			particles.Play ();
		}
	}
}
