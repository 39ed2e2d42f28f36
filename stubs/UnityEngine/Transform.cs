// Stand-in for the Unity engine: position and rotation in a parent-child hierarchy (no scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		/// <summary>
		/// Internal here, while Unity exposes localRotation publicly.
		/// </summary>
		internal Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 p = position; Quaternion r = rotation; SetParent(value, p, r); position = p; rotation = r; }
		}

		/// <summary>
		/// Unlike Unity's SetParent(parent, worldPositionStays), this sets the given local pose
		/// directly; the parent setter restores the world pose afterwards.
		/// </summary>
		internal void SetParent(Transform value, Vector3 localPos, Quaternion localRot)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			localPosition = localPos;
			localRotation = localRot;
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : parentTransform.rotation.inverse * value; }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0f, 0f, 1f); }
			set { rotation = Quaternion.LookRotation(value); }
		}
		public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point)
		{
			if ((point - position).magnitude > 1e-5f) forward = point - position;
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}
}
