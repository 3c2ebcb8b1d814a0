// Stand-in for the Unity engine's player loop: scenes, frames, coroutines, Invoke and Destroy.
// Host is the stand-in's only addition to the engine's surface: the program that plays the engine's
// part registers its scenes and assets here, sets the input, and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static bool buildingPrefab;
		private static int building;
		private static int orderCounter;
		private static readonly List<Component> toAwake = new List<Component> ();
		private static readonly List<string> sceneNames = new List<string> ();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		private static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>> ();
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();
		private static readonly List<Coroutine> waiting = new List<Coroutine> ();
		private static readonly List<Coroutine> endOfFrame = new List<Coroutine> ();
		private static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>> ();
		private static readonly List<Object> toDestroy = new List<Object> ();
		internal static readonly List<Action> nextFrame = new List<Action> ();
		private static string pendingScene;
		private static float fixedTime;
		internal static bool inFixedStep;
		internal static float time, unscaledTime, deltaTime;
		internal static float timeScale = 1;
		internal static int frameCount;
		internal static string loadedLevelName = string.Empty;

		/// <summary>Length of one frame in seconds.</summary>
		public static float frameLength = 1f / 30f;
		/// <summary>Where Debug.Log writes; errors also go to standard error.</summary>
		public static TextWriter log = TextWriter.Null;
		/// <summary>Every error logged and every exception a script threw since the last Reset.</summary>
		public static readonly List<string> errors = new List<string> ();
		/// <summary>Set once Application.Quit was called.</summary>
		public static bool quit;
		/// <summary>Whether the network is reachable; read from this machine.</summary>
		public static bool online = NetworkInterface.GetIsNetworkAvailable ();
		public static int screenWidth = 1280, screenHeight = 720;

		/// <summary>Registers a scene by name; its index follows the order of registration.</summary>
		public static void Scene (string name, Action build)
		{
			if (!scenes.ContainsKey (name))
				sceneNames.Add (name);
			scenes [name] = build;
		}

		/// <summary>Registers an asset for Resources.Load; it is built once, outside the scene, like a prefab.</summary>
		public static void Asset (string path, Func<Object> build)
		{
			assets [path] = build;
			loaded.Remove (path);
		}

		internal static Object LoadAsset (string path)
		{
			Object asset;
			if (loaded.TryGetValue (path, out asset))
				return asset;
			Func<Object> build;
			if (!assets.TryGetValue (path, out build))
				return null;
			return loaded [path] = BuildPrefab (build);
		}

		/// <summary>Runs the builder with every object it makes kept out of the scene, as a prefab is.</summary>
		public static T BuildPrefab<T> (Func<T> build)
		{
			bool was = buildingPrefab;
			buildingPrefab = true;
			try {
				return build ();
			} finally {
				buildingPrefab = was;
			}
		}

		/// <summary>Loads a scene at once, as the engine does with the first scene.</summary>
		public static void LoadScene (string name)
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parentTransform == null && !go.keepOnLoad)
					DestroyNow (go);
			loadedLevelName = name;
			building++;
			try {
				scenes [name] ();
			} finally {
				building--;
			}
			AwakePending ();
			Broadcast ("OnLevelWasLoaded", false, sceneNames.IndexOf (name));
		}

		internal static void RequestScene (string name)
		{
			pendingScene = name;
		}

		internal static string SceneName (int index)
		{
			return sceneNames [index];
		}

		public static void Press (KeyCode key, bool pressed)
		{
			Input.SetKey (key, pressed);
		}

		/// <summary>A touch at a screen point; it also presses mouse button 0, as on a phone.</summary>
		public static void Touch (Vector2 position, bool pressed)
		{
			Input.SetPointer (position, pressed);
		}

		/// <summary>Runs frames for that many seconds of real time.</summary>
		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += frameLength)
				Frame ();
		}

		public static void Frame ()
		{
			frameCount++;
			deltaTime = frameLength * timeScale;
			time += deltaTime;
			unscaledTime += frameLength;
			foreach (Action a in Take (nextFrame))
				a ();
			RunStarts ();
			fixedTime += deltaTime;
			while (fixedTime >= Time.fixedDeltaTime) {
				fixedTime -= Time.fixedDeltaTime;
				inFixedStep = true;
				Broadcast ("FixedUpdate", true);
				Physics.Step (Time.fixedDeltaTime);
				inFixedStep = false;
			}
			Broadcast ("Update", true);
			foreach (Coroutine c in waiting.ToArray ())
				if (c.Ready ()) {
					waiting.Remove (c);
					c.Step ();
				}
			foreach (KeyValuePair<float, Action> timer in timers.ToArray ())
				if (timer.Key <= time) {
					timers.Remove (timer);
					timer.Value ();
				}
			Broadcast ("LateUpdate", true);
			foreach (Coroutine c in Take (endOfFrame))
				c.Step ();
			foreach (Object o in Take (toDestroy))
				DestroyNow (o);
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene (scene);
			}
			Input.EndFrame ();
		}

		/// <summary>Ends every object without a trace and clears the engine's state, for a fresh start.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in objects.ToArray ())
				if (go.transform.parentTransform == null)
					DestroyNow (go);
			objects.Clear ();
			waiting.Clear ();
			endOfFrame.Clear ();
			timers.Clear ();
			toDestroy.Clear ();
			nextFrame.Clear ();
			loaded.Clear ();
			pendingScene = null;
			loadedLevelName = string.Empty;
			time = unscaledTime = fixedTime = 0;
			timeScale = 1;
			quit = false;
			Input.Clear ();
			Physics.Clear ();
			errors.Clear ();
		}

		private static T[] Take<T> (List<T> list)
		{
			T[] items = list.ToArray ();
			list.Clear ();
			return items;
		}

		internal static int NextOrder ()
		{
			return ++orderCounter;
		}

		internal static IEnumerable<GameObject> SceneObjects ()
		{
			return objects.ToArray ();
		}

		internal static void Broadcast (string message, bool startedOnly, params object[] args)
		{
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ()) {
					Behaviour b = c as Behaviour;
					if (b != null && b.awoken && b.isEnabled && (b.started || !startedOnly) && !go.destroyed && go.activeInHierarchy && Messages.Has (c, message))
						Messages.Call (c, message, args);
				}
		}

		private static void RunStarts ()
		{
			bool more = true;
			while (more) {
				more = false;
				foreach (GameObject go in objects.ToArray ())
					foreach (Component c in go.components.ToArray ()) {
						Behaviour b = c as Behaviour;
						if (b != null && b.awoken && !b.started && b.isEnabled && !go.destroyed && go.activeInHierarchy) {
							b.started = more = true;
							Messages.Call (b, "Start");
						}
					}
			}
		}

		/// <summary>A component added to a scene object: awoken at once, or when the scene being built is done.</summary>
		internal static void Added (Component c)
		{
			if (building > 0)
				toAwake.Add (c);
			else if (c.gameObject.activeInHierarchy)
				Awaken (c);
		}

		/// <summary>A copied tree joins the scene and its active scripts wake up.</summary>
		internal static void Enter (GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform> (true)) {
				t.gameObject.inScene = true;
				objects.Add (t.gameObject);
				foreach (Component c in t.gameObject.components)
					Added (c);
			}
		}

		private static void AwakePending ()
		{
			foreach (Component c in Take (toAwake))
				if (!c.destroyed && c.gameObject.activeInHierarchy)
					Awaken (c);
		}

		private static void Awaken (Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Messages.Call (b, "Awake");
			}
			if (b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Messages.Call (b, "OnEnable");
		}

		internal static void ActivationChanged (GameObject go, bool active)
		{
			if (building > 0)
				return;
			foreach (Transform t in go.transform.children.ToArray ())
				if (t.gameObject.selfActive)
					ActivationChanged (t.gameObject, active);
			foreach (Component c in go.components.ToArray ()) {
				Behaviour b = c as Behaviour;
				if (active)
					Awaken (c);
				else if (b != null && b.awoken && b.isEnabled)
					Messages.Call (b, "OnDisable");
			}
		}

		internal static void Schedule (MonoBehaviour owner, string method, float delay)
		{
			timers.Add (new KeyValuePair<float, Action> (time + delay, () => {
				if (owner)
					Messages.Call (owner, method);
			}));
		}

		internal static void Wait (Coroutine c, bool atEndOfFrame)
		{
			(atEndOfFrame ? endOfFrame : waiting).Add (c);
		}

		internal static void ScheduleDestroy (Object obj, float delay)
		{
			if (delay <= 0)
				toDestroy.Add (obj);
			else
				timers.Add (new KeyValuePair<float, Action> (time + delay, () => toDestroy.Add (obj)));
		}

		private static void DestroyNow (Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.isEnabled && c.gameObject.activeInHierarchy)
					Messages.Call (b, "OnDisable");
				if (b != null && b.awoken)
					Messages.Call (b, "OnDestroy");
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				return;
			}
			if (go.inScene && go.activeInHierarchy)
				ActivationChanged (go, false);
			Transform[] tree = go.GetComponentsInChildren<Transform> (true);
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.components.ToArray ())
					if (c is Behaviour && ((Behaviour)c).awoken)
						Messages.Call (c, "OnDestroy");
			if (go.transform.parentTransform != null)
				go.transform.parentTransform.children.Remove (go.transform);
			foreach (Transform t in tree) {
				t.gameObject.destroyed = true;
				foreach (Component c in t.gameObject.components)
					c.destroyed = true;
				objects.Remove (t.gameObject);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A coroutine runs at once up to its first yield; it stops with its object.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		private readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		private bool done;
		private int resumeFrame = -1;
		private float resumeTime = -1;
		private Coroutine inner;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready ()
		{
			if (inner != null)
				return inner.done;
			if (resumeTime >= 0)
				return Host.time >= resumeTime;
			return Host.frameCount >= resumeFrame;
		}

		internal void Step ()
		{
			inner = null;
			resumeTime = -1;
			if (!owner || !owner.gameObject.activeInHierarchy) {
				done = true;
				return;
			}
			try {
				done = !routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogException (e);
				done = true;
			}
			if (done)
				return;
			object current = routine.Current;
			if (current is WaitForSeconds)
				resumeTime = Host.time + ((WaitForSeconds)current).seconds;
			else if (current is Coroutine)
				inner = (Coroutine)current;
			else
				resumeFrame = Host.frameCount + 1;
			Host.Wait (this, current is WaitForEndOfFrame);
		}
	}
}
