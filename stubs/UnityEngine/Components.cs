// Stand-in for the Unity engine: the components that src/ uses, and simple physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor(string property, Color color) => values[property] = color;
		public void SetTextureOffset(string property, Vector2 offset) => values[property] = offset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Copy()
		{
			var copy = (Renderer)base.Copy();
			copy.material = new Material { values = new Dictionary<string, object>(material.values) };
			return copy;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		// A clear or disabled image is not drawn and takes no mouse.
		internal bool Shown => enabled && color.a > 0;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		int playedIn = -1;
		public void Play() => playedIn = Engine.frame;
		// Clips here are blank: a sound ends by the next frame.
		public bool isPlaying => playedIn == Engine.frame;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public int emitted;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Emit(int count) => emitted += count;
	}

	public class Camera : Behaviour
	{
		// A plain top-down view from the camera's position, 20 pixels a unit.
		const float Scale = 20;
		/// <summary>
		/// Takes the first enabled camera of any tag; Unity's Camera.main also requires the
		/// MainCamera tag.
		/// </summary>
		public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled);
		public Ray ScreenPointToRay(Vector3 point) => new Ray(transform.position + new Vector3(point.x - Screen.width / 2, 0, point.y - Screen.height / 2) / Scale, new Vector3(0, -1, 0));

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			var d = point - transform.position;
			return new Vector3(d.x * Scale + Screen.width / 2, d.z * Scale + Screen.height / 2, -d.y);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	// A box of the given size around its object.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other)
		{
			for (int i = 0; i < 3; i++)
				if (Math.Abs(transform.position[i] - other.transform.position[i]) >= (size[i] + other.size[i]) / 2)
					return false;
			return true;
		}

		// How far along the ray the box starts, or -1 if the ray misses it.
		internal float Hit(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], low = transform.position[i] - size[i] / 2, high = low + size[i];
				if (d == 0)
				{
					if (o < low || o > high)
						return -1;
					continue;
				}
				float a = (low - o) / d, b = (high - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (var c in Engine.Live<Collider>())
			{
				float d = c.Hit(ray);
				if (d >= 0 && d <= distance)
				{
					distance = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		// Rigidbodies fall; colliders that start to overlap each get OnTriggerEnter once.
		internal static void Step()
		{
			foreach (var body in Engine.Live<Rigidbody>())
			{
				body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				// Bodies fall through every collider here, while in Unity a non-trigger collider
				// stops them.
				body.transform.position += body.velocity * Time.deltaTime;
			}
			var all = Engine.Live<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].Overlaps(all[j]))
						now.Add((all[i], all[j]));
			// Any two overlapping boxes get OnTriggerEnter here, while Unity requires one of them
			// to be a trigger and one to have a Rigidbody.
			var entered = now.Where(pair => !touching.Contains(pair)).ToList();
			touching = now;
			foreach (var (a, b) in entered)
			{
				a.gameObject.Send("OnTriggerEnter", b);
				b.gameObject.Send("OnTriggerEnter", a);
			}
		}
	}
}
