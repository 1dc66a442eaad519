// Stand-in for the engine's transforms: a world position is the parent's plus the local one (no parent rotation or scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
		}

		/// <summary>
		/// relativeTo is ignored and the move is always along world axes, unlike Unity, whose
		/// default Space.Self moves along the transform's own rotated axes.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += translation;
		}

		internal void CopyLocal(Transform from)
		{
			localPosition = from.localPosition;
			localRotation = from.localRotation;
			localScale = from.localScale;
		}

		// Hands parent, children and local values to the transform that replaces this one.
		internal void MoveTo(Transform other)
		{
			other.CopyLocal(this);
			other._parent = _parent;
			if (_parent != null) _parent.children[_parent.children.IndexOf(this)] = other;
			foreach (var c in children) { c._parent = other; other.children.Add(c); }
			children.Clear();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
