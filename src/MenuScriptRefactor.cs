/*
 * Runs the main menu, tutorial, in-game pause, end screen, store and volume settings from one
 * component. Start loads saved volume and tutorial state from PlayerPrefs and gets the player
 * components. If RestartVariables.playOnLoad is set, it starts play or the tutorial at once;
 * otherwise it waits for a touch. Update polls named ETCInput buttons every frame to toggle
 * panels, make purchases and change volume. Buttons that restart play set playOnLoad and reload
 * scene 0, so the next Start skips the menu. Coroutines supply the timed parts: tutorial tap
 * delays, hiding messages and the end-screen switch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Audio;

public class MenuScriptRefactor : MonoBehaviour
{
	[Space]
	public GameObject gameUI;
	public GameObject pauseUI;

	[Space]
	public GameObject tutorialUI;
	public GameObject continueText;
	public Transform gameElements;
	/// <summary>
	/// tutorialUI children 1 through 7 are the step panels, so the tutorial ends when tutorialState
	/// passes this value and reaches 8.
	/// </summary>
	const int tutorialSteps = 7;

	[Space]
	public GameObject menuLogo;
	public GameObject menuUI;

	[Space]
	public GameObject settingsUI;

	[Space]
	public GameObject storeUI;
	public ETCButton piercingRoundsButton, explodingRoundsButton, grenadeButton;
	public GameObject ownToMuch, notEnoughGold;
	public Text menuGoldText, grenadeText;

	[Space]
	public GameObject leaderboardUI;

	[Space]
	public AudioMixer masterMixer;
	public Text sfxText, musText;
	public AudioClip menuBeep, storeSound;

	[Space]
	public GameObject player, enemyManager;

	RestartVariables variables;
	MenuMovement menuMovement;
	PlayerMovement movement;
	PlayerController controller;
	FadeScript fade;
	AudioSource source;
	GameObject piercingBought, explosiveBought, grenadeBought;

	/// <summary>
	/// Start makes ownedColor half-transparent green and disabledColor half-transparent white;
	/// enabledColor is opaque white. Update compares button colors against these to decide whether
	/// to repaint.
	/// </summary>
	Color disabledColor, ownedColor, enabledColor = Color.white;

	/// <summary>
	/// Gold prices for piercing rounds, explosive rounds and one grenade, in that order.
	/// shownGrenades caches the last shown grenade count so the label is only rewritten on change.
	/// </summary>
	int piercingRoundsCost = 15, explosiveRoundsCost = 15, grenadeCost = 10, shownGrenades;

	/// <summary>
	/// WaitForTap sets this two seconds after a step appears, and NextTutorial clears it, so taps
	/// during those two seconds are ignored.
	/// </summary>
	bool tapable;
	int tutorialState;

	bool inStore, inLeaderboard, inSettings, tutorial;

	/// <summary>
	/// The value sent to the mixer's SoundEffectsVol parameter; sfxLvlSimple is the 0 to 10 step
	/// shown in sfxText. Both are saved to PlayerPrefs on every change, and the music pair below
	/// works the same way.
	/// </summary>
	float sfxLvl;
	int sfxLvlSimple;

	float musLvl;
	int musLvlSimple;

	AchievementManager ach;

	/// <summary>
	/// Shows the end screen in two stages: first only child 1 of leaderboardUI, with children 2 and
	/// up hidden, and two seconds later DeathScreen swaps them. Child 0 is left as it is. Setting
	/// inLeaderboard lets the Store Button flip from here into the store.
	/// </summary>
	public void EndScreen()
	{
		gameUI.SetActive (false);

		inLeaderboard = true;

		leaderboardUI.transform.GetChild(1).gameObject.SetActive (true);

		for (int i = 2; i < leaderboardUI.transform.childCount; i++)
			leaderboardUI.transform.GetChild(i).gameObject.SetActive (false);

		leaderboardUI.SetActive (true);

		StartCoroutine (DeathScreen ());
	}

	/// <summary>
	/// Gesture is unused, so Start can call this with null. The touch handler unhooks itself, so
	/// a later tap on the end or settings screen does not start play again.
	/// </summary>
	void StartGame(Gesture _gesture)
	{
		EasyTouch.On_TouchDown -= StartGame;

		if (gameUI != null) {
			gameUI.SetActive (true);
			enemyManager.SetActive (true);

			// Moves the player from menu movement to play movement; both components come from the
			// player in Start.
			menuMovement.enabled = false;
			movement.enabled = true;

			menuLogo.SetActive (false);
			menuUI.SetActive (false);

			fade.enabled = false;
		}
	}

	/// <summary>
	/// Clears the tutorial flag in PlayerPrefs and RestartVariables right away, so the reload at
	/// the end starts normal play. The touch-down hook is replaced by a touch-up hook into
	/// NextTutorial, and step 1 is shown together with the first two gameElements children.
	/// </summary>
	void StartTutorial(Gesture _gesture)
	{
		tutorial = false;
		PlayerPrefs.SetInt ("New Tutorial", 0);
		variables.tutorial = false;

		EasyTouch.On_TouchDown -= StartTutorial;
		EasyTouch.On_TouchUp += NextTutorial;

		tutorialUI.SetActive (true);
		gameElements.GetChild(0).gameObject.SetActive (true);
		gameElements.GetChild(1).gameObject.SetActive (true);
		tutorialUI.transform.GetChild(1).gameObject.SetActive (true);

		tutorialState = 1;

		StartCoroutine (WaitForTap ());

		// Tutorial gold is granted only once, because GetGold writes this key.
		if (!PlayerPrefs.HasKey ("Tutorial Gold"))
			StartCoroutine (GetGold ());

		menuLogo.SetActive (false);
		menuUI.SetActive (false);
	}

	void NextTutorial(Gesture gesture)
	{
		// Each accepted tap hides the current panel and moves one step forward.
		if (tapable) {
			tapable = false;
			continueText.SetActive (false);
			tutorialUI.transform.GetChild (tutorialState).gameObject.SetActive (false);
			tutorialState++;


		
			if (tutorialState <= tutorialSteps) {
				tutorialUI.transform.GetChild (tutorialState).gameObject.SetActive (true);

				// Each step adds gameElements children to those already shown: step 2 adds child
				// 2, step 4 adds 4 to 7, and step 7 adds 12. By the last step, children 0 to 12
				// are all active.
				switch (tutorialState) {
				case 2:
					gameElements.GetChild (2).gameObject.SetActive (true);
					StartCoroutine (WaitForTap ());
					break;
				case 3:
					gameElements.GetChild (3).gameObject.SetActive (true);
					StartCoroutine (WaitForTap ());
					break;
				case 4:
					gameElements.GetChild (4).gameObject.SetActive (true);
					gameElements.GetChild (5).gameObject.SetActive (true);
					gameElements.GetChild (6).gameObject.SetActive (true);
					gameElements.GetChild (7).gameObject.SetActive (true);

					StartCoroutine (WaitForTap ());
					break;
				case 5:
					gameElements.GetChild (8).gameObject.SetActive (true);
					gameElements.GetChild (9).gameObject.SetActive (true);

					StartCoroutine (WaitForTap ());
					break;
				case 6:
					gameElements.GetChild (10).gameObject.SetActive (true);
					gameElements.GetChild (11).gameObject.SetActive (true);

					StartCoroutine (WaitForTap ());
					break;
				case 7:
					gameElements.GetChild (12).gameObject.SetActive (true);

					StartCoroutine (WaitForTap ());
					break;
				}
			} else {
				// At tutorialState 8 the handler unhooks itself, sets playOnLoad and reloads scene
				// 0. There Start finds tutorial off and calls StartGame directly.
				if (PlayerPrefs.GetInt ("New Tutorial") == 1) {
					PlayerPrefs.SetInt ("New Tutorial", 0);
					variables.tutorial = false;
				}

				EasyTouch.On_TouchUp -= NextTutorial;
				variables.playOnLoad = true;
				Application.LoadLevel (0);
			}
		}
	}

	void Start()
	{
		inStore = false;
		inSettings = false;
		inLeaderboard = false;

		// RestartScript creates this object and it survives reloads, so its flags carry state
		// across LoadLevel. The lookup depends on the exact clone name.
		variables = GameObject.Find ("Restart(Clone)").GetComponent<RestartVariables> ();

		// First-run defaults put both channels at step 8 with mixer value 0, which matches the
		// step mapping used in Update.
		if (!PlayerPrefs.HasKey ("sfxLvlSimple")) {
			PlayerPrefs.SetInt ("sfxLvlSimple", 8);
			PlayerPrefs.SetFloat ("sfxLvl", 0);
			PlayerPrefs.SetInt ("musLvlSimple", 8);
			PlayerPrefs.SetFloat ("musLvl", 0);
		}

		sfxLvlSimple = PlayerPrefs.GetInt ("sfxLvlSimple");
		sfxLvl = PlayerPrefs.GetFloat ("sfxLvl");
		sfxText.text = sfxLvlSimple.ToString ();
		masterMixer.SetFloat ("SoundEffectsVol", sfxLvl);

		musLvlSimple = PlayerPrefs.GetInt ("musLvlSimple");
		musLvl = PlayerPrefs.GetFloat ("musLvl");
		musText.text = musLvlSimple.ToString ();
		masterMixer.SetFloat ("MusicVol", musLvl);

		source = GetComponent<AudioSource> ();
		fade = GetComponent<FadeScript> ();
		menuMovement = player.GetComponent<MenuMovement> ();
		movement = player.GetComponent<PlayerMovement> ();
		controller = player.GetComponent<PlayerController> ();

		menuUI.SetActive (true);

		disabledColor = Color.white;
		ownedColor = Color.green;
		ownedColor.a = 0.5f;
		disabledColor.a = 0.5f;


		menuGoldText.text = controller.gold.ToString ();
		// The label reads the saved count, while shownGrenades below takes the controller's count;
		// if the two differ, Update rewrites the label on the first frame.
		grenadeText.text = PlayerPrefs.GetInt ("Grenades").ToString () + "/3";

		// Child 0 of each store button is switched on after a successful purchase.
		piercingBought = piercingRoundsButton.transform.GetChild (0).gameObject;
		explosiveBought = explodingRoundsButton.transform.GetChild (0).gameObject;
		grenadeBought = grenadeButton.transform.GetChild (0).gameObject;

		shownGrenades = controller.grenades;

		ach = GameObject.Find ("Achievement Manager(Clone)").GetComponent<AchievementManager> ();

		// The first launch (no key) forces the tutorial and stores 1. After that, the tutorial
		// runs only while variables.tutorial is set, for example by the Start Tutorial button.
		if (!PlayerPrefs.HasKey ("New Tutorial")) {
			PlayerPrefs.SetInt ("New Tutorial", 1);
			variables.tutorial = true;
			tutorial = true;
		} else if (variables.tutorial) {
			tutorial = true;
		} else {
			tutorial = false;
		}

		// playOnLoad skips the tap-to-start menu. It is cleared so that a later reload without it
		// shows the menu again.
		if (variables.playOnLoad) {
			if (!tutorial) {
				StartGame (null);
			} else {
				StartTutorial (null);
			}
			variables.playOnLoad = false;
		} else {
			if (!tutorial) {
				EasyTouch.On_TouchDown += StartGame;
			} else {
				EasyTouch.On_TouchDown += StartTutorial;
			}
		}
	}

	void Update()
	{
		//Store Stuff
		if (shownGrenades != controller.grenades) {
			grenadeText.text = controller.grenades.ToString () + "/3";
			shownGrenades = controller.grenades;
		}

		// The flag is read before it flips. Entering settings (inSettings false) hides the logo
		// and menuUI children from index 1, leaving child 0, and the next press shows them again.
		if (ETCInput.GetButtonDown ("Menu Settings Button")) {
			menuLogo.SetActive(inSettings);
			
			for(int i = 1; i < menuUI.transform.childCount; i++)
				menuUI.transform.GetChild(i).gameObject.SetActive(inSettings);
			
			inSettings= !inSettings;
			settingsUI.SetActive (inSettings);
		}

		if (ETCInput.GetButtonDown ("Menu Store Button")) {
			menuLogo.SetActive(inStore);
			
			// Index 1 is skipped because the store and leaderboard buttons switch that child with
			// inStore.
			for(int i = 0; i < menuUI.transform.childCount; i++)
			{
				if(i != 1)
					menuUI.transform.GetChild(i).gameObject.SetActive(inStore);
			}
			
			inStore = !inStore;
			
			storeUI.SetActive (inStore);
		}

		// Flipping both flags swaps between store and leaderboard when one of the two is open.
		if (ETCInput.GetButtonDown ("Store Leaderboard Button")) {
			inStore = !inStore;

			menuUI.transform.GetChild(1).gameObject.SetActive(inStore);

			storeUI.SetActive (inStore);

			inLeaderboard = !inLeaderboard;

			leaderboardUI.SetActive (inLeaderboard);
		}

		if (ETCInput.GetButtonDown ("Pause Button")) {
			pauseUI.SetActive(true);
			// timeScale 0 also stalls coroutines that use WaitForSeconds, such as DisableMessage,
			// until Resume sets it back to 1.
			Time.timeScale = 0;
		}

		if (ETCInput.GetButtonDown ("Resume Button")) {
			pauseUI.SetActive(false);
			Time.timeScale = 1;
		}

		if (ETCInput.GetButtonDown ("Restart Pause Button")) {
			// timeScale is global and survives LoadLevel, so it is reset to 1 before reloading.
			variables.playOnLoad = true;
			Time.timeScale = 1;
			Application.LoadLevel (0);
		}

		// Resets timeScale, then ends the run by calling controller.TakeHit ten times instead of
		// reloading the scene.
		if (ETCInput.GetButtonDown ("Menu Pause Button")) {
			Time.timeScale = 1;
			pauseUI.SetActive (false);

			//Actually go to the menu and not just lose
			for(int i = 0; i < 10; i++)
				controller.TakeHit ();

			gameUI.SetActive(false);
		}

		// Toggles settings over the pause screen. All pause children are hidden or shown, then the
		// Settings Pause Button is forced back on so it can close settings again. settingsUI child
		// 0 is hidden on this path.
		if (ETCInput.GetButtonDown ("Settings Pause Button")) {
			inSettings = !inSettings;
			gameUI.SetActive(!inSettings);

			for(int i = 0; i < pauseUI.transform.childCount; i++)
				pauseUI.transform.GetChild(i).gameObject.SetActive(!inSettings);

			pauseUI.transform.FindChild("Settings Pause Button").gameObject.SetActive(true);

			settingsUI.SetActive(inSettings);
			settingsUI.transform.GetChild(0).gameObject.SetActive(false);
		}

		if (ETCInput.GetButtonDown ("Replay Button")) {
			PlayerPrefs.SetInt("Play", 1);
			variables.playOnLoad = true;
			Application.LoadLevel(0);
		}

		// settingsUI is set to the opposite of inSettings before the flag flips. On entry,
		// settings appear and leaderboardUI children other than 1 and 3 are hidden; the next press
		// reverses both.
		if (ETCInput.GetButtonDown ("End Settings Button")) {
			settingsUI.SetActive(!inSettings);

			for(int i = 0; i < leaderboardUI.transform.childCount; i++)
			{
				if (i != 1 && i != 3)
					leaderboardUI.transform.GetChild(i).gameObject.SetActive(inSettings);
			}

			inSettings = !inSettings;
		}

		if (ETCInput.GetButtonDown ("Game Center Button")) {
			SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
		}

		if (ETCInput.GetButtonDown ("Store Button")) {
			inStore = !inStore;
			storeUI.SetActive (inStore);

			inLeaderboard = !inLeaderboard;
			leaderboardUI.SetActive (inLeaderboard);

			menuUI.transform.GetChild(1).gameObject.SetActive(inStore);
		}

		// Only one round type can be owned: the owned button is tinted green and the other is
		// disabled, and with neither owned both are white. Each branch repaints only when the
		// checked button's color differs, so the colors are assigned once per change.
		if (controller.hasExplosiveRounds) {
			if(explodingRoundsButton.normalColor != ownedColor)
			{
				explodingRoundsButton.normalColor = ownedColor;
				explodingRoundsButton.pressedColor = ownedColor;
				
				piercingRoundsButton.normalColor = disabledColor;
				piercingRoundsButton.pressedColor = disabledColor;
			}
		} else if (controller.hasPiercingRounds) {
			if(piercingRoundsButton.normalColor != ownedColor)
			{
				explodingRoundsButton.normalColor = disabledColor;
				explodingRoundsButton.pressedColor = disabledColor;
				
				piercingRoundsButton.normalColor = ownedColor;
				piercingRoundsButton.pressedColor = ownedColor;
			}
		} else {
			if(piercingRoundsButton.normalColor != enabledColor)
			{
				piercingRoundsButton.normalColor = enabledColor;
				piercingRoundsButton.pressedColor = enabledColor;
				
				explodingRoundsButton.normalColor = enabledColor;
				explodingRoundsButton.pressedColor = enabledColor;
			}
		}

		// The grenade button is greyed out exactly when the count equals maxGrenades.
		if (controller.grenades == controller.maxGrenades) {
			if(grenadeButton.normalColor != disabledColor)
			{
				grenadeButton.normalColor = disabledColor;
				grenadeButton.pressedColor = disabledColor;
			}
		} else {
			if(grenadeButton.normalColor != enabledColor)
			{
				grenadeButton.normalColor = enabledColor;
				grenadeButton.pressedColor = enabledColor;
			}
		}

		// UpdateButtonSprites is called every frame, but only while the store is open.
		if (inStore) {
			grenadeButton.UpdateButtonSprites ();
			piercingRoundsButton.UpdateButtonSprites ();
			explodingRoundsButton.UpdateButtonSprites ();
		}

		if (ETCInput.GetButtonDown ("Piercing Rounds")) {
			// A purchase needs 15 gold and no round type already owned. For example, with 20 gold
			// and nothing owned, gold drops to 5 and both gold and ownership are saved. On failure
			// both messages can show together, and DisableMessage hides each one after a second.
			if(controller.gold >= piercingRoundsCost && !controller.hasPiercingRounds && !controller.hasExplosiveRounds)
			{
				ach.Progress("ONEACH03", 1);

				controller.hasPiercingRounds = true;
				controller.gold -= piercingRoundsCost;

				menuGoldText.text = controller.gold.ToString();

				PlayerPrefs.SetInt ("Piercing Rounds", 1);
				PlayerPrefs.SetInt ("Gold", controller.gold); 

				piercingBought.SetActive(true);

				controller.UpdateGold();

				source.PlayOneShot(storeSound);
			} else {
				if(controller.hasPiercingRounds || controller.hasExplosiveRounds)
				{
					ownToMuch.SetActive(true);
					StartCoroutine(DisableMessage(ownToMuch));
				}

				if(controller.gold < piercingRoundsCost)
				{
					notEnoughGold.SetActive(true);
					StartCoroutine(DisableMessage(notEnoughGold));
				}
			}
		}

		// Same rules as piercing rounds; the failure checks run in the other order, and both
		// messages can still show.
		if (ETCInput.GetButtonDown ("Explosive Rounds")) {
			if(controller.gold >= explosiveRoundsCost && !controller.hasPiercingRounds && !controller.hasExplosiveRounds)
			{
				ach.Progress("ONEACH04", 1);

				controller.hasExplosiveRounds = true;
				controller.gold -= explosiveRoundsCost;
				
				menuGoldText.text = controller.gold.ToString();
				
				PlayerPrefs.SetInt ("Expl Rounds", 1);
				PlayerPrefs.SetInt ("Gold", controller.gold); 
				
				explosiveBought.SetActive(true);

				controller.UpdateGold();

				source.PlayOneShot(storeSound);
			} else {
				if(controller.gold < explosiveRoundsCost)
				{
					notEnoughGold.SetActive(true);
					StartCoroutine(DisableMessage(notEnoughGold));
				}

				if(controller.hasPiercingRounds || controller.hasExplosiveRounds)
				{
					ownToMuch.SetActive(true);
					StartCoroutine(DisableMessage(ownToMuch));
				}
			}
		}

		if (ETCInput.GetButtonDown ("Grenade")) {
			// A grenade costs 10 gold and is refused once the count reaches maxGrenades. The label
			// always shows the count over 3, whatever maxGrenades is.
			if(controller.gold >= grenadeCost && controller.grenades < controller.maxGrenades)
			{
				ach.Progress("ONEACH02", 1);

				controller.grenades ++;
				controller.gold -= grenadeCost;
				
				menuGoldText.text = controller.gold.ToString();
				grenadeText.text = controller.grenades.ToString() + "/3";
				
				PlayerPrefs.SetInt ("Gold", controller.gold); 
				PlayerPrefs.SetInt ("Grenades", controller.grenades);

				grenadeBought.SetActive(true);
				
				controller.UpdateGold();

				source.PlayOneShot(storeSound);
			} else {
				if(controller.gold < grenadeCost)
				{
					notEnoughGold.SetActive(true);
					StartCoroutine(DisableMessage(notEnoughGold));
				}

				if(controller.grenades == controller.maxGrenades)
				{
					ownToMuch.SetActive(true);
					StartCoroutine(DisableMessage(ownToMuch));
				}
			}
		}

		// Steps 1 to 10 are 5 apart, and step 0 sits 45 below step 1. Starting from the default
		// step 8 at 0: step 10 is 10, step 1 is -35 and step 0 is -80. Raising from step 0 adds
		// the 45 back.
		if (ETCInput.GetButtonDown ("SFX Volume Up") && sfxLvlSimple < 10) {
			if (sfxLvlSimple != 0) {
				sfxLvl += 5;
			} else {
				sfxLvl += 45;
			}

			sfxLvlSimple ++;

			sfxText.text = sfxLvlSimple.ToString ();

			masterMixer.SetFloat ("SoundEffectsVol", sfxLvl);

			source.PlayOneShot(menuBeep);
			
			PlayerPrefs.SetInt ("sfxLvlSimple", sfxLvlSimple);
			PlayerPrefs.SetFloat ("sfxLvl", sfxLvl);
		} 

		// Leaving step 1 subtracts 45, mirroring the up branch, so going down then up returns the
		// same value.
		if (ETCInput.GetButtonDown ("SFX Volume Down") && sfxLvlSimple > 0) {
			if (sfxLvlSimple != 1) {
				sfxLvl -= 5;
			} else {
				sfxLvl -= 45;
			}

			sfxLvlSimple --;

			sfxText.text = sfxLvlSimple.ToString ();

			masterMixer.SetFloat ("SoundEffectsVol", sfxLvl);

			source.PlayOneShot(menuBeep);
			
			PlayerPrefs.SetInt ("sfxLvlSimple", sfxLvlSimple);
			PlayerPrefs.SetFloat ("sfxLvl", sfxLvl);
		} 

		// Music uses the same mapping as sound effects but plays no beep.
		if (ETCInput.GetButtonDown ("Mus Volume Up") && musLvlSimple < 10) {
			if (musLvlSimple != 0) {
				musLvl += 5;
			} else {
				musLvl += 45;
			}

			musLvlSimple ++;

			musText.text = musLvlSimple.ToString ();

			masterMixer.SetFloat ("MusicVol", musLvl);
			
			PlayerPrefs.SetInt ("musLvlSimple", musLvlSimple);
			PlayerPrefs.SetFloat ("musLvl", musLvl);
		} 

		if (ETCInput.GetButtonDown ("Mus Volume Down") && musLvlSimple > 0) {
			if (musLvlSimple != 1) {
				musLvl -= 5;
			} else {
				musLvl -= 45;
			}

			musLvlSimple --;

			musText.text = musLvlSimple.ToString ();

			masterMixer.SetFloat ("MusicVol", musLvl);
			
			PlayerPrefs.SetInt ("musLvlSimple", musLvlSimple);
			PlayerPrefs.SetFloat ("musLvl", musLvl);
		} 

		// Asks for the tutorial on the next load. Both handlers are removed from EasyTouch's
		// static events before reloading, so they no longer refer to this component once the scene
		// unloads.
		if (ETCInput.GetButtonDown ("Start Tutorial")) {
			variables.tutorial = true;
			EasyTouch.On_TouchDown -= StartGame;
			EasyTouch.On_TouchDown -= StartTutorial;
			variables.playOnLoad = true;
			Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// Runs in scaled time, so a message shown while paused stays until play resumes. Each failed
	/// press starts its own timer.
	/// </summary>
	IEnumerator DisableMessage(GameObject _object)
	{
		yield return new WaitForSeconds (1);

		_object.SetActive (false);
	}

	/// <summary>
	/// The key is written before the gold is given, then PickupGold is called ten times, half a
	/// second after the tutorial starts.
	/// </summary>
	IEnumerator GetGold()
	{
		yield return new WaitForSeconds (0.5f);

		PlayerPrefs.SetInt ("Tutorial Gold", 1);

		for(int i = 0; i < 10; i++)
			controller.PickupGold ();
	}

	/// <summary>
	/// Starts the two-second lock for the current tutorial step; at the end, taps are accepted and
	/// the continue prompt appears.
	/// </summary>
	IEnumerator WaitForTap()
	{
		yield return new WaitForSeconds (2);

		tapable = true;
		continueText.SetActive (true);
	}

	/// <summary>
	/// Second stage of EndScreen: hides child 1 and shows leaderboardUI children from index 2
	/// upward.
	/// </summary>
	IEnumerator DeathScreen()
	{
		yield return new WaitForSeconds (2);

		gameUI.SetActive (false);

		leaderboardUI.transform.GetChild(1).gameObject.SetActive (false);
		
		for (int i = 2; i < leaderboardUI.transform.childCount; i++)
			leaderboardUI.transform.GetChild(i).gameObject.SetActive (true);
	}
}
