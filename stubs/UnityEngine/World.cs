// Stand-in for the Unity engine's player loop: the live objects, waking, messages, frames, Invoke, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Animator> s_animators = new List<Animator>();
		static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		static List<MonoBehaviour> s_sceneWake;	// set while a scene builds: its components wake after the build
		internal static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		class Invocation { public MonoBehaviour target; public string method; public double due; public bool done; }
		static readonly List<Invocation> s_invokes = new List<Invocation>();
		class PendingDestroy { public Object obj; public double due; }
		static readonly List<PendingDestroy> s_destroys = new List<PendingDestroy>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool s_inFixed;

		internal static void Register(GameObject go) { go.m_live = true; s_objects.Add(go); }
		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.m_live && !go.m_destroyed) yield return go;
		}

		// ---- messages ----
		static MethodInfo FindMethod(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return s_methods[(type, name)] = m;
		}
		/// <summary>Calls the named parameterless method; like the engine, an exception is logged and play goes on.</summary>
		internal static void Send(MonoBehaviour target, string name)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return;
			// The return value is dropped, so a Start or other message written as an IEnumerator
			// method runs none of its body here, where Unity would run it as a coroutine; a thrown
			// exception goes to the error stream as an [exception] line rather than through Debug.
			try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null); }
			catch (Exception e) { Console.Error.WriteLine("[exception] " + target.GetType().Name + "." + name + ": " + e); }
		}

		// ---- components and waking ----
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
				throw new ArgumentException("AddComponent: cannot add " + type);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			Track(c);
			return c;
		}
		static void Track(Component c)
		{
			if (!c.m_gameObject.m_live) return;
			if (c is Animator a) s_animators.Add(a);
			if (!(c is MonoBehaviour mb)) return;
			s_behaviours.Add(mb);
			if (s_sceneWake != null) { s_sceneWake.Add(mb); return; }
			s_pendingStart.Add(mb);
			if (c.m_gameObject.activeInHierarchy) Wake(mb);
		}
		static void Wake(MonoBehaviour mb)
		{
			// Only Awake is sent on waking; Unity calls OnEnable right after Awake for an enabled
			// behaviour, which this method does not do.
			if (mb.m_awoken || mb.m_destroyed || s_sceneWake != null || !mb.m_gameObject.m_live) return;
			mb.m_awoken = true;
			Send(mb, "Awake");
		}
		/// <summary>The object has just become active in the hierarchy: wake what it and its active children hold.</summary>
		internal static void Activated(GameObject go)
		{
			if (!go.m_live || s_sceneWake != null) return;
			foreach (Component c in go.m_components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb) Wake(mb);
			}
			foreach (Transform t in go.transform.m_children.ToArray())
				if (t.m_gameObject.m_active) Activated(t.m_gameObject);
		}
		/// <summary>Sends a message to the running behaviours of an active object and its active children (OnDisable before deactivation).</summary>
		internal static void SendToActive(GameObject go, string message)
		{
			if (!go.m_live || !go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && mb.m_awoken && mb.m_enabled && !mb.m_destroyed) Send(mb, message);
			foreach (Transform t in go.transform.m_children.ToArray()) SendToActive(t.m_gameObject, message);
		}

		// ---- scenes ----
		internal static void LoadScene(Action build)
		{
			foreach (GameObject go in LiveObjects())
				if (go.transform.m_parent is null && !go.m_dontDestroy) DestroyNow(go);
			var scene = s_sceneWake = new List<MonoBehaviour>();
			try { build(); }
			finally { s_sceneWake = null; }
			foreach (MonoBehaviour mb in scene)
				if (mb.m_gameObject.activeInHierarchy) Wake(mb);
			// Components created by code while the scene woke are already pending: they start first.
			s_pendingStart.AddRange(scene);
		}
		internal static void RegisterPrefab(string path, GameObject prefab)
		{
			MarkPrefab(prefab);
			s_prefabs[path] = prefab;
		}
		static void MarkPrefab(GameObject go)
		{
			go.m_live = false;
			foreach (Transform t in go.transform.m_children) MarkPrefab(t.m_gameObject);
		}
		internal static void Clear()
		{
			foreach (GameObject go in LiveObjects())
				if (go.transform.m_parent is null) DestroyNow(go);
			s_prefabs.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_pendingStart.Clear();
			Purge();
		}

		// ---- frames ----
		internal static void Frame(float deltaTime)
		{
			Input.BeginFrame();
			Time.Advance(deltaTime);
			foreach (MonoBehaviour mb in s_pendingStart.ToArray())
				if (!mb.m_started && !mb.m_destroyed && mb.m_awoken && mb.m_enabled && mb.m_gameObject.m_live && mb.m_gameObject.activeInHierarchy)
				{
					mb.m_started = true;
					Send(mb, "Start");
				}
			s_pendingStart.RemoveAll(mb => mb.m_started || mb.m_destroyed || !mb.m_gameObject.m_live);
			// Fixed steps catch up with scaled time with no cap, so one long frame runs as many
			// FixedUpdate calls as fit in it; Unity limits this catch-up through
			// Time.maximumDeltaTime.
			while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + 1e-6)
			{
				Time.s_fixedTime += Time.fixedDeltaTime;
				s_inFixed = true;
				try { Each("FixedUpdate"); }
				finally { s_inFixed = false; }
			}
			Each("Update");
			RunInvokes();
			foreach (Animator a in s_animators.ToArray())
				if (!a.m_destroyed && a.m_enabled && a.m_gameObject.m_live && a.m_gameObject.activeInHierarchy) a.Advance(Time.deltaTime);
			Each("LateUpdate");
			RunDestroys();
			Purge();
		}
		static void Each(string message)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.m_started && mb.m_enabled && mb.m_gameObject.m_live && mb.m_gameObject.activeInHierarchy)
					Send(mb, message);
		}
		static void Purge()
		{
			s_objects.RemoveAll(go => go.m_destroyed || !go.m_live);
			s_behaviours.RemoveAll(c => c.m_destroyed || !c.m_gameObject.m_live);
			s_animators.RemoveAll(c => c.m_destroyed || !c.m_gameObject.m_live);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour target, string method, float delay) =>
			s_invokes.Add(new Invocation { target = target, method = method, due = Time.s_time + delay });
		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			foreach (Invocation inv in s_invokes)
				if (ReferenceEquals(inv.target, target) && (method == null || inv.method == method)) inv.done = true;
		}
		static void RunInvokes()
		{
			foreach (Invocation inv in s_invokes.OrderBy(i => i.due).ToArray())
			{
				if (inv.done || inv.due > Time.s_time + 1e-9) continue;
				inv.done = true;
				if (!inv.target.m_destroyed) Send(inv.target, inv.method);
			}
			s_invokes.RemoveAll(i => i.done || i.target.m_destroyed);
		}

		// ---- Destroy ----
		internal static void DestroyLater(Object obj, float delay)
		{
			if (Object.Alive(obj)) s_destroys.Add(new PendingDestroy { obj = obj, due = Time.s_time + delay });
		}
		static void RunDestroys()
		{
			while (true)
			{
				double now = Time.s_time + 1e-9;
				List<PendingDestroy> due = s_destroys.FindAll(d => d.due <= now);
				if (due.Count == 0) return;
				s_destroys.RemoveAll(d => d.due <= now);
				foreach (PendingDestroy d in due) DestroyNow(d.obj);
			}
		}
		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject go)
			{
				var all = new List<GameObject>();
				Gather(go, all);
				foreach (GameObject g in all)
					if (g.activeInHierarchy)
						foreach (Component c in g.m_components.ToArray())
							if (c is MonoBehaviour mb && mb.m_awoken && mb.m_enabled && !mb.m_destroyed) Send(mb, "OnDisable");
				foreach (GameObject g in all)
					foreach (Component c in g.m_components.ToArray())
						if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) Send(mb, "OnDestroy");
				foreach (GameObject g in all)
				{
					g.m_destroyed = true;
					foreach (Component c in g.m_components) c.m_destroyed = true;
				}
				go.transform.m_parent?.m_children.RemoveAll(t => ReferenceEquals(t, go.transform));
			}
			else if (obj is Transform) { }
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb.m_awoken)
				{
					if (mb.m_enabled && c.m_gameObject.activeInHierarchy) Send(mb, "OnDisable");
					Send(mb, "OnDestroy");
				}
				c.m_destroyed = true;
				c.m_gameObject.m_components.RemoveAll(x => ReferenceEquals(x, c));
			}
			else obj.m_destroyed = true;
		}
		static void Gather(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform t in go.transform.m_children) Gather(t.m_gameObject, all);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is Material mat) return new Material(mat) { name = mat.name + "(Clone)" };
			GameObject src = original as GameObject ?? (original as Component)?.m_gameObject;
			if (src is null) throw new ArgumentException("Instantiate: cannot copy " + original);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			GameObject root = CopyTree(src, null, map, made);
			root.name = src.name + "(Clone)";
			root.transform.m_localPosition = src.transform.position;
			root.transform.m_localEuler = src.transform.eulerAngles;
			foreach (KeyValuePair<object, object> kv in map)
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			foreach (GameObject go in made)
				foreach (Component c in go.m_components.ToArray())
					if (!(c is Transform)) Track(c);
			return (Object)map[original];
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			var go = new GameObject(src.name) { m_active = src.m_active, layer = src.layer, tag = src.tag };
			made.Add(go);
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.m_localPosition = st.m_localPosition;
			t.m_localEuler = st.m_localEuler;
			t.m_localScale = st.m_localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = go;
				go.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.m_children)
				if (!child.m_destroyed) CopyTree(child.m_gameObject, t, map, made);
			return go;
		}
		/// <summary>Engine components copy all their state; scripts their public and [SerializeField] fields, as the engine serializes them.</summary>
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).m_enabled = b.m_enabled;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(World).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Script fields typed as plain classes other than string, List and arrays fail
					// Serializable, so they keep the values the new instance was built with,
					// whereas Unity also copies fields of [Serializable] classes.
					if (!engine && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType)))
						continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
			if (dst is Renderer r && r.m_material != null)
			{
				r.m_material = new Material(r.m_material);
				r.m_ownMaterial = true;
			}
		}
		static bool Serializable(Type t)
		{
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case Object o:
					return map.TryGetValue(o, out object copy) ? copy : o;
				case Array a when a.Rank == 1:
					var na = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object x in l) nl.Add(Remap(x, map));
					return nl;
				case IDictionary d:
					var nd = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry e in d) nd[e.Key] = Remap(e.Value, map);
					return nd;
				default:
					return v;
			}
		}
	}
}
