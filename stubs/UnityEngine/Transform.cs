// Stand-in for UnityEngine.Transform and RectTransform (Unity is not here): a parent and children,
// position = parent position + localPosition, rotation = parent rotation * localRotation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		internal void become(Transform old)
		{
			localPosition = old.localPosition;
			localRotation = old.localRotation;
			localScale = old.localScale;
			parent = old.parent;
			children = old.children;
			foreach (Transform c in children) c.parent = this;
			if (parent != null) parent.children[parent.children.IndexOf(old)] = this;
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : Quaternion.mul(parent.rotation, localRotation); }
			set { localRotation = parent == null ? value : Quaternion.mul(Quaternion.inverse(parent.rotation), value); }
		}

		public Vector3 forward { get { return Quaternion.rotate(rotation, new Vector3(0f, 0f, 1f)); } }

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>
		/// Only subtracts this transform's world position; Unity also undoes its rotation and
		/// scale.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 position) { return position - this.position; }

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

		/// <summary>
		/// With worldPositionStays, position and rotation are kept but scale is not, whereas Unity
		/// also adjusts localScale to keep the world scale.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			Vector3 p = position;
			Quaternion r = rotation;
			if (parent != null) parent.children.Remove(this);
			parent = newParent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
			}
			if (was != gameObject.activeInHierarchy) EngineHost.activationChanged(gameObject, !was);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
