/*
 * Runs the settings popup: toggles for sound, quality, music and vibration, a language cycle,
 * reset and close. Every click ends in UpdateLabels, which takes savedProperties again from
 * GameManager, rewrites the six labels and saves the game status. Reset opens the confirmation
 * popup with this popup as parent and refreshes the labels when that popup closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsPopup : GenericPopup 
{
	/// <summary>
	/// The labels are used in this order: quality, music, sound, language, reset, vibration, so the
	/// array needs at least six entries.
	/// </summary>
	public Text[] labels;

	public override void Start()
	{
		base.Start();
		UpdateLabels();
	}

	public override void PerformClickActions(GameObject button)
	{
		if(button.name == AllButtons.SoundButton_SettingsPopup.ToString())
		{
			savedProperties.soundOn = !savedProperties.soundOn;
		}
		
		if(button.name == AllButtons.QualityButton_SettingsPopup.ToString())
		{
			savedProperties.qualityHigh = !savedProperties.qualityHigh;
			// qualityOverwritten records that quality was chosen by hand.
			savedProperties.qualityOverwritten = true;
		}

		if(button.name == AllButtons.MusicButton_SettingsPopup.ToString())
		{
			savedProperties.musicOn = !savedProperties.musicOn;

			if(savedProperties.musicOn)
			{
				GameManager.Instance.GetSoundManager().FadeInLoop();
			}
			else
			{
				GameManager.Instance.GetSoundManager().FadeOutLoop();
			}
		}
		
		if(button.name == AllButtons.VibrationButton_SettingsPopup.ToString())
		{
			savedProperties.vibrationOn = !savedProperties.vibrationOn;
		}
		
		if(button.name == AllButtons.LanguageButton_SettingsPopup.ToString())
		{
			// Stepping past the last defined language leaves an enum value with no name. Its
			// ToString then gives digits, TryParse succeeds and the language wraps back to EN. A
			// defined language gives a name, the parse fails and the value is kept.
			TextManager.currentLanguage += 1;

			int temp;
			bool isValidEnum = int.TryParse(TextManager.currentLanguage.ToString(), out temp);
			if (isValidEnum){
				TextManager.currentLanguage = SuportedLanguages.EN;
			}

			// Arabic is skipped on Android API level 14 or lower; -1 means the system names no API level.
			int apiLevel = DeviceChecking.getAPIFromString(SystemInfo.operatingSystem);
			if(apiLevel >= 0 && apiLevel<=14 && TextManager.currentLanguage == SuportedLanguages.AR )
			{
				TextManager.currentLanguage = SuportedLanguages.EN;
			}

			savedProperties.lang = TextManager.currentLanguage;
			
		}

		// This runs before the reset and close checks, so even a close click saves the status.
		UpdateLabels();

		if(button.name == AllButtons.ResetButton_SettingsPopup.ToString())
		{
			// The handler is attached before the popup loads, so it is in place when the
			// confirmation popup closes.
			loader.onPopupWasClosed += ResetButtons;
			loader.LoadPopup(PopupNames.ResetConfirmation_Popup, gameObject);
		}

		if(button.name == AllButtons.CloseButton_SettingsPopup.ToString() || button.name == "ScriptsHolder") 
		{
			ClosePopup();
		}
	}

	private void ResetButtons(GameObject go)
	{
		loader.onPopupWasClosed -= ResetButtons;
		// UpdateLabels takes the replaced savedProperties again, so a reset shows up in the labels
		// and later toggles act on the new object.
		UpdateLabels();
	}

	private void UpdateLabels()
	{
		savedProperties = GameManager.Instance.GetGameStatus().savedProperties;

		bool qualityHigh = savedProperties.qualityHigh;
		string desText = qualityHigh ? textManager.GetText("qualityH") : textManager.GetText("qualityL");
		labels[0].text = desText;
		
		bool musicOn = savedProperties.musicOn;
		desText = musicOn ? textManager.GetText("musicOn") : textManager.GetText("musicOff");
		labels[1].text = desText;

		bool soundOn = savedProperties.soundOn;
		desText = soundOn ? textManager.GetText("soundOn") : textManager.GetText("soundOff");
		labels[2].text = desText;

		labels[3].text = textManager.GetText("language") + " " + TextManager.currentLanguage.ToString();

		labels[4].text = textManager.GetText("reset");

		bool vibrationOn = savedProperties.vibrationOn;
		desText = vibrationOn ? textManager.GetText("vibrationOn") : textManager.GetText("vibrationOff");
		labels[5].text = desText;

		GameManager.Instance.GetGameStatus().SaveGameStatus();
	}
}
