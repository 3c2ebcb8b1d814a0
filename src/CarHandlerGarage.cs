/*
 * Puts the selected car on the garage display stand. After the first frame it instantiates the
 * prefab for the saved car index. It then turns the car into a static model by disabling every
 * script except UpgradeCar, along with its animations, particles, rider and physics. Finally it
 * has UpgradeCar show the saved upgrades, and GarageController calls ActivateCurrentUpgrades again
 * after each purchase.
 */
using UnityEngine;
using System.Collections;

public class CarHandlerGarage : MonoBehaviour 
{
	public GameObject[] cars;
	
	/// <summary>
	/// Indexed by the same car number as cars; with three entries each, car numbers 0 to 2 are
	/// supported.
	/// </summary>
	private Vector3[] scales = new Vector3[] {new Vector3(1, 1, 1), new Vector3(1, 1, 1), new Vector3(1, 1, 1)};
	private float[] positionsY = new float[] {0.33f, 1.05f, 0.38f};
	
	private int carNumber;
	
	private UpgradeCar upgrades;
	
	private void Start()
	{
		StartCoroutine(Initialize());
	}
	
	private IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();


		carNumber = GameManager.Instance.GetGameStatus().savedProperties.currentCar;
		InitializeCar();
		ActivateCurrentUpgrades();		
	}
	
	private void InitializeCar()
	{
		GameObject temp = Instantiate(cars[carNumber]) as GameObject;
		
		MonoBehaviour[] components = temp.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour component in components)
		{
			// This is an exact type match, so a subclass of UpgradeCar would be disabled as well.
			// If several UpgradeCar components exist, the last one found is kept.
			if (component.GetType() != typeof(UpgradeCar))
			{
				component.enabled = false;
			}
			else
			{
				upgrades = component as UpgradeCar;
			}
		}					
		Animation[] animationComponents = temp.GetComponentsInChildren<Animation>();
		foreach (Animation animationComponent in animationComponents)
		{
			animationComponent.enabled = false;
		}
		
		//disable particle systems
		ParticleSystem[] particleComponents = temp.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem particleComponent in particleComponents)
		{
			particleComponent.gameObject.SetActive(false);
		}
		
		temp.SetActive(true);

		// With worldPositionStays false, the car keeps its local transform under this holder, and
		// the next two lines then overwrite that transform.
		temp.transform.SetParent(transform, false);

		temp.transform.localPosition = new Vector3(0, positionsY[carNumber], 0);
		temp.transform.localScale = scales[carNumber];

		// The prefab must have a child named rider, or FindChild returns null and this line
		// throws.
		temp.transform.FindChild("rider").gameObject.SetActive(false);

		// GetChild(0) assumes the new car is this holder's first child. Its rigidbody is frozen so
		// the display model neither falls nor collides.
		transform.GetChild(0).rigidbody.velocity = Vector3.zero;
		transform.GetChild(0).rigidbody.isKinematic = true;
		transform.GetChild(0).rigidbody.useGravity = false;
		transform.GetChild(0).rigidbody.detectCollisions = false;
	}

	public void ActivateCurrentUpgrades()
	{
		// upgrades is null until Initialize has run, or when the prefab has no UpgradeCar, so
		// calls made during the first frame do nothing.
		if (upgrades)
		{
			upgrades.RefreshUpgrades();
		}
	}
}
