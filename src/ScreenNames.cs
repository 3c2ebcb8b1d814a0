using System;

/// <summary>
/// The interface a loaded scene shows; members match SceneNames by name.
/// </summary>
[Serializable]
public enum ScreenNames
{
	Preloader,
	TitleScreen,
	Story,
	LevelSelect,
	Garage,
	Shop,
	Game
}
