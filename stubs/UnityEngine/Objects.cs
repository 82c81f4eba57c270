// Stand-in for the Unity engine: objects, their components and transforms, and the scripts' base.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A copy of the object, its children and its components, in the scene as "name(Clone)".
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; Unity also instantiates from a component by
			// copying its object.
			var copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// The object and its children go at the end of the frame.
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

		// A destroyed object compares equal to null, as in Unity.
		internal virtual bool Gone => destroyed;
		public static bool operator ==(Object a, Object b) => a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool active = true;
		internal bool prefab;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// Active itself and under active parents, and in the scene, not a prefab.
		internal bool Live => active && !destroyed && !prefab && (transform.parent is null || transform.parent.gameObject.Live);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.Live);
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.Live);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.Live).ToArray();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		public Renderer renderer => GetComponent<Renderer>();
		public GUITexture guiTexture => GetComponent<GUITexture>();

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(parent is null ? name + "(Clone)" : name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			foreach (var c in components.Where(c => !(c is Transform)))
				copy.Attach(c.Copy());
			foreach (var child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		// Sends a message to each script of the object.
		internal void Send(string message, params object[] args)
		{
			foreach (var script in components.OfType<MonoBehaviour>().ToList())
				script.Send(message, args);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Gone => gameObject.destroyed;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Renderer renderer => GetComponent<Renderer>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public GUIText guiText => GetComponent<GUIText>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		/// <summary>
		/// A shallow copy: a script field that points into the original's hierarchy still points
		/// there in the clone, while Unity's Instantiate redirects such references to the copies.
		/// </summary>
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		Vector3 place;
		Quaternion turn = Quaternion.identity;
		Transform above;
		internal List<Transform> children = new List<Transform>();

		// World position; the children move with it.
		public Vector3 position
		{
			get => place;
			set
			{
				var by = value - place;
				place = value;
				foreach (var child in children)
					child.position += by;
			}
		}

		/// <summary>
		/// Turning a transform does not turn or move its children here, unlike in Unity.
		/// </summary>
		public Quaternion rotation { get => turn; set => turn = value.Normalized(); }
		public Vector3 up => turn * Vector3.up;
		public Vector3 forward => turn * Vector3.forward;

		// Setting it keeps the world position; null detaches.
		public Transform parent
		{
			get => above;
			set
			{
				above?.children.Remove(this);
				above = value;
				above?.children.Add(this);
			}
		}

		/// <summary>
		/// Matches only direct children by exact name, while Unity's Transform.Find also accepts a
		/// path such as a/b.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
		public Transform FindChild(string name) => Find(name);
		public void Rotate(float x, float y, float z) => rotation = turn * Quaternion.Euler(x, y, z);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) => Engine.log.Add(message.ToString());

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}

		// Messages are found by name, private ones too; an exception is printed and the frame goes on.
		internal void Send(string message, params object[] args)
		{
			var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				print(GetType().Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}
	}
}
