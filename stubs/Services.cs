// Stand-in for the Unity engine's static services: Time, Input (set by the host), Screen,
// Application (not Android, so the game takes its other paths), PlayerPrefs (kept in a file beside
// the program), Resources, Debug, SystemInfo (read from this machine, which has no graphics device),
// and the plain assets TextAsset, Texture2D and Sprite. Handheld, GUI and Gizmos show nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Input keeps one pointer that serves as both mouse button 0 and a single touch, and its down
	/// and up flags last until EndFrame, whereas Unity tracks several buttons and touches apart.
	/// </summary>
	public enum KeyCode
	{
		None,
		Escape,
		Space,
		UpArrow,
		DownArrow,
		LeftArrow,
		RightArrow,
		LeftAlt
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsEditor,
		IPhonePlayer,
		Android,
		WP8Player,
		LinuxPlayer
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public enum NPOTSupport
	{
		None,
		Restricted,
		Full
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.inFixedStep ? fixedDeltaTime : Host.deltaTime; } }
		public static float unscaledDeltaTime { get { return Host.frameLength; } }
		/// <summary>
		/// This value is fixed and read-only, whereas Unity lets a game set fixedDeltaTime; 0.02 is
		/// Unity's default.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return Host.time; } }
		public static float timeScale { get { return Host.timeScale; } set { Host.timeScale = value; } }
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		private static readonly HashSet<KeyCode> down = new HashSet<KeyCode> ();
		private static readonly HashSet<KeyCode> up = new HashSet<KeyCode> ();
		private static bool pointerHeld, pointerDown, pointerUp;
		private static Touch touch;
		public static Vector3 mousePosition;

		internal static void SetKey (KeyCode key, bool pressed)
		{
			if (pressed && held.Add (key))
				down.Add (key);
			if (!pressed && held.Remove (key))
				up.Add (key);
		}

		internal static void SetPointer (Vector2 position, bool pressed)
		{
			touch.deltaPosition = position - (Vector2)mousePosition;
			touch.position = position;
			mousePosition = position;
			if (pressed && !pointerHeld) {
				pointerDown = true;
				touch.phase = TouchPhase.Began;
			} else if (!pressed && pointerHeld) {
				pointerUp = true;
				touch.phase = TouchPhase.Ended;
			} else if (pressed)
				touch.phase = TouchPhase.Moved;
			pointerHeld = pressed;
		}

		internal static void EndFrame ()
		{
			down.Clear ();
			up.Clear ();
			pointerDown = pointerUp = false;
			touch.deltaPosition = Vector2.zero;
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
				touch.phase = TouchPhase.Stationary;
		}

		internal static void Clear ()
		{
			held.Clear ();
			pointerHeld = false;
			EndFrame ();
		}

		public static bool GetKey (KeyCode key) { return held.Contains (key); }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return up.Contains (key); }
		public static bool GetMouseButton (int button) { return button == 0 && pointerHeld; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && pointerDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && pointerUp; }
		/// <summary>
		/// The mouse pointer counts as a touch, even on the frame it is released, whereas Unity on
		/// a desktop reports no touches for the mouse.
		/// </summary>
		public static int touchCount { get { return pointerHeld || pointerUp ? 1 : 0; } }

		public static Touch GetTouch (int index)
		{
			if (index >= touchCount)
				throw new ArgumentException ("Index out of bounds.");
			return touch;
		}
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return Host.loadedLevelName; } }

		public static NetworkReachability internetReachability {
			get { return Host.online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static void LoadLevel (string name)
		{
			Host.RequestScene (name);
		}

		public static void LoadLevel (int index)
		{
			Host.RequestScene (Host.SceneName (index));
		}

		public static void Quit ()
		{
			Host.quit = true;
		}

		/// <summary>Opening a page sends the app to the background, as the browser does on a phone.</summary>
		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
			Host.Broadcast ("OnApplicationPause", false, true);
		}
	}

	/// <summary>Kept in a file beside the program, so what one run saves the next one reads.</summary>
	public static class PlayerPrefs
	{
		private static string FilePath { get { return Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.json"); } }

		private static Dictionary<string, string> Read ()
		{
			return File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath)) : new Dictionary<string, string> ();
		}

		public static string GetString (string key)
		{
			string value;
			return Read ().TryGetValue (key, out value) ? value : string.Empty;
		}

		public static void SetString (string key, string value)
		{
			Dictionary<string, string> prefs = Read ();
			prefs [key] = value;
			// Every SetString writes the file at once, whereas Unity keeps changes in memory until
			// PlayerPrefs.Save or quitting.
			File.WriteAllText (FilePath, JsonSerializer.Serialize (prefs));
		}

		public static void DeleteAll ()
		{
			File.Delete (FilePath);
		}
	}

	public static class Resources
	{
		/// <summary>An asset the host registered, else a text file under Resources/ beside the program,
		/// else a blank placeholder of the asked type, as missing art is.</summary>
		public static T Load<T> (string path) where T : Object
		{
			Object asset = Host.LoadAsset (path);
			// A missing path still gives an object here, stored in Host.loaded under its path,
			// whereas Unity's Resources.Load returns null for it.
			if (asset == null) {
				string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
				if (typeof(T).IsAssignableFrom (typeof(TextAsset)) && File.Exists (file))
					asset = new TextAsset (File.ReadAllText (file));
				else
					asset = Host.BuildPrefab (() => typeof(T) == typeof(Object) || typeof(T) == typeof(GameObject) ? new GameObject () : (Object)Activator.CreateInstance (typeof(T), true));
				asset.name = Path.GetFileName (path);
				Host.loaded [path] = asset;
			}
			return asset as T;
		}

		public static Object Load (string path)
		{
			return Load<Object> (path);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Host.log.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Host.errors.Add (message.ToString ());
			Console.Error.WriteLine ("Error: " + message);
		}

		internal static void LogException (Exception e)
		{
			LogError (e);
		}

		/// <summary>Pauses the editor; there is none here.</summary>
		public static void Break ()
		{
		}

		public static void DrawRay (Vector3 start, Vector3 direction, Color color)
		{
		}
	}

	/// <summary>What this machine reports; it has no graphics device, as a server build's null device.</summary>
	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static string graphicsDeviceName { get { return "Null Device"; } }
		public static string graphicsDeviceVendor { get { return "Unknown"; } }
		public static string graphicsDeviceVersion { get { return "NULL 1.0"; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int maxTextureSize { get { return 0; } }
		public static bool supportsShadows { get { return false; } }
		public static NPOTSupport npotSupport { get { return NPOTSupport.None; } }
	}

	public static class Handheld
	{
		public static void StartActivityIndicator ()
		{
		}

		public static void StopActivityIndicator ()
		{
		}
	}

	public static class GUI
	{
		public static bool Button (Rect position, string text)
		{
			// This always returns false, so no button is ever pressed, whereas Unity draws the
			// button and returns true on the frame it is clicked.
			return false;
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere (Vector3 center, float radius)
		{
		}

		public static void DrawWireSphere (Vector3 center, float radius)
		{
		}
	}

	public class TextAsset : Object
	{
		private readonly string content;

		public TextAsset ()
		{
			content = string.Empty;
		}

		internal TextAsset (string content)
		{
			this.content = content;
		}

		public string text { get { return content; } }
	}

	public class Texture2D : Object
	{
	}

	public class Sprite : Object
	{
	}
}
