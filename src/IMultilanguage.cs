/// <summary>
/// Gives the text of a key in the current language.
/// </summary>
public interface IMultilanguage
{
	string GetText (string key);
}
