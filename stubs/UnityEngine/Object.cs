// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and the script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get => m_name; set => m_name = value; }

		internal static bool Alive(Object o) => !(o is null) && !o.m_destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !Alive(a), bNull = !Alive(b);
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && m_destroyed;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => World.Clone(original);
		/// <summary>Destroys at the end of the frame, or t seconds (scaled time) later.</summary>
		public static void Destroy(Object obj, float t = 0f) => World.DestroyLater(obj, t);
		public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in World.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// This stub marks a child object as well, while Unity keeps only root objects (or
			// components on them) and only warns when given a child.
			if (!(go is null)) go.m_dontDestroy = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true, m_live, m_dontDestroy;
		readonly Transform m_transform;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform { m_gameObject = this };
			m_components.Add(m_transform);
			World.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_active;
		public bool activeInHierarchy => m_active && (m_transform.m_parent is null || m_transform.m_parent.m_gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			if (!value) World.SendToActive(this, "OnDisable");
			m_active = value;
			if (!was && activeInHierarchy) World.Activated(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => World.AddComponent(this, type);
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T t) return t;
			return default;
		}
		/// <summary>Components of this object and its descendants, active objects only unless includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components)
				if (!c.m_destroyed && c is T t) list.Add(t);
			foreach (Transform child in go.m_transform.m_children.ToArray()) Collect(child.m_gameObject, includeInactive, list);
		}

		public Renderer renderer => GetComponent<Renderer>();
		public Camera camera => GetComponent<Camera>();
		public Collider collider => GetComponent<Collider>();

		/// <summary>Finds an active live object by name, or by path "a/b" (a leading "/" means from a root).</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in World.LiveObjects())
			{
				if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.m_transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--)
				{
					t = t.m_parent;
					if (t is null || t.m_gameObject.name != parts[i]) break;
				}
				if (i < 0 && (!name.StartsWith("/") || t.m_parent is null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken, m_started;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject.transform;
		public override string name { get => m_gameObject.name; set => m_gameObject.name = value; }
		public Renderer renderer => m_gameObject.renderer;
		public Camera camera => m_gameObject.camera;
		public Collider collider => m_gameObject.collider;
		public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		/// <summary>A disabled behaviour gets no Start, Update, FixedUpdate or LateUpdate.</summary>
		public bool enabled
		{
			get => m_enabled;
			// Switching back on sends no OnEnable in this stub; Unity sends OnEnable when an
			// awoken behaviour on an active object is enabled.
			set
			{
				if (m_enabled && !value && m_awoken && m_gameObject.activeInHierarchy && this is MonoBehaviour mb) World.Send(mb, "OnDisable");
				m_enabled = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method time seconds (scaled) from now, even while the object is inactive.</summary>
		public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time);
		public void CancelInvoke() => World.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => World.CancelInvoke(this, methodName);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t0) { m_Type0 = t0; }
		public RequireComponent(Type t0, Type t1) { m_Type0 = t0; m_Type1 = t1; }
		public RequireComponent(Type t0, Type t1, Type t2) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
