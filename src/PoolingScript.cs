/*
 * Awake fills four lists from the prefab fields, which must be set by then; a copy is free while
 * inactive in the hierarchy, and users give it back by deactivating it, as ExplosionObject does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes inactive copies of the effect and rocket prefabs up front and lends out an inactive one.
/// A spent pool gives null, except the rocket pool, which grows because RocketAuto does not check.
/// </summary>
public class PoolingScript : MonoBehaviour
{
	public static PoolingScript current;

	public GameObject sparkleObject;
	public GameObject explosionRocketObject;
	public GameObject rocketAutoObject;
	public GameObject explosionObject;
	public Transform explosionHolder;
	public int pooledAmount = 5;

	private List<GameObject> sparkles;
	private List<GameObject> explosionRockets;
	private List<GameObject> rocketAutos;
	private List<GameObject> explosions;

	private void Awake ()
	{
		// Set in Awake, so other scripts can reach it only after this object has woken.
		current = this;
		sparkles = Fill (sparkleObject, transform);
		explosionRockets = Fill (explosionRocketObject, transform);
		rocketAutos = Fill (rocketAutoObject, transform);
		// Explosions go under explosionHolder; the other three pools sit under this object.
		explosions = Fill (explosionObject, explosionHolder);
	}

	private List<GameObject> Fill (GameObject prefab, Transform holder)
	{
		List<GameObject> pool = new List<GameObject> ();
		// With pooledAmount 5 each list starts with five copies; zero leaves them empty.
		for (int i = 0; i < pooledAmount; i++) {
			pool.Add (Create (prefab, holder));
		}
		return pool;
	}

	private GameObject Create (GameObject prefab, Transform holder)
	{
		GameObject go = Instantiate (prefab) as GameObject;
		go.SetActive (false);
		go.transform.parent = holder;
		return go;
	}

	private GameObject Lend (List<GameObject> pool)
	{
		// Lends the first inactive copy in list order; nothing marks it taken until the caller
		// activates it.
		foreach (GameObject go in pool) {
			if (!go.activeInHierarchy) {
				return go;
			}
		}
		return null;
	}

	public GameObject GetSparkleObject ()
	{
		return Lend (sparkles);
	}

	public GameObject GetExplosionRocketObject ()
	{
		return Lend (explosionRockets);
	}

	public GameObject GetExplosionObject ()
	{
		return Lend (explosions);
	}

	public GameObject GetRocketAutoObject ()
	{
		GameObject rocket = Lend (rocketAutos);
		if (rocket == null) {
			rocket = Create (rocketAutoObject, transform);
			rocketAutos.Add (rocket);
		}
		return rocket;
	}
}
