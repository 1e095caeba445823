// Stand-in for the Unity engine's player loop, time, input, screen, log, saved settings and
// attributes: only the members that the project's scripts call, and what its host drives. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The host's handle on the engine: runs frames and drops a scene's objects.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// New scripts of active objects get Awake, then Start; then every script gets Update, the
		/// physics steps and every script gets LateUpdate. Destroyed objects go at the end.
		/// </summary>
		public static void Frame()
		{
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (!behaviour.m_awoken) { behaviour.m_awoken = true; behaviour.Call("Awake"); }
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (!behaviour.m_started) { behaviour.m_started = true; behaviour.Call("Start"); }
			}
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) behaviour.Call("Update");
			Physics2D.Simulate(Time.deltaTime);
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) behaviour.Call("LateUpdate");
			Drop(g => g.m_destroyed);
		}

		/// <summary>
		/// Drops every object but those kept by DontDestroyOnLoad, as loading a new scene does.
		/// </summary>
		public static void NewScene() { Drop(g => !g.kept); }

		static void Drop(Func<GameObject, bool> match)
		{
			foreach (GameObject gameObject in GameObject.s_all.Where(match).ToList())
			{
				gameObject.m_destroyed = true;
				gameObject.transform.parent = null;
				GameObject.s_all.Remove(gameObject);
			}
		}
	}

	public static class Time
	{
		public const float deltaTime = 1f / 60f;
	}

	/// <summary>
	/// The host sets the mouse: held down or not, and where.
	/// </summary>
	public static class Input
	{
		public static bool mouseHeld;
		public static Vector3 mousePosition;

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>
	/// Keeps its values in a file in the working directory, so they last from one run to the next.
	/// </summary>
	public static class PlayerPrefs
	{
		public const string FILE = "PlayerPrefs.txt";

		static Dictionary<string, int> Load()
		{
			return File.Exists(FILE) ? File.ReadAllLines(FILE).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static bool HasKey(string key) { return Load().ContainsKey(key); }
		public static int GetInt(string key) { return Load().GetValueOrDefault(key); }

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Load();
			values[key] = value;
			File.WriteAllLines(FILE, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
}
