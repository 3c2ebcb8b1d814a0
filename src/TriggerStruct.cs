using System;
using UnityEngine;

/// <summary>
/// One timed action of a TriggerData list, done on its Container.
/// </summary>
[Serializable]
public class TriggerStruct
{
	public enum TriggerType
	{
		Explosion,
		ActivatePhysics,
		ActivateAnimator,
		SystemParticle,
		Enabled,
		Disabled
	}

	public GameObject Container;
	public TriggerType Type;
	public float DelayTime;
	public float RadiusExplosion;
	public float ForceExplosion;
	public bool NotAllPhysics;
	public GameObject ParticleSystem;
	public float DestroyTime;
}
