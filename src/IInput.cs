using UnityEngine;

/// <summary>
/// Reports the UI button pressed, held and released under the pointer, seen through the camera set.
/// </summary>
public interface IInput
{
	event ButtonDown onButtonDown;
	event ButtonDown onButtonPressed;
	event ButtonDown onButtonUp;

	void SetCamera (Camera camera);
}
