/*
 * Gates a share action behind a 12-hour cooldown kept in PlayerPrefs. PostIt asks
 * GetTimeDifference for the hours since the saved time and goes ahead only above 12; otherwise it
 * shows a localized wait message in the static label that Start finds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FacebookPost : MonoBehaviour
{

	private static bool fbInit;
	public static Text waitingTime;

	private void Start ()
	{
		waitingTime 		= transform.FindChild("Waiting Time").GetComponent<Text>();
	}

	public static void PostIt ()
	{
		int hourDiff	= GetTimeDifference("facebookShareGunRider");
		DebugMessages.Write(hourDiff);
		if (hourDiff > 12) 
		{
			if (fbInit)
			{
				Post();
			}
			else
			{
			}
		}
		else
		{
			string message 			= GameManager.Instance.GetTextmanager().GetText("tryLaterFacebook");
			// hourDiff is at most 11 here, so a share 5 hours ago shows 7.
			message					= message.Replace("%X%", (12 - hourDiff).ToString());
			waitingTime.text		= message;
			waitingTime.gameObject.SetActive(true);
		}
	}

	private static void Post ()
	{
		Handheld.StopActivityIndicator();
	}

	private static void OnInitComplete()
	{
	}

	private static void OnHideUnity(bool isGameShown)
	{
	}

	public static int GetTimeDifference (string currentAction)
	{
		// An empty stored value yields 13, above every caller's 12-hour threshold; otherwise the
		// text is parsed as a long and read back with DateTime.FromBinary.
		string savedFBDate			= PlayerPrefs.GetString(currentAction);
		Debug.Log(savedFBDate);
		Debug.Log(savedFBDate == string.Empty);
		Debug.Log(savedFBDate == null);
		if (savedFBDate == string.Empty)
			return 13;
		
		System.DateTime currentDate	= System.DateTime.Now;
		long tempFB					= System.Convert.ToInt64(savedFBDate);
		System.DateTime oldDate		= System.DateTime.FromBinary(tempFB);
		System.TimeSpan difference	= currentDate.Subtract(oldDate);

		// Hours is only the hour part of the span, so whole days are caught first and 12 or more
		// hours also return 13, leaving 0 to 11 for shorter gaps; a 30-hour gap returns 13 through
		// Days.
		if (difference.Days > 0)
		{
			return 13;
		}
		else if (difference.Hours >= 12)
		{
			return 13;
		}

		return difference.Hours;
	}
}
