// Stand-in for Unity's Transform and RectTransform: hierarchy, sibling order, local and world values
// (world values honour the parents' Z rotation and scale).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		internal List<Transform> siblings { get { return parent == null ? Engine.roots : parent.children; } }

		// Children by name, inactive ones too, or by a path of names.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public int GetSiblingIndex() { return siblings.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			List<Transform> list = siblings;
			list.Remove(this);
			list.Insert(Mathf.Max(0, Mathf.Min(index, list.Count)), this);
		}

		public void SetAsLastSibling() { SetSiblingIndex(siblings.Count); }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, rot = eulerAngles, scale = lossyScale;
			siblings.Remove(this);
			parentTransform = p;
			siblings.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				eulerAngles = rot;
				localScale = p == null ? scale : Divide(scale, p.lossyScale);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			// World angles are the parent's plus the local ones, added axis by axis; that matches
			// Unity only for rotation about Z alone, while Unity composes full 3D rotations.
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = eulerAngles }; }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Multiply(parent.lossyScale, localScale); } }

		public Vector3 TransformVector(Vector3 v) { return RotateZ(Multiply(lossyScale, v), eulerAngles.z); }
		public Vector3 TransformPoint(Vector3 p) { return position + TransformVector(p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Divide(RotateZ(p - position, -eulerAngles.z), lossyScale); }

		static Vector3 RotateZ(Vector3 v, float degrees)
		{
			float r = degrees * Mathf.Deg2Rad, cos = (float)System.Math.Cos(r), sin = (float)System.Math.Sin(r);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}

		static Vector3 Multiply(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }
		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(Divide(a.x, b.x), Divide(a.y, b.y), Divide(a.z, b.z)); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 offsetMin;
		public Vector2 offsetMax;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
