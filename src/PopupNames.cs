using System;

/// <summary>
/// Popup prefabs, loaded from Resources/Popups by the member's name.
/// </summary>
[Serializable]
public enum PopupNames
{
	ExitConfirmation_Popup,
	Settings_Popup,
	ResetConfirmation_Popup,
	BuyConfirmationPopup,
	Rate_Popup,
	NoGas_Popup,
	NoMoneyGarage_Popup,
	Refill_Popup,
	Pause_Popup,
	LevelCompleted_Popup,
	LevelFailed_Popup,
	GameCompleted_Popup,
	TutorialFire_Popup,
	TutorialTilt_Popup,
	TutorialStars_Popup,
	ZhuanPan_Popup
}
