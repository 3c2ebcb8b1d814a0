using UnityEngine;

public class GaragePlatform : MonoBehaviour
{	
	private Vector3 newRot;
	private float lastAccZ = 0.01f;

	private Vector3 posClicked; 
	private float timeClicked;

	public static bool freeze;

	private void Update()
	{
		if (freeze)
		{
			return;
		}
		// A held touch sets the spin by its phases; a mouse with no touch does not. Once released,
		// spin fades by 1% per frame plus a slow auto turn.
		if (Input.GetMouseButton(0) && Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				newRot = new Vector3(0, -Input.GetTouch(0).deltaPosition.x * 0.05f);
			}
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				newRot = Vector3.zero;
			}
		}
		else
		{	
			newRot *= 0.99f;
			newRot.y += Time.deltaTime/2;
		}
		
		transform.Rotate(newRot);		
	}
}
