// Stand-in for Unity's engine: levels and frames, keyboard, time, log, random numbers and resources.
// Engine is the stand-in's own class, not a Unity name: the host registers levels and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

		public static void Frame()
		{
			Input.Advance();
			StartNew();
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy) Call(b, "Update");
			objects.RemoveAll(o => !o.alive);
		}

		// Awake, then Start, to active behaviours that have not had them.
		internal static void StartNew()
		{
			MonoBehaviour[] all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (b.gameObject.activeInHierarchy && awoken.Add(b)) Call(b, "Awake");
			foreach (MonoBehaviour b in all)
				if (b.gameObject.activeInHierarchy && started.Add(b)) Call(b, "Start");
		}

		static MonoBehaviour[] Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components)
					if (c is MonoBehaviour b) all.Add(b);
			return all.ToArray();
		}

		internal static void Call(Component target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; private set; }

		// Loads at once: what DontDestroyOnLoad did not keep leaves, the builder makes the new objects.
		public static void LoadLevel(string name)
		{
			Console.WriteLine("level: " + name);
			foreach (GameObject o in Engine.objects)
				if (!o.kept) o.destroyed = true;
			Engine.objects.RemoveAll(o => !o.alive);
			Engine.Levels[name]();
			loadedLevelName = name;
			Engine.StartNew();
		}
	}

	public enum KeyCode
	{
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Space, Tab, Return, Escape, LeftArrow, RightArrow,
		Slash, LeftBracket, RightBracket, BackQuote, LeftShift, Pause, F1, F2, Mouse0, Mouse1
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(),
			up = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

		// For the host: the key goes down in the next frame and up in the one after.
		public static void Press(string name) { pressed.Add(Code(name)); }

		internal static void Advance()
		{
			up.Clear();
			foreach (KeyCode k in down) { held.Remove(k); up.Add(k); }
			down.Clear();
			foreach (KeyCode k in pressed) { held.Add(k); down.Add(k); }
			pressed.Clear();
		}

		public static bool anyKey => held.Count > 0;
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKeyDown(string name) { return down.Contains(Code(name)); }
		public static bool GetKeyUp(string name) { return up.Contains(Code(name)); }

		// Horizontal: -1 while the left arrow is held, 1 for the right one.
		public static float GetAxis(string axisName)
		{
			return (held.Contains(KeyCode.RightArrow) ? 1f : 0f) - (held.Contains(KeyCode.LeftArrow) ? 1f : 0f);
		}

		static KeyCode Code(string name)
		{
			char c = name.Length == 1 ? name[0] : ' ';
			if (c >= 'a' && c <= 'z') return KeyCode.A + (c - 'a');
			if (c >= '0' && c <= '9') return KeyCode.Alpha0 + (c - '0');
			switch (name)
			{
			case "space": return KeyCode.Space;
			case "tab": return KeyCode.Tab;
			case "return": return KeyCode.Return;
			case "escape": return KeyCode.Escape;
			case "left": return KeyCode.LeftArrow;
			case "right": return KeyCode.RightArrow;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}

	public static class Time
	{
		// Every frame is 1/60 s.
		public static float deltaTime = 1f / 60f;
	}

	public static class Debug
	{
		// The player log.
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The upper bound is left out.
		public static int Range(int min, int max) { return random.Next(min, max); }

		// Both bounds can come out.
		public static float Range(float min, float max) { return min + (max - min) * (random.Next(16777217) / 16777216f); }
	}

	public static class Resources
	{
		// The file under Resources/ beside the assemblies: .wav gives an AudioClip, .png a Texture.
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".wav")) return new AudioClip { name = Path.GetFileName(path) };
			if (File.Exists(file + ".png")) return new Texture { name = Path.GetFileName(path) };
			return null;
		}
	}
}
