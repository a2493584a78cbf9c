/*
 * Runs the pause screen on its own. Pausing hides gameUI, shows pauseUI and sets Time.timeScale to
 * 0; Resume reverses all three. The restart and menu buttons save the Play preference as 1 or 0,
 * reset timeScale and reload scene 0.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour 
{
	public GameObject gameUI;
	public Transform settingsUI;
	public GameObject pauseUI;

	bool paused, inSettings;

	// Use this for initialization
	void Start ()
	{
		paused = false;
		inSettings = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ETCInput.GetButtonDown ("Pause Button")) {
			paused = true;

			gameUI.SetActive(false);
			pauseUI.SetActive(true);

			Time.timeScale = 0;
		}

		if (ETCInput.GetButtonDown ("Resume Button")) {
			paused = false;

			gameUI.SetActive(true);
			pauseUI.SetActive(false);
			
			Time.timeScale = 1;
		}

		if (ETCInput.GetButtonDown ("Restart Pause Button")) {
			PlayerPrefs.SetInt("Play", 1);

			Time.timeScale = 1;
			Application.LoadLevel (0);
		}

		if (ETCInput.GetButtonDown ("Menu Pause Button")) {
			PlayerPrefs.SetInt("Play", 0);

			Time.timeScale = 1;
			Application.LoadLevel (0);
		}

		// Hides or shows all pause children, keeps the settings button visible, and flips
		// settingsUI children from index 1.
		if (ETCInput.GetButtonDown ("Settings Pause Button")) {
			for(int i = 0; i < pauseUI.transform.childCount; i++)
				pauseUI.transform.GetChild(i).gameObject.SetActive(inSettings);

			pauseUI.transform.FindChild("Settings Pause Button").gameObject.SetActive(true);

			for(int i = 1; i < settingsUI.childCount; i++)
				settingsUI.GetChild(i).gameObject.SetActive(!inSettings);
			
			inSettings = !inSettings;
		}
	}
}
