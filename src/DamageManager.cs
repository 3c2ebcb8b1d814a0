using UnityEngine;

public class DamageManager : MonoBehaviour
{
	public AudioClip[] HitSound;
	public GameObject Effect;
	public int HP = 100;

	void Start ()
	{
	
	}

	public void ApplyDamage(int damage)
	{
		// Hits are ignored once HP is zero or below, so Dead runs only once.
		if (HP <= 0)
		{
			return;
		}

		// A random clip is played only when at least one is assigned.
		if (HitSound.Length > 0)
		{
			AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);
		}

		HP -= damage;

		// At zero or below, Effect is spawned and this object is destroyed.
		if (HP <= 0)
		{
			Dead();
		}
	}

	void Dead()
	{
		if (Effect)
		{
			Instantiate(Effect, transform.position, transform.rotation);
		}

		Destroy(gameObject);
	}
}
