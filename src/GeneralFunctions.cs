using UnityEngine;
using System;

public class GeneralFunctions : MonoBehaviour {

	public static void StartLoadingIndicator(){
		Handheld.StartActivityIndicator();
	}
	
	public static void StopLoadingIndicator(){
		Handheld.StopActivityIndicator();		
	}
	
	/// <summary>
	/// Checks if the current paltform is a mobile platform
	/// </summary>
	/// <returns>
	/// True if it is a mobile platform
	/// </returns>
	public static bool IsMobile( ){

		if (Application.platform== RuntimePlatform.Android||Application.platform== RuntimePlatform.WP8Player||Application.platform== RuntimePlatform.IPhonePlayer  ) {
			
			return true;
				}
		
		// In the editor, touches mean input from a connected device, so the game treats itself as
		// mobile.
		if (Application.platform == RuntimePlatform.OSXEditor ||Application.platform == RuntimePlatform.WindowsEditor) {
			if (Input.touchCount != 0) { 
				Debug.Log("Using Unity Remote");
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Converts from World Space coordinates to Screen Space coordinates
	/// </summary>
	/// <returns>
	/// Converted the value as a Vector2 
	/// </returns>
	/// <param name='point3D'>
	/// The point in World Space
	/// </param>
	public static Vector2 WorldToScreen(Vector3 point3D, Camera _camera){

		// The depth component is dropped in the conversion to Vector2.
		return _camera.WorldToScreenPoint (point3D);

	}

	/// <summary>
	/// Converts from 2D coordinates to 3D coordinates
	/// </summary>
	/// <returns>
	/// Converted value of the point as a Vector3
	/// </returns>
	/// <param name='point2D'>
	/// The 2D Point
	/// </param>
	/// <param name='camera'>
	/// Camera from which we will project the ray
	/// </param>
	public static Vector3 ScreenToWorld(Vector2 point2D, Camera _camera){

	// Uses the negated camera z as depth, so an unrotated camera looking along +z maps the point
	// onto the z = 0 plane.
	return _camera.ScreenToWorldPoint( new Vector3(point2D.x, point2D.y, -_camera.transform.position.z));
		
	}

	/// <summary>
	/// Changes the color of the text.
	/// </summary>
	/// <returns>
	/// The colored text.
	/// </returns>
	/// <param name='initialString'>
	/// Initial string.
	/// </param>
	/// <param name='color'>
	/// Color.
	/// </param>
	public static string ColoredText(System.Object initialString, Color color){
		
		// Channels are scaled to 0-255 and truncated, so r = 0.5 gives 127, written "7F". Alpha is
		// ignored.
		string hex = String.Format("#{0:X2}{1:X2}{2:X2}", (int)(color.r * 255), (int)(color.g * 255)  , (int)(color.b  * 255));
		Debug.Log(hex);
		
		initialString = "<color="+hex+ ">" + initialString +  "</color>";
		return initialString.ToString() ;		
	}

	public static string ColoredText(System.Object initialString, Color32 color){
		
		string hex = String.Format("#{0:X2}{1:X2}{2:X2}", color.r , color.g, color.b);
		Debug.Log(hex);
		
		initialString = "<color="+hex+ ">" + initialString +  "</color>";
		return initialString.ToString() ;		
	}

	public static string ColoredText(System.Object initialString, string color){

		// The color string goes into the rich-text tag as given, so it must be a name or hex value
		// the tag accepts.
		initialString = "<color="+color+ ">" + initialString +  "</color>";
		return initialString.ToString() ;		
	}

	public static void GoToURL(string url){
		Application.OpenURL (url);
	}

}
