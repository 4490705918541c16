// A plain stand-in for the Unity engine: input, time, stored settings, the log, levels and the
// device, set and read by the host where Unity would take them from the player and the device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static bool mouseButtonHeld;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> keys = new HashSet<string>();
		static bool wasHeld, released;

		public static bool GetMouseButton(int button) => mouseButtonHeld;
		public static bool GetMouseButtonUp(int button) => released;
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKey(string name) => keys.Contains(name);

		internal static void NextFrame()
		{
			released = wasHeld && !mouseButtonHeld;
			wasHeld = mouseButtonHeld;
		}

		internal static void Clear()
		{
			mousePosition = acceleration = new Vector3();
			mouseButtonHeld = wasHeld = released = false;
			axes.Clear();
			keys.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	// Kept in memory by key.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";
		public static void SetString(string key, string value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static string loadedLevelName = "";

		// No scene files exist: the scene empties at the end of the frame and the name is kept.
		public static void LoadLevel(string name)
		{
			Engine.objects.ForEach(Object.Destroy);
			loadedLevelName = name;
		}
	}

	// Stands in for the device's motor: counts the calls.
	public static class Handheld
	{
		public static int vibrations;
		public static void Vibrate() => vibrations++;
	}

	public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour { }
}
