// Stand-in for the game engine's runtime services (Time, Input, Application, Debug, PlayerPrefs,
// Random, Screen, GUI, Graphics, Event) and its plain components (Camera, AudioSource, Animation,
// Renderer, GUIText, textures): they keep their state so the start can show it; nothing is drawn
// or heard. Input and Application.platform are set by the start.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		/// <summary>
		/// Always 1 and not settable in this stub, unlike Unity's timeScale.
		/// </summary>
		public static float timeScale { get { return 1; } }
	}

	public enum KeyCode { Escape, UpArrow, R }

	public enum RuntimePlatform { WindowsPlayer, Android }

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), pressed = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 acceleration { get; set; }
		public static int touchCount { get; set; }

		/// <summary>Holds or releases a key (a KeyCode name) or a button (such as "Jump").</summary>
		public static void SetKey(string name, bool down)
		{
			if (down && held.Add(name)) pressed.Add(name);
			if (!down) held.Remove(name);
		}

		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key.ToString()); }
		public static bool GetButton(string name) { return held.Contains(name); }

		internal static void EndFrame() { pressed.Clear(); }

		internal static void Clear()
		{
			held.Clear();
			pressed.Clear();
			axes.Clear();
			acceleration = Vector3.zero;
			touchCount = 0;
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static int targetFrameRate;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			LoadLevel(name);
			return new AsyncOperation();
		}

		public static void Quit() { Engine.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
		/// <summary>
		/// Does nothing in this stub; Unity's draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	/// <summary>Keys kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Unity stores PlayerPrefs on disk so they outlast the process; this dictionary does not.
		/// </summary>
		static readonly Dictionary<string, object> keys = new Dictionary<string, object>();

		public static bool HasKey(string key) { return keys.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return keys.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { keys[key] = value; }
		public static float GetFloat(string key) { object v; return keys.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static void SetFloat(string key, float value) { keys[key] = value; }
		public static void DeleteAll() { keys.Clear(); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static int seed { set { rng = new System.Random(value); } }

		/// <summary>
		/// This stub never returns max, as NextDouble stays below 1, while Unity's float Range
		/// includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		/// <summary>The upper bound is left out.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 here, while Unity reports the actual screen or window size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class GUI
	{
		public static Color color;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image) { Engine.draws.Add(image + " at " + position + " alpha " + color.a.ToString("F2", CultureInfo.InvariantCulture)); }
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
		{
			Engine.draws.Add(texture + " at " + screenRect);
		}
	}

	public enum EventType { Repaint }

	/// <summary>OnGUI runs once a frame, for Repaint.</summary>
	public class Event
	{
		public EventType type;
		public static Event current { get { return new Event { type = EventType.Repaint }; } }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Done at once here, while Unity's reports false and a growing progress until the load
		/// ends.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	/// <summary>Keeps its clips by name and which one is playing; Play() plays the first clip.</summary>
	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly List<string> clips = new List<string>();
		public string playing { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
				{
					states[name] = new AnimationState();
					clips.Add(name);
				}
				return states[name];
			}
		}

		public void Play() { playing = clips.Count > 0 ? clips[0] : "default"; }
		public void Play(string name) { playing = name; }
		public void Stop() { playing = null; }
	}

	public class Texture : Object { }

	/// <summary>A blank placeholder for art.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class GUIText : Component
	{
		public string text;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public readonly Type[] types;

		public RequireComponent(Type requiredComponent, Type requiredComponent2) { types = new[] { requiredComponent, requiredComponent2 }; }
	}
}
