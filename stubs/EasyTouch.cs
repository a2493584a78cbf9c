// Stand-in for Easy Touch Controls: on-screen buttons polled by name, and taps on the screen.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button on screen; its sprites and colours show through the Image on the same object.
/// </summary>
public class ETCButton : MonoBehaviour
{
	public Sprite normalSprite, pressedSprite;
	public Color normalColor = Color.white, pressedColor = Color.white;

	public void UpdateButtonSprites()
	{
		Image image = GetComponent<Image>();
		image.sprite = normalSprite;
		image.color = normalColor;
	}

	internal override string Describe() => " button " + GetComponent<Image>().color;
}

/// <summary>
/// Answers for the buttons that the host presses or holds. A button reaches the game only while
/// an active ETCButton of that name is on screen.
/// </summary>
public static class ETCInput
{
	static readonly Dictionary<string, (int first, int last)> holds = new Dictionary<string, (int, int)>();

	/// <summary>
	/// The host holds the button down for the next frames: down on the first, held on each.
	/// </summary>
	public static void Hold(string name, int frames) => holds[name] = (Time.frameCount + 1, Time.frameCount + frames);

	public static bool OnScreen(string name) => Object.FindObjectsOfType(typeof(ETCButton)).Any(b => ((ETCButton)b).gameObject.name == name && ((ETCButton)b).enabled);

	static bool Held(string name, bool firstFrame) => holds.TryGetValue(name, out var hold) && Time.frameCount >= hold.first && Time.frameCount <= (firstFrame ? hold.first : hold.last) && OnScreen(name);

	public static bool GetButtonDown(string name) => Held(name, true);

	public static bool GetButton(string name) => Held(name, false);

	public static float GetButtonValue(string name) => Held(name, false) ? 1 : 0;

	internal static void Clear()
	{
		holds.Clear();
	}
}

public class Gesture { }

public static class EasyTouch
{
	public delegate void TouchDownHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);

	public static event TouchDownHandler On_TouchDown;
	public static event TouchUpHandler On_TouchUp;

	/// <summary>
	/// The host: a finger touches the screen.
	/// </summary>
	public static void TouchDown() => Host.Guard(() => On_TouchDown?.Invoke(new Gesture()));

	/// <summary>
	/// The host: the finger leaves the screen.
	/// </summary>
	public static void TouchUp() => Host.Guard(() => On_TouchUp?.Invoke(new Gesture()));

	internal static void Clear()
	{
		On_TouchDown = null;
		On_TouchUp = null;
	}
}
