using System;
using UnityEngine;

/// <summary>
/// Counts the seconds of a level up or down on scaled time, so a pause with timeScale 0 stops it too.
/// </summary>
public class TimeManager : MonoBehaviour
{
	private bool positiveCounter = true;
	private bool running;
	private float currentTime;

	public void SetPositiveOrNegativeCounter (bool positive)
	{
		positiveCounter = positive;
	}

	public void StartTimer (float startTime)
	{
		currentTime = startTime;
		running = true;
	}

	public void PauseTimer ()
	{
		running = false;
	}

	public void ResumeTimer ()
	{
		running = true;
	}

	public float GetFloatTime ()
	{
		return currentTime;
	}

	/// <summary>
	/// "mm:ss" of the given seconds; a negative value stands for the current time.
	/// </summary>
	public string GetFormatedTime (float seconds)
	{
		TimeSpan time = TimeSpan.FromSeconds (seconds < 0 ? currentTime : seconds);
		return string.Format ("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
	}

	private void Update ()
	{
		if (running) {
			currentTime += positiveCounter ? Time.deltaTime : -Time.deltaTime;
		}
	}
}
