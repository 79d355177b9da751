// Stand-in for the Unity engine: renderers, materials, cameras, colliders, audio and particles.
// They keep their values and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture() { Engine.s_Assets.Add(this); }
	}
	public class Texture2D : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { Engine.s_Assets.Add(this); }
		public Material(Material source) : this()
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			foreach (var kv in source.m_Vectors) m_Vectors[kv.Key] = kv.Value;
		}
		public void SetVector(string property, Vector4 value) { m_Vectors[property] = value; }
		public Vector4 GetVector(string property) { Vector4 v; m_Vectors.TryGetValue(property, out v); return v; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_Shared, m_Instance;
		public Material sharedMaterial { get { return m_Shared; } set { m_Shared = value; m_Instance = null; } }
		/// <summary>The renderer's own copy of its shared material, made at the first read, as in the engine.</summary>
		public Material material
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = m_Shared != null ? new Material(m_Shared) : new Material();
					m_Instance.name = (m_Shared != null ? m_Shared.name : "Default-Diffuse") + " (Instance)";
				}
				return m_Instance;
			}
			set { m_Shared = value; m_Instance = value; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		/// <summary>The engine fits a new box to the mesh; blank art has none, so it starts empty.</summary>
		public Vector3 size;

		/// <summary>The world box around the collider's eight transformed corners.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = center + new Vector3(((i & 1) == 0 ? -0.5f : 0.5f) * size.x, ((i & 2) == 0 ? -0.5f : 0.5f) * size.y, ((i & 4) == 0 ? -0.5f : 0.5f) * size.z);
					Vector3 w = transform.TransformPoint(corner);
					lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y), Math.Min(lo.z, w.z));
					hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y), Math.Max(hi.z, w.z));
				}
				Bounds b = new Bounds();
				b.center = (lo + hi) * 0.5f;
				b.size = hi - lo;
				return b;
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		float m_Aspect = -1;
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : (float)Screen.width / Screen.height; } set { m_Aspect = value; } }
		public void ResetAspect() { m_Aspect = -1; }

		/// <summary>The camera tagged MainCamera, enabled, on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.AllObjects())
				{
					if (g.tag != "MainCamera" || !g.activeInHierarchy) continue;
					Camera c = g.GetComponentNoPlaceholder(typeof(Camera)) as Camera;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		/// <summary>Screen pixels and a distance z in front of the camera, to the world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			float halfH = orthographic ? orthographicSize : p.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return transform.TransformPoint(new Vector3(nx * halfH * aspect, ny * halfH, p.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = transform.InverseTransformPoint(w);
			float halfH = orthographic ? orthographicSize : l.z * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return new Vector3((l.x / (halfH * aspect) + 1) / 2 * Screen.width, (l.y / halfH + 1) / 2 * Screen.height, l.z);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
		public AudioClip() { Engine.s_Assets.Add(this); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool mute, loop, playOnAwake;
		bool m_Playing;
		double m_Started;
		/// <summary>A clip plays for its length, or for ever when it loops.</summary>
		public bool isPlaying { get { return m_Playing && clip != null && (loop || Engine.s_RealTime - m_Started < clip.length); } }
		public void Play() { m_Playing = true; m_Started = Engine.s_RealTime; }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	/// <summary>Legacy particles: counts what it was asked to emit.</summary>
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit;
		public bool rndRotation;
		public int emitted { get; private set; }
		public void Emit() { emitted++; }
		public void Emit(int count) { emitted += count; }
		public void ClearParticles() { }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; Engine.s_Assets.Add(this); }
	}
}
