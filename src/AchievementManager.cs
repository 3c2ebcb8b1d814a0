using UnityEngine;

/// <summary>
/// Reports a reached achievement, completed, through the Social API.
/// </summary>
public class AchievementManager
{
	public void SubmitAchievement (AchievementName achievement)
	{
		Social.ReportProgress (achievement.ToString (), 100.0, success => Debug.Log (achievement + " reported: " + success));
	}
}
