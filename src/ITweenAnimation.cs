using UnityEngine;

public enum MoveTween
{
	MoveTo
}

/// <summary>
/// Starts a tween of a GameObject and names the method that the target gets when it ends.
/// </summary>
public interface ITweenAnimation
{
	void MakeTween (MoveTween tweenType, GameObject go, float x, float y, float z, float time, iTween.EaseType easeType, bool isLocal, string onComplete, GameObject onCompleteTarget, float delay, string onCompleteParams);
}
