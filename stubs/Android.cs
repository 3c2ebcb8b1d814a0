// Stand-in for the Android activity behind AndroidJavaClass("com.unity3d.player.UnityPlayer"), where
// the carrier billing and ad SDK lived. A billing service is not rebuilt: "Pay" answers unpaid, the
// way the SDK answered, with a message to the ScriptsHolder object's JavaPayResult on the next frame;
// the switches answer false, "exit" quits, the rest does nothing.
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable ();

	public class AndroidJavaObject
	{
		public void Call (string methodName, params object[] args)
		{
		}

		public T Call<T> (string methodName, params object[] args)
		{
			return default(T);
		}

		public virtual void CallStatic (string methodName, params object[] args)
		{
		}

		public virtual T CallStatic<T> (string methodName, params object[] args)
		{
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		private readonly string className;

		public AndroidJavaClass (string className)
		{
			this.className = className;
		}

		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject
		{
			return className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)(AndroidJavaObject)new Activity () : null;
		}
	}

	internal class Activity : AndroidJavaObject
	{
		public override void CallStatic (string methodName, params object[] args)
		{
			if (methodName == "Pay")
				Host.nextFrame.Add (() => {
					GameObject holder = GameObject.Find ("ScriptsHolder");
					if (holder)
						holder.SendMessage ("JavaPayResult", "0");
				});
			if (methodName == "exit")
				Application.Quit ();
		}
	}
}
