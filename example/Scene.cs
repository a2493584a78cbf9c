/*
 * Builds the game's only scene in code. Build wires every object directly to the scripts that read
 * it, which are the UI panels, the player with camera and gun, the score and enemy managers, the
 * menu script, the background, the ground and a restart manager chosen by platform. Small factory
 * helpers each create one object or component and return it, so calls nest. Prefab registers an
 * object with Host and returns it unchanged. Some objects built once are shared by several owners:
 * the ammo and gold pickups go to more than one enemy prefab, and one "error" AudioSource goes to
 * both PlayerMovement and Gun.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 in code, as the game's scene holds it: the player, the managers, the menu, the UI
/// panels and the prefabs, with every field the scripts read. Art is blank placeholders, sounds are
/// named clips.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The ios flag only decides which restart script and sign-in prefab are added at the end.
	/// Everything else is the same on both platforms.
	/// </summary>
	public static void Build(bool ios)
	{
		// UI: each panel's children in the order the menu script indexes them.
		Transform canvas = Make("Canvas").transform;
		GameObject menuUI = Make("Menu UI", canvas);
		Button("Menu Settings Button", menuUI);
		Button("Menu Store Button", menuUI);
		// Kept so FadeScript on the menu object can be given this label.
		Text tapText = Label("Tap Text", menuUI, "Tap to start");

		// Every panel except the menu starts inactive.
		GameObject settingsUI = Make("Settings UI", canvas, active: false);
		Button("Start Tutorial", settingsUI);
		Button("SFX Volume Up", settingsUI);
		Button("SFX Volume Down", settingsUI);
		Text sfxText = Label("SFX Text", settingsUI, "");
		Button("Mus Volume Up", settingsUI);
		Button("Mus Volume Down", settingsUI);
		Text musText = Label("Mus Text", settingsUI, "");
		Button("Reset", settingsUI);

		GameObject storeUI = Make("Store UI", canvas, active: false);
		// The array order matters: indices 0, 1 and 2 become the menu script's piercing, exploding
		// and grenade buttons.
		ETCButton[] storeButtons = new[] { "Piercing Rounds", "Explosive Rounds", "Grenade" }.Select(name => Button(name, storeUI)).ToArray();
		foreach (ETCButton b in storeButtons)
			Animation("Bought", b.gameObject, "bought", 6, false).gameObject.SetActive(false);
		GameObject ownToMuch = Label("Own Too Much", storeUI, "You own too much", false).gameObject;
		GameObject notEnoughGold = Label("Not Enough Gold", storeUI, "Not enough gold", false).gameObject;
		Text menuGoldText = Label("Store Gold", storeUI, "0");
		Text grenadeText = Label("Grenade Count", storeUI, "0/3");
		Button("Store Leaderboard Button", storeUI);

		GameObject pauseUI = Make("Pause UI", canvas, active: false);
		foreach (string name in new[] { "Resume Button", "Restart Pause Button", "Menu Pause Button", "Settings Pause Button" })
			Button(name, pauseUI);

		GameObject leaderboardUI = Make("Leaderboard UI", canvas, active: false);
		Picture("End Panel", leaderboardUI, "end panel");
		Label("Game Over", leaderboardUI, "GAME OVER");
		foreach (string name in new[] { "Replay Button", "End Settings Button", "Store Button", "Game Center Button" })
			Button(name, leaderboardUI);

		GameObject gameUI = Make("Game UI", canvas, active: false);
		Button("A Button", gameUI);
		// This is the only game button with its own sprite, "knife 2". Without it, Button would
		// use the lowercased object name, "x button".
		ETCButton knifeButton = Button("X Button", gameUI, "knife 2");
		ETCButton grenadeButton = Button("Grenade Button", gameUI);
		ETCButton specButton = Button("Spec Ammo Button", gameUI);
		foreach (string name in new[] { "Left Button", "Right Button", "Pause Button" })
			Button(name, gameUI);
		// Makes six sprites, "health 0" to "health 5", for a player whose startingHealth is 6. The
		// bar starts on the last one, index 5.
		Sprite[] healthbarSprites = Sprites("health", 0, 6);
		Image healthBar = Picture("Health Bar", gameUI, "");
		healthBar.sprite = healthbarSprites[5];
		Text goldText = Label("Gold Text", gameUI, "0");
		Text ammoCounter = Label("Ammo Text", gameUI, "");
		Text scoreText = Label("Score Text", gameUI, "0");
		Text waveCounter = Label("Wave Counter", gameUI, "1");
		Text waveText = Label("Wave Text", gameUI, "");

		GameObject tutorialUI = Make("Tutorial UI", canvas, active: false);
		Transform gameElements = Make("Game Elements", tutorialUI).transform;
		// Thirteen hidden hints sit under Game Elements, which the menu script receives as a
		// Transform. The seven tutorial pages are hidden labels on the panel itself.
		for (int i = 1; i <= 13; i++)
			Picture("Hint " + i, gameElements.gameObject, "hint " + i).gameObject.SetActive(false);
		for (int i = 1; i <= 7; i++)
			Label("Page " + i, tutorialUI, "Tutorial page " + i, false);
		GameObject continueText = Label("Continue Text", tutorialUI, "Tap to continue", false).gameObject;

		// The player, with the main camera, the menu logo, the muzzle and the ejector as children.
		GameObject player = Make("Player", y: -12);
		player.tag = "Player";
		Body(player, "player", 3, 6, true);
		Animator playerAnimator = player.AddComponent<Animator>();
		// A source with no clip, added before the named sources below.
		Sound(player, null);
		// The offset (0, 12, -10) puts the camera at world (0, 0, -10), level with the scene's
		// origin.
		GameObject cameraObject = Make("Main Camera", player.transform, 0, 12, -10);
		cameraObject.tag = "MainCamera";
		// With size 20, PixelsPerUnit is 1080 / 40 = 27 screen pixels per world unit.
		cameraObject.AddComponent<Camera>().orthographicSize = 20;
		// A repeating four-frame logo placed 8 units above the camera and 10 in front of it.
		GameObject menuLogo = Animation("Menu Logo", cameraObject, "logo", 4, true).gameObject;
		menuLogo.transform.localPosition = new Vector3(0, 8, 10);
		menuLogo.AddComponent<XScaleModifayer>().XMaxSize = 40;

		PlayerController controller = player.AddComponent<PlayerController>();
		controller.startingHealth = 6;
		controller.painSoundEffect = new AudioClip("player hurt");
		controller.deathSoundEffect = new AudioClip("player death");
		controller.healthBar = healthBar;
		controller.healthbarSprites = healthbarSprites;
		controller.pickup = Sound(player, "gold pickup");
		controller.goldText = goldText;
		controller.menuGoldText = menuGoldText;
		controller.facingRight = true;

		// One source plays "error" for both PlayerMovement and Gun.
		AudioSource error = Sound(player, "error");
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		// Added disabled, unlike MenuMovement below.
		movement.enabled = false;
		movement.speed = 12;
		movement.muzzle = Sound(player, "knife");
		movement.source = error;
		movement.knifeButton = knifeButton;
		movement.specButton = specButton;
		movement.grenadeButton = grenadeButton;
		movement.grenadePrefab = GrenadePrefab();
		// "knife 0" to "knife 2". The special-ammo sprites follow in the order empty, explosive,
		// piercing, and the grenade sprites run from "grenades 0" to "grenades 3".
		movement.buttons = Sprites("knife", 0, 3);
		movement.sButtons = new[] { new Sprite("special empty", 1, 1), new Sprite("special explosive", 1, 1), new Sprite("special piercing", 1, 1) };
		movement.gButttons = Sprites("grenades", 0, 4);

		Gun gun = player.AddComponent<Gun>();
		gun.ammoCounter = ammoCounter;
		// Local offsets: the muzzle is 3 units ahead of the player and 1 up, the ejector 1 up.
		gun.muzzle = Make("Muzzle", player.transform, 3, 1).transform;
		gun.ejector = Make("Ejector", player.transform, 0, 1).transform;
		gun.flashPrefab = Prefab(Sprited("Muzzle Flash", "flash")).transform;
		gun.flashPrefab.gameObject.AddComponent<Flash>();
		gun.flashExplosive = new Sprite("flash explosive", 1, 1);
		gun.flashPiercing = new Sprite("flash piercing", 1, 1);
		GameObject casing = Sprited("Casing", "casing");
		// Casings fall under gravity scale 10; bullets below use 0.
		casing.AddComponent<Rigidbody2D>().gravityScale = 10;
		casing.AddComponent<Casings>();
		gun.casingPrefab = Prefab(casing).transform;
		gun.bulletPrefab = BulletPrefab();
		gun.source = Sound(player, "shot");
		gun.errorSource = error;
		gun.upgrade = Sound(player, "upgrade");
		gun.pickup = Sound(player, "ammo pickup");

		player.AddComponent<MenuMovement>().speed = 12;

		GameObject scoreObject = Make("Score Manager");
		ScoreManager score = scoreObject.AddComponent<ScoreManager>();
		score.scoreText = scoreText;

		// The enemy manager and its spawn sound start inactive.
		GameObject enemyManager = Make("Enemy Manager", active: false);
		Sound(enemyManager, "spawn");
		EnemyManager enemies = enemyManager.AddComponent<EnemyManager>();
		GameObject ammoPrefab = Pickup<Ammo>("Ammo Box", "ammo", "+5 Ammo");
		GameObject goldPrefab = Pickup<Gold>("Gold Coin", "gold", "+1 Gold");
		// The normal enemy drops both pickups, the fast one only ammo and the giant only gold.
		enemies.enemy = new[] { EnemyPrefab(ammoPrefab, goldPrefab), FastEnemyPrefab(ammoPrefab), GiantEnemyPrefab(goldPrefab) };
		enemies.spawnAnimation = Prefab(Sprited("Spawn Effect", "spawn"));
		enemies.scoreScript = score;
		enemies.waveText = waveText;
		enemies.waveCounter = waveCounter;

		GameObject menu = Make("Menu");
		Sound(menu, null);
		MenuScriptRefactor menuScript = menu.AddComponent<MenuScriptRefactor>();
		menuScript.gameUI = gameUI;
		menuScript.pauseUI = pauseUI;
		menuScript.tutorialUI = tutorialUI;
		menuScript.continueText = continueText;
		menuScript.gameElements = gameElements;
		menuScript.menuLogo = menuLogo;
		menuScript.menuUI = menuUI;
		menuScript.settingsUI = settingsUI;
		menuScript.storeUI = storeUI;
		menuScript.piercingRoundsButton = storeButtons[0];
		menuScript.explodingRoundsButton = storeButtons[1];
		menuScript.grenadeButton = storeButtons[2];
		menuScript.ownToMuch = ownToMuch;
		menuScript.notEnoughGold = notEnoughGold;
		menuScript.menuGoldText = menuGoldText;
		menuScript.grenadeText = grenadeText;
		menuScript.leaderboardUI = leaderboardUI;
		menuScript.masterMixer = new AudioMixer { name = "Master Mixer" };
		menuScript.sfxText = sfxText;
		menuScript.musText = musText;
		menuScript.menuBeep = new AudioClip("beep");
		menuScript.storeSound = new AudioClip("purchase");
		menuScript.player = player;
		menuScript.enemyManager = enemyManager;
		menu.AddComponent<FadeScript>().text = tapText;
		// Closes the loop: the controller can reach the menu script only after the script has been
		// built.
		controller.menu = menuScript;

		GameObject background = Make("Background");
		Background layers = background.AddComponent<Background>();
		// Each layer is a pair, the original at x 0 and a copy 300 units to the right at the same
		// height.
		layers.grass = Sprited("Grass", "grass", 0, -14, background.transform);
		layers.grassCopy = Sprited("Grass Copy", "grass", 300, -14, background.transform);
		layers.building1 = Sprited("Building 1", "dark buildings", 0, 0, background.transform);
		layers.building1Copy = Sprited("Building 1 Copy", "dark buildings", 300, 0, background.transform);
		layers.building2 = Sprited("Building 2", "light buildings", 0, 4, background.transform);
		layers.building2Copy = Sprited("Building 2 Copy", "light buildings", 300, 4, background.transform);

		// The ground the grenade lands on: its top is at y -17.
		Body(Make("Ground", y: -18), "ground", 100000, 2, false);

		GameObject restart = Make("Restart Manager");
		GameObject restartPrefab = Prefab(Make("Restart"));
		// Saved with the tutorial flag off: the menu script turns it on for the first launch.
		restartPrefab.AddComponent<RestartVariables>().tutorial = false;
		GameObject achievementPrefab = Prefab(Make("Achievement Manager"));
		achievementPrefab.AddComponent<AchievementManager>();
		GameObject musicPrefab = Prefab(Make("Music"));
		musicPrefab.AddComponent<MusicScript>();
		// Both branches give the same restart, achievement and music prefabs. Only the sign-in
		// prefab differs: Game Center on iOS, Google Play otherwise.
		if (ios)
		{
			RestartScript script = restart.AddComponent<RestartScript>();
			script.restartPrefab = restartPrefab;
			script.achManagerPrefab = achievementPrefab;
			script.gameCenterPrefab = Prefab(Make("Game Center"));
			script.gameCenterPrefab.AddComponent<GameCenter>();
			script.musicPrefab = musicPrefab;
		}
		else
		{
			AndroidRestartScript script = restart.AddComponent<AndroidRestartScript>();
			script.restartPrefab = restartPrefab;
			script.achManagerPrefab = achievementPrefab;
			script.googlePlayPrefab = Prefab(Make("Google Play"));
			script.googlePlayPrefab.AddComponent<GooglePlay>();
			script.musicPrefab = musicPrefab;
		}
	}

	static GameObject EnemyPrefab(GameObject ammoPrefab, GameObject goldPrefab)
	{
		// Body 6x8, with a 6x4 attack box 4 units ahead. State 4 (ATTACKING) calls DamagePlayer at
		// 0.3s and EndAttack at 0.5s. State 2 (TAKING_DAMAGE) calls EndDamage at 0.05s, and state
		// 3 (DIEING) calls DestroyOnDeath at 0.5s.
		GameObject go = EnemyBody("Enemy", 6, 8, 6, 4, 4, 0, Clip(4, 0.3f, "DamagePlayer", 0.5f, "EndAttack"), Clip(2, 0.05f, "EndDamage"), Clip(3, 0.5f, "DestroyOnDeath"));
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.startingHealth = 3;
		enemy.speed = 8;
		enemy.attackDistance = 6;
		enemy.ammoPrefab = ammoPrefab;
		enemy.goldPrefab = goldPrefab;
		Arm(enemy, go, out enemy.pointPrefab, out enemy.attackColldier);
		return Prefab(go);
	}

	static GameObject FastEnemyPrefab(GameObject ammoPrefab)
	{
		// Only the dying state has a clip, calling DestroyFastOnDeath at 0.3s. Attacking or taking
		// damage fires no events.
		GameObject go = EnemyBody("FastEnemy", 4, 6, 4, 4, 2, 0, Clip(3, 0.3f, "DestroyFastOnDeath"));
		FastEnemy enemy = go.AddComponent<FastEnemy>();
		enemy.startingHealth = 1;
		enemy.speed = 30;
		enemy.attackDistance = 3;
		enemy.ammoPrefab = ammoPrefab;
		Arm(enemy, go, out enemy.pointPrefab, out enemy.attackColldier);
		return Prefab(go);
	}

	static GameObject GiantEnemyPrefab(GameObject goldPrefab)
	{
		// The giant's 8x6 attack box sits 6 units ahead and 6 down, and its attack events come
		// later than the normal enemy's: 0.5s and 0.8s.
		GameObject go = EnemyBody("GiantEnemy", 8, 20, 8, 6, 6, -6, Clip(4, 0.5f, "DamagePlayer", 0.8f, "EndAttack"), Clip(2, 0.05f, "EndDamage"), Clip(3, 0.6f, "DestroyOnDeath"));
		GiantEnemy enemy = go.AddComponent<GiantEnemy>();
		enemy.startingHealth = 6;
		enemy.speed = 4;
		enemy.attackDistance = 8;
		enemy.goldPrefab = goldPrefab;
		Arm(enemy, go, out enemy.pointPrefab, out enemy.attackColldier);
		return Prefab(go);
	}

	/// <summary>
	/// An enemy's body (tag Enemy, layer 8, a trigger box, clips, a voice) and its attack box ahead
	/// of it.
	/// </summary>
	static GameObject EnemyBody(string name, float width, float height, float attackWidth, float attackHeight, float attackX, float attackY, params KeyValuePair<int, AnimationEvent[]>[] clips)
	{
		GameObject go = Make(name);
		go.tag = "Enemy";
		go.layer = 8;
		// The sprite is the lowercased name, for example "GiantEnemy" becomes "giantenemy".
		Body(go, name.ToLowerInvariant(), width, height, true);
		// ToDictionary throws if two clips are given for the same state.
		go.AddComponent<Animator>().clips = clips.ToDictionary(c => c.Key, c => c.Value);
		Sound(go, null);
		// Made as the object's first child, which Arm looks up by index 0.
		BoxCollider2D attack = Make("Attack", go.transform, attackX, attackY).AddComponent<BoxCollider2D>();
		attack.size = new Vector2(attackWidth, attackHeight);
		attack.isTrigger = true;
		return go;
	}

	static void Arm(Character enemy, GameObject go, out GameObject pointPrefab, out BoxCollider2D attackColldier)
	{
		enemy.painSoundEffect = new AudioClip(go.name + " hurt");
		enemy.deathSoundEffect = new AudioClip(go.name + " death");
		// Each enemy kind gets its own registered popup prefab, all named "+5 Points".
		pointPrefab = Popup("+5 Points");
		// Depends on EnemyBody creating Attack before any other child.
		attackColldier = go.transform.GetChild(0).GetComponent<BoxCollider2D>();
	}

	static KeyValuePair<int, AnimationEvent[]> Clip(int state, params object[] events)
	{
		// Arguments alternate between a boxed float time and a function name. For example, (0.3f,
		// "DamagePlayer", 0.5f, "EndAttack") gives 4 / 2 = 2 events. The casts need float
		// literals, and an odd trailing item is dropped.
		AnimationEvent[] list = new AnimationEvent[events.Length / 2];
		for (int i = 0; i < list.Length; i++)
			list[i] = new AnimationEvent { time = (float)events[2 * i], functionName = (string)events[2 * i + 1] };
		return new KeyValuePair<int, AnimationEvent[]>(state, list);
	}

	static GameObject BulletPrefab()
	{
		// A 1x0.5 trigger with a gravity-free Rigidbody2D.
		GameObject go = Body(Make("Bullet"), "bullet", 1, 0.5f, true);
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		Bullet bullet = go.AddComponent<Bullet>();
		bullet.explosion = Prefab(Sprited("Bullet Explosion", "explosion"));
		bullet.explosion.AddComponent<Explosion>();
		return Prefab(go);
	}

	static GameObject GrenadePrefab()
	{
		// Not a trigger, so it can land on the ground. The blast box below is a 30x20 trigger
		// child.
		GameObject go = Body(Make("Grenade"), "grenade", 1, 1, false);
		go.AddComponent<Rigidbody2D>().gravityScale = 10;
		Sound(go, "grenade explosion");
		Grenade grenade = go.AddComponent<Grenade>();
		grenade.explosion = Prefab(Sprited("Grenade Explosion", "explosion"));
		grenade.explosion.AddComponent<DestroyScript>();
		BoxCollider2D blast = Make("Blast", go.transform).AddComponent<BoxCollider2D>();
		blast.size = new Vector2(30, 20);
		blast.isTrigger = true;
		grenade.collider2d = blast;
		return Prefab(go);
	}

	static GameObject Pickup<T>(string name, string sprite, string popup) where T : MonoBehaviour, new()
	{
		GameObject go = Body(Make(name), sprite, 2, 2, true);
		T pickup = go.AddComponent<T>();
		// Only Gold and Ammo are passed as T. Anything that is not Gold is treated as Ammo.
		if (pickup is Gold gold)
			gold.goldUpPrefab = Popup(popup);
		else
			(pickup as Ammo).ammoUpPrefab = Popup(popup);
		return Prefab(go);
	}

	/// <summary>
	/// A popup that rises and fades.
	/// </summary>
	static GameObject Popup(string name)
	{
		// The popup's text is also the name of its sprite.
		PickupScript popup = Sprited(name, name).AddComponent<PickupScript>();
		popup.speed = 5;
		popup.fadeSpeed = 0.05f;
		return Prefab(popup.gameObject);
	}

	static GameObject Prefab(GameObject go)
	{
		// Returns the same object so a call like Prefab(Sprited(...)) can nest.
		Host.Prefab(go);
		return go;
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The position is set first and SetParent keeps local values, so x, y and z end up as the
		// offset from the parent. With no parent, they are the world position.
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Always places the child at the parent's origin.
	/// </summary>
	static GameObject Make(string name, GameObject parent, bool active = true) => Make(name, parent.transform, active: active);

	static GameObject Sprited(string name, string sprite, float x = 0, float y = 0, Transform parent = null)
	{
		GameObject go = Make(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite, 1, 1);
		return go;
	}

	static GameObject Body(GameObject go, string sprite, float width, float height, bool trigger)
	{
		// The sprite and collider share the same width and height.
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite, width, height);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return go;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// A null name gives a source with no clip.
		source.clip = clip == null ? null : new AudioClip(clip);
		return source;
	}

	/// <summary>
	/// Numbers sprites from first onward, for example ("knife", 0, 3) gives "knife 0", "knife 1"
	/// and "knife 2".
	/// </summary>
	static Sprite[] Sprites(string name, int first, int count) => Enumerable.Range(first, count).Select(i => new Sprite(name + " " + i, 1, 1)).ToArray();

	static Text Label(string name, GameObject parent, string text, bool active = true)
	{
		Text label = Make(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, GameObject parent, string sprite)
	{
		Image image = Make(name, parent).AddComponent<Image>();
		image.sprite = new Sprite(sprite, 1, 1);
		return image;
	}

	static ETCButton Button(string name, GameObject parent, string sprite = null)
	{
		// The default sprite is the lowercased name, for example "A Button" becomes "a button".
		Image image = Picture(name, parent, sprite ?? name.ToLowerInvariant());
		ETCButton button = image.gameObject.AddComponent<ETCButton>();
		// Both states share one sprite, so UpdateButtonSprites always restores the image's
		// starting sprite.
		button.normalSprite = button.pressedSprite = image.sprite;
		return button;
	}

	static UIAnimation Animation(string name, GameObject parent, string sprite, int frames, bool repeating)
	{
		UIAnimation animation = Picture(name, parent, "").gameObject.AddComponent<UIAnimation>();
		// Every frame is 20x6 world units. frames must be at least 1, because the first sprite is
		// shown at once.
		animation.sprites = Enumerable.Range(0, frames).Select(i => new Sprite(sprite + " " + i, 20, 6)).ToArray();
		animation.repeating = repeating;
		animation.GetComponent<Image>().sprite = animation.sprites[0];
		return animation;
	}
}
