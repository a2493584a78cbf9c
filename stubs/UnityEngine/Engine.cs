// Stand-in for the Unity engine (UnityEngine): time, log, saved preferences, resources, screen,
// camera, sprites, sound and animation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		internal static double now;

		public static float deltaTime { get; private set; }
		public static float time => (float)now;
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			deltaTime = Host.FrameTime * timeScale;
			now += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1;
			now = 0;
			deltaTime = 0;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Write(message?.ToString());
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Kept in a file of tab-separated keys and values, written at each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (File.Exists(path))
				foreach (string[] pair in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2))
					values[pair[0]] = pair[1];
		}

		public static bool HasKey(string key) => values.ContainsKey(key);

		public static int GetInt(string key) => values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;

		public static float GetFloat(string key) => values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;

		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		static void Set(string key, string value)
		{
			values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application
	{
		public static string streamingAssetsPath { get; internal set; }

		/// <summary>
		/// At the end of the frame every object not kept by DontDestroyOnLoad is destroyed and the
		/// scene is built again.
		/// </summary>
		public static void LoadLevel(int index) => Host.LoadLevel(index);
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// A text shipped in the Resources folder beside the program.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Screen
	{
		public static int width => 1920;
		public static int height => 1080;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => Host.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c is not null);

		internal float PixelsPerUnit => Screen.height / (2 * orthographicSize);

		/// <summary>
		/// Orthographic: screen pixels from the lower left to world units around the camera; z is
		/// the distance in front of it.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (point.x - Screen.width / 2f) / PixelsPerUnit, c.y + (point.y - Screen.height / 2f) / PixelsPerUnit, c.z + point.z);
		}
	}

	/// <summary>
	/// Art is a blank placeholder: a name and a size in world units.
	/// </summary>
	public class Sprite : Object
	{
		public Vector2 size;

		public Sprite(string name, float width, float height)
		{
			this.name = name;
			size = new Vector2(width, height);
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override string Describe() => $" [{sprite}]{(color.a < 1 ? $" alpha {color.a:0.00}" : "")} at {(Vector2)transform.position}";
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>
	/// Each sound played is written to the log.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() => PlayOneShot(clip);

		public void PlayOneShot(AudioClip sound) => Host.Write("sound: " + sound);
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>
	/// The clips are data, one for each value of the integer parameter: events at a time that
	/// call a method by name on the object's scripts. Setting the value it has does not restart
	/// the clip.
	/// </summary>
	public class Animator : Behaviour
	{
		public Dictionary<int, AnimationEvent[]> clips = new Dictionary<int, AnimationEvent[]>();
		int state, next;
		float time;

		public void SetInteger(string name, int value)
		{
			if (value == state)
				return;
			state = value;
			time = 0;
			next = 0;
		}

		internal void Advance(float deltaTime)
		{
			time += deltaTime;
			int playing = state;
			if (!clips.TryGetValue(playing, out AnimationEvent[] events))
				return;
			while (state == playing && next < events.Length && events[next].time <= time + 1e-5f)
				Host.Send(gameObject, events[next++].functionName);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute { }
}
