// Stand-in for the Unity engine's Transform: the object tree, positions, scale and rotation.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A node of the object tree. As the design asks, position = parent's position + localPosition
	/// (parents' rotation and scale do not move children); rotations add up as Euler angles.
	/// </summary>
	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition, m_localEuler, m_localScale = Vector3.one;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => m_parent;
			set
			{
				Transform p = value;
				if (p is not null && p.m_destroyed) p = null;
				if (ReferenceEquals(p, m_parent)) return;
				Vector3 pos = position, euler = RawEuler;
				bool was = m_gameObject.activeInHierarchy;
				if (was && p is not null && !p.m_gameObject.activeInHierarchy) World.SendToActive(m_gameObject, "OnDisable");
				m_parent?.m_children.Remove(this);
				m_parent = p;
				p?.m_children.Add(this);
				position = pos;
				m_localEuler = euler - (p is null ? Vector3.zero : p.RawEuler);
				if (!was && m_gameObject.activeInHierarchy) World.Activated(m_gameObject);
			}
		}
		public int childCount => m_children.Count;
		public Transform GetChild(int index) => m_children[index];

		/// <summary>A direct child by name, or a path "a/b" of children; inactive ones are found too.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (!c.m_destroyed && c.m_gameObject.name == part) { next = c; break; }
				if (next is null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) => Find(name);

		public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
		public Vector3 position
		{
			get => m_parent is null ? m_localPosition : m_parent.position + m_localPosition;
			set => m_localPosition = m_parent is null ? value : value - m_parent.position;
		}
		public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
		public Vector3 lossyScale => m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

		Vector3 RawEuler => m_parent is null ? m_localEuler : m_parent.RawEuler + m_localEuler;
		static Vector3 Wrap(Vector3 e) => new Vector3(Mathf.Repeat(e.x, 360f), Mathf.Repeat(e.y, 360f), Mathf.Repeat(e.z, 360f));
		/// <summary>Angles in [0, 360).</summary>
		public Vector3 eulerAngles
		{
			get => Wrap(RawEuler);
			set => m_localEuler = m_parent is null ? value : value - m_parent.RawEuler;
		}
		public void Rotate(Vector3 eulers) => m_localEuler += eulers;
	}
}
