using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps SavedProperties as XML under one PlayerPrefs key, so progress survives a restart.
/// </summary>
public class SaveManager : ISave<SavedProperties>
{
	private const string key = "savedProperties";
	private XmlSerializer serializer = new XmlSerializer (typeof(SavedProperties));

	public void Save (SavedProperties savedProperties)
	{
		StringWriter writer = new StringWriter ();
		serializer.Serialize (writer, savedProperties);
		PlayerPrefs.SetString (key, writer.ToString ());
	}

	/// <summary>
	/// Defaults when nothing was saved yet.
	/// </summary>
	public SavedProperties Load ()
	{
		string xml = PlayerPrefs.GetString (key);
		if (xml == string.Empty) {
			return new SavedProperties ();
		}
		return (SavedProperties)serializer.Deserialize (new StringReader (xml));
	}
}
