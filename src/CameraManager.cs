using UnityEngine;

/// <summary>
/// Sits on the UI camera and makes it the one that popups and screens are seen through.
/// </summary>
public class CameraManager : MonoBehaviour
{
	public static Camera loadingCanvas;

	private void Awake ()
	{
		loadingCanvas = GetComponent<Camera> ();
	}
}
