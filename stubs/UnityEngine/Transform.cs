// Stand-in for UnityEngine.Transform and RectTransform: the object hierarchy and plain TRS/rect math (no rendering).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		Vector3 _localPosition;
		Quaternion _localRotation = new Quaternion(0f, 0f, 0f, 1f);
		Vector3 _localScale = new Vector3(1f, 1f, 1f);

		internal Transform() { }

		internal virtual void CopyFrom(Transform other)
		{
			_localPosition = other._localPosition;
			_localRotation = other._localRotation;
			_localScale = other._localScale;
		}

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		public Vector3 localEulerAngles
		{
			get { return _localRotation.eulerAngles; }
			set { _localRotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Mul(_parent.lossyScale, _localScale); }
		}

		public Vector3 up
		{
			get { return rotation * new Vector3(0f, 1f, 0f); }
			set { rotation = Quaternion.FromToRotation(new Vector3(0f, 1f, 0f), value); }
		}

		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
		static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = Add(_localPosition, _localRotation * Mul(_localScale, p));
			return _parent == null ? inParent : _parent.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = _parent == null ? p : _parent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(_localRotation) * Sub(inParent, _localPosition), _localScale);
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent)
				return;
			for (Transform t = p; t != null; t = t._parent)
				if (t == this)
					return;
			GameObject go = _gameObject;
			bool wasActive = go.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (_parent != null)
				_parent._children.Remove(this);
			_parent = p;
			if (p != null)
				p._children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				_localScale = p == null ? scale : Div(scale, p.lossyScale);
			}
			bool nowActive = go.activeInHierarchy;
			if (!wasActive && nowActive)
				World.Activate(go);
			else if (wasActive && !nowActive)
				World.Deactivate(go);
		}

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= _children.Count)
				throw new UnityException("Transform child out of bounds");
			return _children[index];
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t._children)
					if (c._gameObject.name == part)
					{
						found = c;
						break;
					}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		List<Transform> Siblings() { return _parent != null ? _parent._children : null; }

		public int GetSiblingIndex()
		{
			List<Transform> s = Siblings();
			return s != null ? s.IndexOf(this) : World.RootIndex(_gameObject);
		}

		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place in this stub, while Unity reorders it among the
			// scene's root objects.
			List<Transform> s = Siblings();
			if (s == null)
				return;
			s.Remove(this);
			if (index < 0)
				index = 0;
			if (index > s.Count)
				index = s.Count;
			s.Insert(index, this);
		}

		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
	}

	public sealed class RectTransform : Transform
	{
		public enum Axis { Horizontal = 0, Vertical = 1 }

		Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
		Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
		Vector2 _pivot = new Vector2(0.5f, 0.5f);
		Vector2 _sizeDelta = new Vector2(100f, 100f);

		internal RectTransform() { }

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			RectTransform r = other as RectTransform;
			if (r == null)
				return;
			_anchorMin = r._anchorMin;
			_anchorMax = r._anchorMax;
			_pivot = r._pivot;
			_sizeDelta = r._sizeDelta;
		}

		public Vector2 anchorMin { get { return _anchorMin; } set { _anchorMin = value; } }
		public Vector2 anchorMax { get { return _anchorMax; } set { _anchorMax = value; } }
		public Vector2 pivot { get { return _pivot; } set { _pivot = value; } }
		public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }

		// The anchor reference point is taken as the parent's origin: anchoredPosition is localPosition's x/y.
		public Vector2 anchoredPosition
		{
			get { Vector3 p = localPosition; return new Vector2(p.x, p.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		Vector2 ParentSize()
		{
			RectTransform p = _parent as RectTransform;
			if (p != null)
				return p.rect.size;
			return new Vector2(Screen.width, Screen.height);
		}

		public Rect rect
		{
			get
			{
				Vector2 ps = ParentSize();
				float w = _sizeDelta.x + (_anchorMax.x - _anchorMin.x) * ps.x;
				float h = _sizeDelta.y + (_anchorMax.y - _anchorMin.y) * ps.y;
				return new Rect(-_pivot.x * w, -_pivot.y * h, w, h);
			}
		}

		public Vector2 offsetMin
		{
			get { Vector2 a = anchoredPosition; return new Vector2(a.x - _sizeDelta.x * _pivot.x, a.y - _sizeDelta.y * _pivot.y); }
			set
			{
				Vector2 cur = offsetMin;
				Vector2 d = new Vector2(value.x - cur.x, value.y - cur.y);
				_sizeDelta = new Vector2(_sizeDelta.x - d.x, _sizeDelta.y - d.y);
				Vector2 a = anchoredPosition;
				anchoredPosition = new Vector2(a.x + d.x * (1f - _pivot.x), a.y + d.y * (1f - _pivot.y));
			}
		}

		public Vector2 offsetMax
		{
			get { Vector2 a = anchoredPosition; return new Vector2(a.x + _sizeDelta.x * (1f - _pivot.x), a.y + _sizeDelta.y * (1f - _pivot.y)); }
			set
			{
				Vector2 cur = offsetMax;
				Vector2 d = new Vector2(value.x - cur.x, value.y - cur.y);
				_sizeDelta = new Vector2(_sizeDelta.x + d.x, _sizeDelta.y + d.y);
				Vector2 a = anchoredPosition;
				anchoredPosition = new Vector2(a.x + d.x * _pivot.x, a.y + d.y * _pivot.y);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 ps = ParentSize();
			if (axis == Axis.Horizontal)
				_sizeDelta = new Vector2(size - (_anchorMax.x - _anchorMin.x) * ps.x, _sizeDelta.y);
			else
				_sizeDelta = new Vector2(_sizeDelta.x, size - (_anchorMax.y - _anchorMin.y) * ps.y);
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
			fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
			fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
			fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
		}
	}

	public static class RectTransformUtility
	{
		// No canvas scaling in the stand-in: a screen point is a world point on the canvas plane.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// Returns true for every input in this stub, while Unity returns false when the screen
			// point cannot be projected onto the rectangle's plane.
			Vector3 p = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
			localPoint = new Vector2(p.x, p.y);
			return true;
		}
	}
}
