using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Finds the UI button under the mouse or touch through the EventSystem and raises the button
/// events. The back key raises onButtonDown with the ScriptsHolder object this manager lives on,
/// which is why the screens test for the name "ScriptsHolder".
/// </summary>
public class InputManager : MonoBehaviour, IInput
{
	public event ButtonDown onButtonDown;
	public event ButtonDown onButtonPressed;
	public event ButtonDown onButtonUp;

	private Camera uiCamera;
	private GameObject pressedButton;

	public void SetCamera (Camera camera)
	{
		uiCamera = camera;
	}

	private void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) && onButtonDown != null) {
			onButtonDown (gameObject);
		}

		if (Input.GetMouseButtonDown (0)) {
			pressedButton = ButtonUnderPointer ();
			if (pressedButton && onButtonDown != null) {
				onButtonDown (pressedButton);
			}
		}

		if (Input.GetMouseButton (0) && pressedButton && onButtonPressed != null) {
			onButtonPressed (pressedButton);
		}

		if (Input.GetMouseButtonUp (0) && pressedButton) {
			if (onButtonUp != null) {
				onButtonUp (pressedButton);
			}
			pressedButton = null;
		}
	}

	/// <summary>
	/// Only the topmost UI object counts, so a popup blocks the screen under it; the button is the
	/// one that object belongs to, and only while it is interactable.
	/// </summary>
	private GameObject ButtonUnderPointer ()
	{
		if (uiCamera == null || EventSystem.current == null) {
			return null;
		}
		PointerEventData pointer = new PointerEventData (EventSystem.current);
		pointer.position = Input.mousePosition;
		List<RaycastResult> results = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (pointer, results);
		if (results.Count == 0) {
			return null;
		}
		for (Transform t = results [0].gameObject.transform; t != null; t = t.parent) {
			Button button = t.GetComponent<Button> ();
			if (button != null) {
				return button.IsInteractable () ? button.gameObject : null;
			}
		}
		return null;
	}
}
