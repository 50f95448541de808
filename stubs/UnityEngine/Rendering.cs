// Stands in for part of the Unity engine: rendering, particles, animation and lights as plain state
// (renderers, materials, textures, camera view box, frustum test, legacy and Shuriken particles, legacy Animation, gizmos).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object { }
	public class Mesh : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		[NonSerialized] Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		Color[] Px => pixels ??= Enumerable.Repeat(Color.white, Math.Max(1, width * height)).ToArray();
		int Index(int x, int y) => Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
		public Color GetPixel(int x, int y) => Px[Index(x, y)];
		public void SetPixel(int x, int y, Color color) => Px[Index(x, y)] = color;
		/// <summary>
		/// Does nothing here; in Unity, Apply uploads the SetPixel changes to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { name = "Default-Diffuse"; }
		public Material(Material source) { name = source.name; shader = source.shader; CopyPropertiesFromMaterial(source); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Shader shader { get; set; }
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : Color.white;
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
		public void CopyPropertiesFromMaterial(Material mat)
		{
			colors = new Dictionary<string, Color>(mat.colors);
			mainTexture = mat.mainTexture;
			mainTextureOffset = mat.mainTextureOffset;
		}
		internal override Object Copy() => new Material(this);
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material shared;
		[NonSerialized] bool instanced;
		public Material sharedMaterial { get => shared; set { shared = value; instanced = false; } }
		public Material material
		{
			get
			{
				if (!instanced) { shared = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material(); instanced = true; }
				return shared;
			}
			set => sharedMaterial = value;
		}
		public Material[] materials => new[] { material };
		public Material[] sharedMaterials => new[] { shared };
		/// <summary>
		/// This is a unit cube around the transform, whatever the mesh. In Unity, the bounds
		/// enclose the renderer's actual geometry.
		/// </summary>
		public Bounds bounds => GeometryUtility.Box(transform, Vector3.zero, Vector3.one);
		public bool isVisible
		{
			get
			{
				var cam = Camera.main;
				// Only Camera.main's orthographic view box is tested here. Unity counts a renderer
				// as visible to any camera, the scene view's camera included.
				return enabled && go.running && cam != null && GeometryUtility.TestPlanesAABB(GeometryUtility.CalculateFrustumPlanes(cam), bounds);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5;
		public float startWidth { get; set; } = 1;
		public float endWidth { get; set; } = 1;
	}

	public class ParticleRenderer : Renderer
	{
		public float lengthScale { get; set; } = 2;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class TextMesh : Component
	{
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public string text { get; set; } = "";
	}

	public class GUITexture : Behaviour
	{
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public Texture texture { get; set; }
	}

	public class Light : Behaviour
	{
		public float range { get; set; } = 10;
		public float spotAngle { get; set; } = 30;
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public float aspect => Screen.width / (float)Screen.height;
		internal const float near = 0.3f, far = 1000;
		public static Camera main
		{
			get
			{
				foreach (var g in Engine.objects)
					if (g.running && g.tag == "MainCamera") { var c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		public static Camera mainCamera => main;
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			return transform.position + transform.rotation * new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / w + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}
	}

	public static class GeometryUtility
	{
		internal static Bounds Box(Transform t, Vector3 c, Vector3 s)
		{
			Vector3 min = Vector3.one * float.MaxValue, max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 w = t.TransformPoint(c + Vector3.Scale(s, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
				min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
				max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
			}
			return Bounds.FromMinMax(min, max);
		}
		// the orthographic view box: left, right, bottom, top, near, far; normals point inwards
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, r = t.rotation * Vector3.right, u = t.up, f = t.forward;
			float h = camera.orthographicSize, w = h * camera.aspect;
			return new[] { new Plane(r, p - r * w), new Plane(-r, p + r * w), new Plane(u, p - u * h), new Plane(-u, p + u * h),
				new Plane(f, p + f * Camera.near), new Plane(-f, p + f * Camera.far) };
		}
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (var pl in planes)
			{
				Vector3 n = pl.normal, e = bounds.extents;
				Vector3 v = bounds.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
				if (Vector3.Dot(n, v) + pl.distance < 0) return false;
			}
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Color32 color { get; set; }
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float randomValue { get; set; }
		}
		public float duration { get; set; } = 5;
		public bool enableEmission { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float startLifetime { get; set; } = 5;
		public float startRotation { get; set; }
		public float startSize { get; set; } = 1;
		[NonSerialized] bool playing;
		[NonSerialized] float played;
		[NonSerialized] Particle[] parts = new Particle[0];
		public bool isPlaying => playing;
		/// <summary>
		/// Play only sets the flag. Nothing emits or simulates particles here, and Tick stops the
		/// system after duration even where a Unity system set to loop would keep playing.
		/// </summary>
		public void Play() { if (!playing) played = 0; playing = true; }
		public void Stop() => playing = false;
		// the frame loop's tick: a system that has played for its duration stops by itself
		internal void Tick(float dt) { if (playing && (played += dt) >= duration) playing = false; }
		public void Clear() => parts = new Particle[0];
		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, parts.Length);
			Array.Copy(parts, particles, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size) => parts = particles.Take(size).ToArray();
	}

	public struct Particle
	{
		public Vector3 position { get; set; }
		public float startEnergy { get; set; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public Vector3 localVelocity { get; set; }
		public float minEnergy { get; set; } = 3;
		public float maxEnergy { get; set; } = 3;
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		[NonSerialized] Particle[] parts = new Particle[0];
		public int particleCount => parts.Length;
		/// <summary>
		/// Nothing here ever adds particles, so the array stays empty. Unity's legacy emitter
		/// spawns particles while emit is set.
		/// </summary>
		public Particle[] particles => (Particle[])parts.Clone();
		public void ClearParticles() => parts = new Particle[0];
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct { get; set; }
		public float sizeGrow { get; set; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name { get; internal set; }
		public bool enabled { get; set; }
		public float length { get; internal set; } = 1;
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public float normalizedTime { get => time / length; set => time = value * length; }
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>
		/// Any name gets a state of length 1, created on first use. In Unity, the indexer gives
		/// null for a clip the Animation does not hold, and Play returns false for it.
		/// </summary>
		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { name = name };
		public bool isPlaying => states.Values.Any(s => s.enabled);
		public bool Play(string animation)
		{
			foreach (var s in states.Values) if (s.name != animation) s.enabled = false;
			var st = this[animation];
			if (!st.enabled) { st.enabled = true; st.time = 0; }
			return true;
		}
		/// <summary>
		/// Switches at once, without Unity's fade over time.
		/// </summary>
		public void CrossFade(string animation) => Play(animation);
		public void Blend(string animation)
		{
			var st = this[animation];
			if (!st.enabled) { st.enabled = true; st.time = 0; }
		}
		public void Stop(string name) { var s = this[name]; s.enabled = false; s.time = 0; }
		internal void Tick(float dt)
		{
			if (!enabled) return;
			foreach (var s in states.Values.Where(s => s.enabled))
			{
				s.time += dt * s.speed;
				if (s.time >= s.length && (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default)) { s.enabled = false; s.time = 0; }
			}
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		/// <summary>
		/// These draw nothing here; Unity draws them in the scene view.
		/// </summary>
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
