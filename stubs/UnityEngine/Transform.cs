// Stand-in for the Unity engine (written from the game's calls, not Unity's code): the transform hierarchy.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// Parents' scale is left out, unlike Unity, where a child's world position is also
			// scaled by its parents' localScale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public void SetParent(Transform p)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = p;
			if (p != null)
			{
				p.children.Add(this);
			}
			position = pos;
			rotation = rot;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string n)
		{
			return children.FirstOrDefault(c => c.name == n);
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers.x, eulers.y, eulers.z);
		}

		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f)
			{
				rotation = Quaternion.LookRotation(dir);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Rect rect = new Rect(0, 0, 100, 100);
	}
}
