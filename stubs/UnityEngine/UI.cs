// Stand-in for the Unity engine's UI, audio mixer, scene management and event system namespaces.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;

		internal override string Describe() => $" \"{text}\"{(color.a < 1 ? $" alpha {color.a:0.00}" : "")}";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;

		internal override string Describe() => $" [{sprite}]";
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// The scripts name this namespace but call nothing in it; levels load through Application.
	/// </summary>
	public static class SceneManager { }
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The scripts name this namespace but call nothing in it; input comes through Easy Touch.
	/// </summary>
	public class EventSystem { }
}
