using System;

/// <summary>
/// Loading screens, loaded from Resources/Interfaces by the member's name.
/// </summary>
[Serializable]
public enum LoadingGraphics
{
	LoadingPrefab
}
