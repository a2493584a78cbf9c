/*
 * Pulses a UI text's transparency. Alpha drops by fadeSpeed each frame until it reaches zero, then
 * rises until it reaches one, and the cycle repeats.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeScript : MonoBehaviour {
    public Text text;
    [Range (0.0f, 0.5f)]
    public float fadeSpeed = 0.1f;
    Color color;
    bool fadingOut;

	void Start () {
        color = text.color;
        fadingOut = true;
	}
	
	/// <summary>
	/// Each step is applied per frame rather than per second, so the frame rate sets the pulse
	/// speed.
	/// </summary>
	void Update () {
        if (fadingOut == true)
        {
            FadeOut();
            if (color.a <= 0)
                fadingOut = false;
        }
        else
        {
            FadeIn();
            if (color.a >= 1)
                fadingOut = true;
        }
    }
    void FadeOut()
    {
        color.a -= fadeSpeed;
        text.color = color;
    }
    void FadeIn()
    {
        color.a += fadeSpeed;
        text.color = color;
    }
}
