using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the texts file from Resources: a "[EN]" style line opens a language, then one "key=text"
/// line per key. A key a language lacks falls back to EN, and a key EN lacks is shown as it is.
/// </summary>
public class TextManager : IMultilanguage
{
	public static SuportedLanguages currentLanguage;

	private Dictionary<SuportedLanguages, Dictionary<string, string>> texts = new Dictionary<SuportedLanguages, Dictionary<string, string>> ();

	public TextManager ()
	{
		foreach (SuportedLanguages language in Enum.GetValues (typeof(SuportedLanguages))) {
			texts [language] = new Dictionary<string, string> ();
		}
		SuportedLanguages current = SuportedLanguages.EN;
		foreach (string line in Resources.Load<TextAsset> ("texts").text.Split ('\n')) {
			string entry = line.TrimEnd ('\r');
			if (entry.StartsWith ("[")) {
				current = (SuportedLanguages)Enum.Parse (typeof(SuportedLanguages), entry.Trim ('[', ']'));
			} else if (entry.Contains ("=")) {
				int separator = entry.IndexOf ('=');
				texts [current] [entry.Substring (0, separator)] = entry.Substring (separator + 1);
			}
		}
	}

	public string GetText (string key)
	{
		string text;
		if (texts [currentLanguage].TryGetValue (key, out text) || texts [SuportedLanguages.EN].TryGetValue (key, out text)) {
			return text;
		}
		return key;
	}
}
