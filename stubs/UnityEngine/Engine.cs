// Stand-in for the Unity engine: input, time, the screen, preferences, levels, and the host's side
// that builds the scenes, runs the frames and prints the screen as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { A, E, F, Q, R, Space, Escape }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		internal static bool click;
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetMouseButtonDown(int button) => button == 0 && click;
	}

	public static class Time
	{
		// A fixed 60 frames a second.
		public const float deltaTime = 1 / 60f;
	}

	public static class Screen
	{
		public const int width = 1024, height = 768;
	}

	public static class Random
	{
		static System.Random source = new System.Random(1);
		public static int seed { set => source = new System.Random(value); }
		public static int Range(int min, int max) => source.Next(min, max);
	}

	// Kept in a plain file, a "key=value" line each, so that a later run remembers them.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// Loads after this frame; a scene that the host has no builder for is reported once.
		public static void LoadLevel(int index)
		{
			if (Engine.scenes.ContainsKey(index))
				Engine.next = index;
			else if (Engine.missing.Add(index))
				MonoBehaviour.print("scene " + index + " is not in this build");
		}

		public static void Quit() => Engine.quit = true;
	}

	// The host's side: scene builders, the frame loop, the player's keys and mouse, the screen as text.
	public static class Engine
	{
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static bool quit;
		internal static int frame;
		internal static int? next;
		internal static List<GameObject> objects = new List<GameObject>(), doomed = new List<GameObject>();
		internal static List<string> log = new List<string>();
		internal static HashSet<int> missing = new HashSet<int>();
		static GameObject hovered;

		internal static List<T> Live<T>() where T : Component => objects.Where(o => o.Live).SelectMany(o => o.components.OfType<T>()).ToList();

		// Clears the scene and runs its builder.
		public static void Load(int scene)
		{
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear();
			hovered = null;
			next = null;
			Application.loadedLevel = scene;
			scenes[scene]();
		}

		// Keeps an object out of the scene, to be instantiated.
		public static GameObject Prefab(GameObject original)
		{
			original.prefab = true;
			return original;
		}

		// A level asked for loads after the frame that asked, before the next one.
		public static bool loading => next != null;

		public static void Frame()
		{
			if (next is int scene)
				Load(scene);
			frame++;
			var scripts = Live<MonoBehaviour>().Where(s => s.enabled).ToList();
			foreach (var s in scripts.Where(s => !s.started))
			{
				s.started = true;
				s.Send("Start");
			}
			Physics.Step();
			Mouse();
			foreach (var s in scripts)
				if (s.enabled && s.gameObject.Live)
					s.Send("Update");
			foreach (var o in doomed)
			{
				o.transform.parent = null;
				Kill(o);
			}
			doomed.Clear();
			Input.down.Clear();
			Input.click = false;
		}

		static void Kill(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			foreach (var child in o.transform.children)
				Kill(child.gameObject);
		}

		// Under the mouse: the topmost drawn GUI image, else the nearest collider that the camera sees there.
		static void Mouse()
		{
			var point = Input.mousePosition;
			var under = Live<GUITexture>().Where(t => t.Shown && t.pixelInset.Contains(point)).OrderByDescending(t => t.transform.position.z).FirstOrDefault()?.gameObject;
			if (under is null && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(point), out RaycastHit hit, float.MaxValue))
				under = hit.collider.gameObject;
			if (under != hovered)
			{
				if (hovered != null)
					hovered.Send("OnMouseExit");
				hovered = under;
				under?.Send("OnMouseEnter");
			}
			if (Input.click)
				under?.Send("OnMouseDown");
		}

		public static void Wait(int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		// A key pressed for a frame, pressed and held, or let go.
		public static void Key(KeyCode key)
		{
			Hold(key);
			Input.held.Remove(key);
		}

		public static void Hold(KeyCode key)
		{
			Input.down.Add(key);
			Input.held.Add(key);
			Frame();
		}

		public static void Release(KeyCode key)
		{
			Input.held.Remove(key);
			Frame();
		}

		// Moves the mouse over the drawn GUI image or the world object of that name for a frame.
		public static bool Point(string name)
		{
			var o = objects.FirstOrDefault(g => g.name == name && g.Live && (g.guiTexture?.Shown ?? (g.renderer != null || g.GetComponent<Collider>() != null)));
			if (o is null)
				return false;
			Input.mousePosition = o.guiTexture?.pixelInset.center ?? Camera.main.WorldToScreenPoint(o.transform.position);
			Frame();
			return true;
		}

		public static bool Click(string name)
		{
			if (!Point(name))
				return false;
			Input.click = true;
			Frame();
			return true;
		}

		// The screen as text, with what the game printed since the last time.
		public static string Show()
		{
			var s = new StringBuilder($"scene {Application.loadedLevel}\n");
			foreach (var t in Live<GUITexture>().Where(t => t.Shown))
				s.Append($"image {t.name} {t.pixelInset} colour {t.color}{(t.texture != null ? " texture " + t.texture.name : "")}\n");
			foreach (var t in Live<GUIText>().Where(t => t.enabled && t.text != ""))
				s.Append($"text at {t.pixelOffset}: {t.text}\n");
			foreach (var r in Live<Renderer>().Where(r => r.enabled))
				s.Append($"object {r.name} at {r.transform.position}{string.Concat(r.material.values.Select(v => $", {v.Key} {v.Value}"))}\n");
			foreach (var p in Live<ParticleSystem>().Where(p => p.isPlaying))
				s.Append($"particles {p.name} at {p.transform.position}\n");
			foreach (var a in Live<AudioSource>().Where(a => a.isPlaying))
				s.Append($"sound {a.name}: {a.clip?.name}\n");
			foreach (var line in log)
				s.Append(line + "\n");
			log.Clear();
			return s.ToString();
		}
	}
}
