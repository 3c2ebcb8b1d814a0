using UnityEngine;

/// <summary>
/// Plays effects on a holder while sound is on, and sets and fades the music loop of the holder's
/// AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private float fadeTime = 1f;
	private float targetVolume = 1f;

	public void AddFxSound (GameObject holder, string clipPath, bool loop = false)
	{
		if (!GameManager.Instance.GetGameStatus ().savedProperties.soundOn) {
			return;
		}
		AudioClip clip = Resources.Load<AudioClip> (clipPath);
		AudioSource source = holder.AddComponent<AudioSource> ();
		source.clip = clip;
		source.loop = loop;
		source.Play ();
		if (!loop) {
			Destroy (source, clip.length);
		}
	}

	public void AddLoopSound (GameObject holder, string clipName, bool play, bool loop)
	{
		AudioSource music = holder.audio;
		music.clip = Resources.Load<AudioClip> ("Music/" + clipName);
		music.loop = loop;
		if (play) {
			music.volume = targetVolume = 1f;
			music.Play ();
		} else {
			music.Stop ();
		}
	}

	public void FadeOutLoop ()
	{
		targetVolume = 0f;
	}

	public void FadeInLoop ()
	{
		targetVolume = 1f;
		if (!GameManager.mainSoundHolder.audio.isPlaying) {
			GameManager.mainSoundHolder.audio.Play ();
		}
	}

	/// <summary>
	/// Runs on unscaled time, so the music still fades while the game is paused.
	/// </summary>
	private void Update ()
	{
		AudioSource music = GameManager.mainSoundHolder.audio;
		if (!music.isPlaying) {
			return;
		}
		music.volume = Mathf.MoveTowards (music.volume, targetVolume, Time.unscaledDeltaTime / fadeTime);
		if (music.volume <= 0f) {
			music.Pause ();
		}
	}
}
