// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): Text, Image,
// Button, CanvasGroup and CanvasRenderer hold their state and draw nothing; the EventSystem's raycast
// finds the UI objects whose RectTransform holds a screen point, topmost first.
using System.Collections.Generic;

namespace UnityEngine
{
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

		/// <summary>Every active UI object with a graphic whose rectangle holds the point, topmost first.</summary>
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			List<RaycastResult> hits = new List<RaycastResult> ();
			foreach (GameObject go in Host.SceneObjects ())
				if (go.transform.parent == null)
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

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are loaded through Application.LoadLevel, which the scripts call.</summary>
	public static class SceneManager
	{
	}
}
