using UnityEngine;

/// <summary>
/// What a hit does: its damage, the effect it leaves and the tags it is meant for.
/// </summary>
public class DamageBase : MonoBehaviour
{
	public int Damage = 10;
	public GameObject Effect;
	public string[] TargetTag = new string[] { "Player" };
}
