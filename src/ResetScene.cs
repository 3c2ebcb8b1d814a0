using UnityEngine;
using UnityEngine.SceneManagement;


public class ResetScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Debug button that reloads the first scene, dropping all scene state.
	/// </summary>
	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 100, 100, 100), "Reset")) {
			Application.LoadLevel(0);
		}
	}
}
