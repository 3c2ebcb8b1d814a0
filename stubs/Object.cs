// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): the object tree, activation, messages found by reflection, Instantiate and Destroy.
// Only what the game's scripts call; the frame loop that drives it is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and messages live here in plain lists and reflection. Instantiate
	/// rebuilds a tree by copying fields, messages are found by name on the script's type, and a
	/// comparison with null also checks a destroyed flag, as Unity's overloaded null check does.
	/// </summary>
	public class Object
	{
		private string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		private static bool IsNull (Object o)
		{
			return ReferenceEquals (o, null) || o.destroyed;
		}

		public static implicit operator bool (Object o)
		{
			return !IsNull (o);
		}

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b))
				return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override string ToString ()
		{
			return name + " (" + GetType ().Name + ")";
		}

		public static Object Instantiate (Object original)
		{
			return Cloner.Clone (original);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Cloner.Clone (original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)Cloner.Clone (original);
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			if (obj)
				Host.ScheduleDestroy (obj, t);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		/// <summary>
		/// Only components are searched, so asking for typeof(GameObject) gives an empty array in
		/// this stub, whereas Unity returns the active GameObjects.
		/// </summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object> ();
			foreach (GameObject go in Host.SceneObjects ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c))
							found.Add (c);
			Array result = Array.CreateInstance (type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result.SetValue (found [i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool selfActive = true;
		internal bool inScene;
		internal bool keepOnLoad;
		internal readonly int order;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			order = Host.NextOrder ();
			inScene = !Host.buildingPrefab;
			bool rect = Array.IndexOf (components, typeof(RectTransform)) >= 0;
			Attach (rect ? new RectTransform () : new Transform ());
			if (inScene)
				Host.objects.Add (this);
			foreach (Type type in components)
				if (type != typeof(RectTransform))
					AddComponent (type);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components [0]; } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parentTransform)
					if (!t.gameObject.selfActive)
						return false;
				return true;
			}
		}

		internal Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public void SetActive (bool value)
		{
			if (value == selfActive)
				return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (inScene && was != activeInHierarchy)
				Host.ActivationChanged (this, !was);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = Attach ((Component)Activator.CreateInstance (type, true));
			if (inScene)
				Host.Added (c);
			return c;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c))
					return c;
			return null;
		}

		public T[] GetComponents<T> ()
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (c is T)
					found.Add ((T)(object)c);
			return found.ToArray ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			List<T> found = new List<T> ();
			Collect (transform, includeInactive, found);
			return found.ToArray ();
		}

		private static void Collect<T> (Transform t, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
				return;
			found.AddRange (t.gameObject.GetComponents<T> ());
			foreach (Transform child in t.children)
				Collect (child, includeInactive, found);
		}

		/// <summary>
		/// The name is compared whole, so a path such as "Parent/Child" finds nothing in this stub,
		/// while Unity's Find follows such a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Host.SceneObjects ())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>
		/// Any tag is accepted, and an unknown one just gives an empty array here, whereas Unity
		/// throws a UnityException for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Host.SceneObjects ())
				if (go.tag == tag && go.activeInHierarchy)
					found.Add (go);
			return found.ToArray ();
		}

		/// <summary>Calls the named method, of any visibility, on every script of this object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A name that no script has is ignored silently in this stub, while Unity's default
			// RequireReceiver option logs an error when nothing receives the message.
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour)
					Messages.Call (c, methodName, value == null ? new object[0] : new object[] { value });
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Rigidbody rigidbody { get { return owner.GetComponent<Rigidbody> (); } }
		public Collider collider { get { return owner.GetComponent<Collider> (); } }

		public T GetComponent<T> ()
		{
			return owner.GetComponent<T> ();
		}

		public T[] GetComponents<T> ()
		{
			return owner.GetComponents<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			return owner.GetComponentsInChildren<T> (includeInactive);
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled)
					return;
				isEnabled = value;
				if (awoken && owner.inScene && owner.activeInHierarchy)
					Messages.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine (this, routine);
			c.Step ();
			return c;
		}

		public void Invoke (string methodName, float time)
		{
			Host.Schedule (this, methodName, time);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	/// <summary>Finds and calls the engine's messages on scripts, whatever their visibility.</summary>
	internal static class Messages
	{
		private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo> ();

		internal static MethodInfo Find (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (cache.TryGetValue (key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters ().Length <= 1) {
						found = m;
						break;
					}
			cache [key] = found;
			return found;
		}

		internal static bool Has (Component c, string name)
		{
			return c is MonoBehaviour && Find (c.GetType (), name) != null;
		}

		/// <summary>Calls the message; like the engine, an exception is logged and play goes on.</summary>
		internal static void Call (Component c, string name, params object[] args)
		{
			MethodInfo m = c is MonoBehaviour ? Find (c.GetType (), name) : null;
			if (m == null)
				return;
			object[] pass = m.GetParameters ().Length == 0 ? null : args.Length > 0 ? args : new object[] { null };
			try {
				m.Invoke (c, pass);
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}
	}

	/// <summary>Copies a GameObject tree the way Instantiate does: serialized fields are copied, and
	/// references to objects inside the copied tree point into the copy.</summary>
	internal static class Cloner
	{
		internal static Object Clone (Object original)
		{
			// Only GameObjects and components can be cloned here, and any other Object, such as a
			// Texture2D, fails this cast, whereas Unity's Instantiate also copies plain assets.
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			List<Component> added = new List<Component> ();
			bool prefab = Host.buildingPrefab;
			Host.buildingPrefab = true;
			GameObject copy;
			try {
				copy = CopyTree (source, null, map);
			} finally {
				Host.buildingPrefab = prefab;
			}
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields (pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (!prefab)
				Host.Enter (copy);
			return original is Component ? map [original] : copy;
		}

		private static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.selfActive = source.selfActive;
			source.transform.CopyTo (copy.transform);
			copy.transform.parentTransform = parent;
			if (parent != null)
				parent.children.Add (copy.transform);
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) {
					Component n = copy.Attach ((Component)Activator.CreateInstance (c.GetType (), true));
					if (c is Behaviour)
						((Behaviour)n).isEnabled = ((Behaviour)c).isEnabled;
					map [c] = n;
				}
			foreach (Transform child in source.transform.children)
				CopyTree (child.gameObject, copy.transform, map);
			return copy;
		}

		private static void CopyFields (object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized (f, t))
						f.SetValue (to, CopyValue (f.GetValue (from), map));
		}

		private static bool Serialized (FieldInfo f, Type declaring)
		{
			if (f.IsDefined (typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom (f.FieldType))
				return false;
			if (declaring.Assembly == typeof(Object).Assembly)
				return true;
			return f.IsPublic;
		}

		private static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			// A null field of a [Serializable] class stays null in the copy, whereas Unity's
			// serializer has no null for such classes and gives the clone a fresh instance.
			if (value == null || value is string || value.GetType ().IsValueType)
				return value;
			if (value is Object) {
				Object mapped;
				return map.TryGetValue ((Object)value, out mapped) ? mapped : value;
			}
			if (value is Array) {
				Array a = (Array)((Array)value).Clone ();
				for (int i = 0; i < a.Length; i++)
					a.SetValue (CopyValue (a.GetValue (i), map), i);
				return a;
			}
			if (value is IList && value.GetType ().IsGenericType) {
				IList list = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value)
					list.Add (CopyValue (item, map));
				return list;
			}
			if (value.GetType ().IsDefined (typeof(SerializableAttribute), false)) {
				object copy = Activator.CreateInstance (value.GetType (), true);
				CopyFields (value, copy, map);
				return copy;
			}
			return value;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
