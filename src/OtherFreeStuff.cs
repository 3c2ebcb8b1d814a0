/*
 * Grants coins for a tweet, a page like or a follow. Each handler opens the external page and sets
 * an attempt flag, and when the app is paused WaitForNet runs half a second later to pay out every
 * pending attempt. Tweets reuse FacebookPost's 12-hour cooldown under their own key, while like
 * and follow pay once, tracked by saved flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using UnityEngine.UI;

public class OtherFreeStuff : MonoBehaviour
{

	public Text					waitingTime;
	private SavedProperties		savedProperties;
	private IMultilanguage		textManager;
	private bool attemptTweet 					= false;
	private bool attemptFollow					= false;
	private bool attemptLike					= false;

	private void Start ()
	{
		StartCoroutine(Initialize());
	}

	/// <summary>
	/// The references are set one frame after Start, so handlers called earlier find them null.
	/// </summary>
	IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();

		savedProperties		= GameManager.Instance.GetGameStatus().savedProperties;
		textManager			= GameManager.Instance.GetTextmanager();
	}

	private void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus)
		{
			Invoke("WaitForNet", 0.5f);
		}
	}

	public void TweetIt ()
	{
		int hourDiff	= FacebookPost.GetTimeDifference("tweetedGunRider");
		Debug.Log(hourDiff);
		// A tweet attempt starts only when more than 12 hours have passed; otherwise the message
		// shows the hours left.
		if (hourDiff > 12)
		{
			attemptTweet 			= true;
			Application.OpenURL("https://twitter.com/intent/tweet?text=I%20just%20played%20%23GunRider%20and%20it%27s%20awesome.%20Check%20it%20out%3A%20&url=https://play.google.com/store/apps/details?id=com.qualelix.gunrider");
		}
		else
		{
			string message 			= textManager.GetText("tryLaterTwitter");
			message					= message.Replace("%X%", (12 - hourDiff).ToString());
			waitingTime.text		= message;
			waitingTime.gameObject.SetActive(true);
		}
	}

	public void LikeUs ()
	{
		if (savedProperties.liked)
		{
			Debug.Log("You already recieved coins for FB like.");
			return;
		}
		Application.OpenURL("https://www.facebook.com/QUALELIX");
		attemptLike					= true;
	}

	public void FollowUs ()
	{
		if (savedProperties.followed)
		{
			Debug.Log("You already recieved coins for Tw follow.");
			return;
		}
		Application.OpenURL("https://mobile.twitter.com/qualelix");
		attemptFollow				= true;
	}

	private void WaitForNet ()
	{
		// With no connection the attempt flags stay set, so the reward is tried again on the next
		// pause.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			waitingTime.gameObject.SetActive(true);
			waitingTime.text		= textManager.GetText("badConnection");
			return;
		}
		
		if (attemptTweet == true)
		{
			// Saved as DateTime.ToBinary text, the format GetTimeDifference reads back.
			PlayerPrefs.SetString("tweetedGunRider", System.DateTime.Now.ToBinary().ToString());
			ShopController.FreeActionReward(ShopController.FreeStuff.tweet);
			attemptTweet			= false;
		}
		
		if (attemptFollow == true)
		{
			savedProperties.followed	= true;
			ShopController.FreeActionReward(ShopController.FreeStuff.follow);
			attemptFollow			= false;
		}

		if (attemptLike == true)
		{
			savedProperties.liked	= true;
			ShopController.FreeActionReward(ShopController.FreeStuff.like);
			attemptLike				= false;
		}
	}
}
