using System;

/// <summary>
/// Scene names as the build knows them; the loader loads a scene by the member's name.
/// </summary>
[Serializable]
public enum SceneNames
{
	Preloader,
	TitleScreen,
	Story,
	LevelSelect,
	Garage,
	Shop,
	Game
}
