using System;

/// <summary>
/// Saved by name in the XML status. SettingsPopup steps through them in order and wraps to EN.
/// </summary>
[Serializable]
public enum SuportedLanguages
{
	EN,
	AR
}
