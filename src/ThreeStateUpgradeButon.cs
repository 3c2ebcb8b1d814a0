/*
 * Sets the look of one upgrade-level button from its index and the current upgrade level.
 * Initialize chooses a state, makes the button interactable only when it is Clickable, and sets
 * the sprite and the color of the first child's Text. With a current upgrade of 2, buttons 0 and 1
 * show as Owned, button 2 as Clickable, and 3 and above as Unavailable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateUpgradeButon : MonoBehaviour 
{
	public enum States{Clickable, Unavailable, Owned};

	public Sprite clickable, unavalable, owned;

	private Button button;
	/// <summary>
	/// The RGB components are 35, 84 and 0 out of 255; Clickable buttons use this color and the
	/// other states use white.
	/// </summary>
	public static Color textColor = new Color(35f / 255f, 84f / 255f, 0f);
	
	public void Initialize(int currentButton, int currentUpgrade)
	{
		States myState = States.Clickable;
		
		if(currentButton == currentUpgrade)
		{
			myState = States.Clickable;
		}
		else if(currentButton < currentUpgrade)
		{
			myState = States.Owned;
		}
		else
		{
			myState = States.Unavailable;
		}
		
		button = GetComponent<Button>();
		button.interactable = (myState == States.Clickable);

		if(myState == States.Owned)
		{
			// The button needs a first child that has a Text component.
			transform.GetChild(0).GetComponent<Text>().color = Color.white;
			GetComponent<Button>().image.sprite = owned;
		}
		else if(myState == States.Unavailable)
		{
			transform.GetChild(0).GetComponent<Text>().color = Color.white;
			GetComponent<Button>().image.sprite = unavalable;
		}
		else if(myState == States.Clickable)
		{
			transform.GetChild(0).GetComponent<Text>().color = textColor;
			GetComponent<Button>().image.sprite = clickable;
		}
	}
}
