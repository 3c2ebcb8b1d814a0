/*
 * Enables the AudioSource at the given index when sound is on and disables it when sound is off;
 * the index must be within the array.
 */
using UnityEngine;

public class PlaySoundIntro : MonoBehaviour {
	
	public AudioSource[] audioSource;
	
	public void PlaySound(int audioSourceNumber)
	{
		audioSource[audioSourceNumber].enabled = GameManager.Instance.GetGameStatus().savedProperties.soundOn;
	}
}
