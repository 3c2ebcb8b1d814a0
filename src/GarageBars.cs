/*
 * Draws the garage health and shield bars as widths scaled from the saved percentages. It restores
 * health to full when it is below 1, hides the shield bar for a car without armour, and saves the
 * record.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageBars : MonoBehaviour 
{
	public Image healthBar;
	public Image shieldBar;

	private SavedProperties savedProperties;
	private GameStatus gameStatus;

	private float maxWidth;

	public virtual void Start () 
	{
		// The health bar's starting width counts as 100% for both bars, so the bar must be
		// full-size when Start runs.
		maxWidth = healthBar.rectTransform.rect.width;

		gameStatus = GameManager.Instance.GetGameStatus();
		savedProperties = gameStatus.savedProperties;

		InitializeHealth();
		InitializeShield();

		GameManager.Instance.GetGameStatus().SaveGameStatus();
	}

	private void InitializeHealth()
	{
		if (savedProperties.health < 1.0f)
		{
			savedProperties.health = 100.0f;
		}
	}
	private void InitializeShield()
	{
		if (gameStatus.currentArmor == 0)
		{
			shieldBar.transform.parent.gameObject.SetActive(false);
		}
	}
	
	public void UpdateBars()
	{
		shieldBar.transform.parent.gameObject.SetActive(gameStatus.currentArmor != 0);
		// Width is the value over 100 times the full width: health 40 with a 200-unit bar gives
		// 80.
		float width = savedProperties.health / 100 * maxWidth;
		healthBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
		width = savedProperties.shield / 100 * maxWidth;
		shieldBar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);

		gameStatus.SaveGameStatus();
	}
}
