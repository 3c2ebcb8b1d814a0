// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): Text, Image,
// Button, CanvasGroup and CanvasRenderer hold their state and draw nothing; the EventSystem's raycast
// finds the UI objects whose RectTransform holds a screen point, topmost first (a root Canvas of
// higher sortingOrder over the others), and a tap released over an interactable button invokes its
// onClick.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	public class CanvasGroup : Component
	{
		public bool interactable = true;
	}

	public class CanvasRenderer : Component
	{
		private float alpha = 1;

		public void SetAlpha (float alpha)
		{
			this.alpha = alpha;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public CanvasRenderer canvasRenderer {
			get { return GetComponent<CanvasRenderer> () ?? gameObject.AddComponent<CanvasRenderer> (); }
		}

		/// <summary>Plain: the alpha is set at once.</summary>
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			canvasRenderer.SetAlpha (alpha);
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite;
		public Sprite disabledSprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent ();
		public SpriteState spriteState;

		public Image image { get { return GetComponent<Image> (); } }

		/// <summary>Interactable itself and under no CanvasGroup that forbids it.</summary>
		public bool IsInteractable ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup> ();
				if (group != null && !group.interactable)
					return false;
			}
			return interactable;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;

		public PointerEventData (EventSystem eventSystem)
		{
		}
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		private void OnEnable ()
		{
			current = this;
		}

		private void Update ()
		{
			if (!Input.GetMouseButtonUp (0))
				return;
			List<RaycastResult> hits = new List<RaycastResult> ();
			RaycastAll (new PointerEventData (this) { position = Input.mousePosition }, hits);
			for (Transform t = hits.Count > 0 ? hits [0].gameObject.transform : null; t != null; t = t.parent) {
				UI.Button button = t.GetComponent<UI.Button> ();
				if (button != null) {
					if (button.IsInteractable ())
						button.onClick.Invoke ();
					return;
				}
			}
		}

		/// <summary>Every active UI object with a graphic whose rectangle holds the point, topmost first.</summary>
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			List<RaycastResult> hits = new List<RaycastResult> ();
			IEnumerable<GameObject> roots = Host.SceneObjects ().Where (go => go.transform.parent == null);
			foreach (GameObject go in roots.OrderBy (go => go.GetComponent<Canvas> () ? go.GetComponent<Canvas> ().sortingOrder : 0))
				Collect (go.transform, eventData.position, hits);
			hits.Reverse ();
			raycastResults.AddRange (hits);
		}

		private static void Collect (Transform t, Vector2 point, List<RaycastResult> hits)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			RectTransform rect = t as RectTransform;
			UI.Graphic graphic = t.GetComponent<UI.Graphic> ();
			if (rect != null && graphic != null && graphic.enabled && rect.ScreenRect ().Contains (point))
				hits.Add (new RaycastResult { gameObject = t.gameObject });
			foreach (Transform child in t)
				Collect (child, point, hits);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		private UnityAction calls;

		public void AddListener (UnityAction call)
		{
			calls += call;
		}

		public void Invoke ()
		{
			if (calls != null)
				calls ();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are loaded through Application.LoadLevel, which the scripts call.</summary>
	public static class SceneManager
	{
	}
}
