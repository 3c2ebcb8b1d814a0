/*
 * Direction options passed to LoadNewScene for the loading screen; serializable.
 */
using System;

[Serializable]
public enum LoadingDirection
{
	Default,
	TopToBottom,
	BottomToTop
}
