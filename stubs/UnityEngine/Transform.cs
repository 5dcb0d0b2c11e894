// Stand-in for UnityEngine.Transform: a real parent chain (world = parent's transform of the local
// position, rotation and scale), child lookup by path, and the direction helpers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				if (was != gameObject.activeInHierarchy) GameObject.Propagate(this, !was);
			}
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent == null ? p : _parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = _parent == null ? point : _parent.InverseTransformPoint(point);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(direction);
		}
	}
}
