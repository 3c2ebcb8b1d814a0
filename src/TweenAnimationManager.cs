using System.Collections;
using UnityEngine;

/// <summary>
/// Runs tweens through iTween. Popups open and close while the game is paused, so every tween runs
/// on unscaled time.
/// </summary>
public class TweenAnimationManager : ITweenAnimation
{
	public void MakeTween (MoveTween tweenType, GameObject go, float x, float y, float z, float time, iTween.EaseType easeType, bool isLocal, string onComplete, GameObject onCompleteTarget, float delay, string onCompleteParams)
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("x", x);
		hash.Add ("y", y);
		hash.Add ("z", z);
		hash.Add ("time", time);
		hash.Add ("easetype", easeType);
		hash.Add ("islocal", isLocal);
		hash.Add ("delay", delay);
		hash.Add ("ignoretimescale", true);
		hash.Add ("oncomplete", onComplete);
		hash.Add ("oncompletetarget", onCompleteTarget);
		if (onCompleteParams != string.Empty) {
			hash.Add ("oncompleteparams", onCompleteParams);
		}
		switch (tweenType) {
		case MoveTween.MoveTo:
			iTween.MoveTo (go, hash);
			break;
		}
	}
}
