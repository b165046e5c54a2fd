// Stand-in for the Unity engine's built-in components and assets: renderers, text, materials, audio, particles, animator, camera, colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	/// <summary>Holds its colour (the "_Color" property), shader, texture and named properties.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object> { ["_Color"] = Color.white };
		public Shader shader;
		public Texture mainTexture = new Texture();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			m_props = new Dictionary<string, object>(source.m_props);
		}
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public bool HasProperty(string name) => m_props.ContainsKey(name);
		public void SetColor(string name, Color value) => m_props[name] = value;
		public Color GetColor(string name) => m_props.TryGetValue(name, out object v) && v is Color c ? c : default;
		public void SetFloat(string name, float value) => m_props[name] = value;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get => size * 0.5f; set => size = value * 2f; }
	}

	/// <summary>A blank renderer: a unit quad under the object's scale; it has its own material until a shared one is set.</summary>
	public class Renderer : Component
	{
		internal Material m_material = new Material();
		internal bool m_ownMaterial = true;
		public bool enabled = true;
		public int sortingLayerID, sortingOrder;
		/// <summary>Reading it gives this renderer its own copy of a shared material first.</summary>
		public Material material
		{
			get
			{
				if (!m_ownMaterial && m_material != null) { m_material = new Material(m_material); m_ownMaterial = true; }
				return m_material;
			}
			set { m_material = value; m_ownMaterial = true; }
		}
		public Material sharedMaterial { get => m_material; set { m_material = value; m_ownMaterial = false; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0f));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>A blank clip: no length.</summary>
	public class AudioClip : Object
	{
		public float length => 0f;
	}

	/// <summary>Nothing is heard: a source that plays stays playing (looping or not) until Stop, since blank clips have no length.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		internal bool m_playing;
		public bool isPlaying => m_playing;
		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	/// <summary>Nothing is drawn: it holds its settings and plays from Play to Stop.</summary>
	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float emissionRate = 10f;
		public int maxParticles = 1000;
		internal bool m_playing;
		public bool isPlaying => m_playing;
		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	/// <summary>
	/// Holds its parameters; a trigger plays the clip registered for it (EngineHost.SetClip): events sent by
	/// name to the object's scripts at their times, time running at speed in scaled time while the object is active.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		internal Dictionary<string, (float time, string method)[]> m_clips = new Dictionary<string, (float time, string method)[]>();
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		internal (float time, string method)[] m_playing;
		internal float m_clipTime;
		internal int m_next;

		public void SetTrigger(string name)
		{
			if (!m_clips.TryGetValue(name, out var clip)) return;
			m_playing = clip;
			m_clipTime = 0f;
			m_next = 0;
		}
		public void SetBool(string name, bool value) => m_bools[name] = value;
		public bool GetBool(string name) => m_bools.TryGetValue(name, out bool b) && b;

		internal void Advance(float deltaTime)
		{
			var clip = m_playing;
			if (clip == null) return;
			m_clipTime += deltaTime * speed;
			while (m_next < clip.Length && clip[m_next].time <= m_clipTime)
			{
				string method = clip[m_next++].method;
				foreach (Component c in gameObject.m_components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_destroyed) World.Send(mb, method);
				if (!ReferenceEquals(clip, m_playing) || m_destroyed) return;
			}
			if (m_next >= clip.Length) m_playing = null;
		}
	}

	/// <summary>Looks along +z; its z roll turns the view. Nothing is drawn.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, depth;
		public bool isOrthoGraphic { get => orthographic; set => orthographic = value; }
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The enabled cameras on active live objects, in creation order.</summary>
		public static Camera[] allCameras
		{
			get
			{
				var list = new List<Camera>();
				foreach (GameObject go in World.LiveObjects())
					if (go.activeInHierarchy)
						foreach (Component c in go.m_components)
							if (c is Camera cam && !cam.m_destroyed && cam.m_enabled) list.Add(cam);
				return list.ToArray();
			}
		}
		/// <summary>The first camera tagged MainCamera, else the first camera.</summary>
		public static Camera main
		{
			get
			{
				Camera[] all = allCameras;
				foreach (Camera c in all) if (c.gameObject.tag == "MainCamera") return c;
				return all.Length > 0 ? all[0] : null;
			}
		}

		float HalfHeight(float distance) => orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		float Roll => transform.eulerAngles.z * Mathf.Deg2Rad;
		/// <summary>A screen point (pixels, z = distance in front of the camera) to the world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeight(p.z), w = h * aspect;
			float ox = (p.x / Screen.width * 2f - 1f) * w, oy = (p.y / Screen.height * 2f - 1f) * h;
			float cos = Mathf.Cos(Roll), sin = Mathf.Sin(Roll);
			return transform.position + new Vector3(cos * ox - sin * oy, sin * ox + cos * oy, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			float cos = Mathf.Cos(-Roll), sin = Mathf.Sin(-Roll);
			float ox = cos * d.x - sin * d.y, oy = sin * d.x + cos * d.y;
			float h = HalfHeight(d.z), w = h * aspect;
			return new Vector3((ox / w + 1f) * 0.5f * Screen.width, (oy / h + 1f) * 0.5f * Screen.height, d.z);
		}
		/// <summary>Orthographic: from the screen point on the camera's plane straight along +z; perspective: from the camera through the point.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - transform.position);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
	}
}
