// Stand-in for the Unity engine's Transform and RectTransform: the parent/child tree with local and
// world position, rotation and scale. A RectTransform's anchored position is its local x and y, its
// rect comes from sizeDelta and pivot.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		private Vector3 localPos;
		private Quaternion localRot = Quaternion.identity;
		private Vector3 localScl = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public int childCount { get { return children.Count; } }

		public void SetParent (Transform newParent, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			// Only the world position and rotation are restored here, and localScale is left as it
			// was, so the world scale changes under a scaled parent; Unity's SetParent with
			// worldPositionStays also adjusts localScale to keep the world scale.
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			if (gameObject.inScene && wasActive != gameObject.activeInHierarchy)
				Host.ActivationChanged (gameObject, !wasActive);
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
		public Transform Find (string path)
		{
			Transform current = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part) {
						next = child;
						break;
					}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild (string path)
		{
			return Find (path);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler (value); } }

		public Vector3 lossyScale {
			// This is a plain componentwise product of the local scales and ignores the rotations
			// between levels. Unity derives lossyScale from the world matrix, so the two differ
			// when a rotated child sits under a parent that is not scaled evenly.
			get { return parentTransform == null ? localScl : Vector3.Scale (parentTransform.lossyScale, localScl); }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint (localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation (value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint (Vector3 point)
		{
			return position + rotation * Vector3.Scale (lossyScale, point);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 s = lossyScale;
			Vector3 p = Quaternion.Inverse (rotation) * (point - position);
			return new Vector3 (s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		public void Translate (float x, float y, float z, Space relativeTo = Space.Self)
		{
			Vector3 move = new Vector3 (x, y, z);
			position += relativeTo == Space.Self ? TransformDirection (move) : move;
		}

		public void Rotate (Vector3 eulerAngles, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self)
				localRot = localRot * Quaternion.Euler (eulerAngles);
			else
				rotation = Quaternion.Euler (eulerAngles) * rotation;
		}

		internal virtual void CopyTo (Transform other)
		{
			other.localPos = localPos;
			other.localRot = localRot;
			other.localScl = localScl;
		}
	}

	public class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);

		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}

		public Rect rect {
			get { return new Rect (-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); }
		}

		public Vector2 offsetMin {
			get { return anchoredPosition - Vector2.Scale (sizeDelta, pivot); }
			set {
				Vector2 offset = value - offsetMin;
				sizeDelta -= offset;
				anchoredPosition += Vector2.Scale (offset, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax {
			get { return anchoredPosition + Vector2.Scale (sizeDelta, Vector2.one - pivot); }
			set {
				Vector2 offset = value - offsetMax;
				sizeDelta += offset;
				anchoredPosition += Vector2.Scale (offset, pivot);
			}
		}

		public void SetSizeWithCurrentAnchors (Axis axis, float size)
		{
			sizeDelta = axis == Axis.Horizontal ? new Vector2 (size, sizeDelta.y) : new Vector2 (sizeDelta.x, size);
		}

		/// <summary>Where the rectangle lies on the screen: world x and y are screen pixels.</summary>
		internal Rect ScreenRect ()
		{
			Vector3 p = position;
			return new Rect (p.x - sizeDelta.x * pivot.x, p.y - sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
		}

		internal override void CopyTo (Transform other)
		{
			base.CopyTo (other);
			((RectTransform)other).sizeDelta = sizeDelta;
			((RectTransform)other).pivot = pivot;
		}
	}
}
