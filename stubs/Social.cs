// Stand-in for the Unity engine's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms).
// Achievements went to a sign-in service, which is not rebuilt: the local platform answers every
// report with false, as for a player who is not signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active = new Local ();

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress (achievementID, progress, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		void ReportProgress (string achievementID, double progress, Action<bool> callback);
	}

	public class Local : ISocialPlatform
	{
		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			callback (false);
		}
	}
}
