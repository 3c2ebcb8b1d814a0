/// <summary>
/// The flow of a level: pausing, resuming and its two endings.
/// </summary>
public interface ILevelController
{
	void PauseGame ();
	void ResumeGame ();
	void LevelComplete ();
	void GameOver ();
}
