// A small working replacement for iTween, the free tweening plug-in (no package registry serves it),
// with only what the game calls: MoveTo and ScaleTo over "time" after "delay", eased, in local or
// world space, on scaled or unscaled time, sending "oncomplete" to "oncompletetarget" at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInCubic,
		easeOutCubic
	}

	private Hashtable args;
	private bool scale;
	private float elapsed;
	private bool begun;
	private Vector3 from, to;

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, args, false);
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, args, true);
	}

	private static void Launch (GameObject target, Hashtable args, bool scale)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.scale = scale;
	}

	private float Number (string key, float fallback)
	{
		return args.Contains (key) ? Convert.ToSingle (args [key]) : fallback;
	}

	private bool Local { get { return args.Contains ("islocal") && (bool)args ["islocal"]; } }

	private Vector3 Current {
		get { return scale ? transform.localScale : Local ? transform.localPosition : transform.position; }
		set {
			if (scale)
				transform.localScale = value;
			else if (Local)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	private static float Ease (EaseType ease, float t)
	{
		switch (ease) {
		case EaseType.easeInCubic:
			return t * t * t;
		case EaseType.easeOutCubic:
			return 1 - (1 - t) * (1 - t) * (1 - t);
		default:
			return t;
		}
	}

	private void Update ()
	{
		bool unscaled = args.Contains ("ignoretimescale") && (bool)args ["ignoretimescale"];
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float delay = Number ("delay", 0);
		if (elapsed < delay)
			return;
		if (!begun) {
			begun = true;
			from = Current;
			Vector3 end = args.Contains (scale ? "scale" : "position") ? (Vector3)args [scale ? "scale" : "position"] : from;
			to = new Vector3 (Number ("x", end.x), Number ("y", end.y), Number ("z", end.z));
		}
		float duration = Number ("time", 1);
		float t = duration <= 0 ? 1 : Mathf.Clamp01 ((elapsed - delay) / duration);
		// When no easetype is given, this stub eases with easeOutCubic, whereas iTween's own
		// default is easeOutExpo.
		EaseType ease = args.Contains ("easetype") ? (EaseType)args ["easetype"] : EaseType.easeOutCubic;
		Current = Vector3.LerpUnclamped (from, to, Ease (ease, t));
		if (t < 1)
			return;
		Destroy (this);
		if (args.Contains ("oncomplete")) {
			GameObject target = args.Contains ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : gameObject;
			target.SendMessage ((string)args ["oncomplete"], args ["oncompleteparams"]);
		}
	}
}
