using UnityEngine;

/// <summary>
/// A projectile's mover: whether its Rigidbody steers it, the tags it seeks and the target locked.
/// </summary>
public class WeaponBase : MonoBehaviour
{
	public bool RigidbodyProjectile;
	public string[] TargetTag = new string[] { "Player" };
	public GameObject Target;
}
