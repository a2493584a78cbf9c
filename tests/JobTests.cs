/*
 * Plays the game in xUnit facts, each with a fresh Play that the using statement disposes when the
 * fact ends. Command strings such as press, tap, hold and wait with seconds drive input and time.
 * The checks read what is on screen, named objects, PlayerPrefs and Host.Log, and the text Run
 * returns is searched for log lines such as sound names. Most facts start from Veteran, some with
 * saved values such as ("Gold", 60). Checks after Relaunch expect the saved values back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test for each job of the game, played through the example's commands.
/// </summary>
public class JobTests
{
	[Fact]
	public void LaunchManagersAreCreatedOnceAndNotDuplicatedByAReload()
	{
		using Play play = new Play();
		// Starting the tutorial from settings must not add a second copy of any launch-time
		// manager clone; Assert.Single fails on none as well as on two.
		play.Run("press Menu Settings Button", "press Start Tutorial", "wait 0.1");
		Assert.True(Shown("Page 1"));
		foreach (string name in new[] { "Restart(Clone)", "Achievement Manager(Clone)", "Google Play(Clone)", "Music(Clone)" })
			Assert.Single(All(name));
	}

	[Fact]
	public void GooglePlaySignsInAtLaunch()
	{
		using Play play = new Play();
		// The sign-in line is already in the log when the constructor returns, before any command
		// runs.
		Assert.Contains("Connected!", Host.Log);
	}

	[Fact]
	public void GameCenterFailureShowsItsPopupOnIos()
	{
		using Play play = new Play(ios: true);
		Assert.Single(All("Game Center(Clone)"));
		Assert.Empty(All("Google Play(Clone)"));
		// With ios set, Game Center stands in place of Google Play, and its failed sign-in ends as
		// a popup line in the log.
		Assert.Contains("iOS popup: Game Center : Player authentication failed. Please check your internet", Host.Log);
	}

	[Fact]
	public void MainMenuRunsThePlayerPulsesAndATapStartsPlay()
	{
		using Play play = Veteran();
		// Baselines are taken before 0.2 seconds of menu time. The player must move 2 to 3 units
		// in that time, roughly 10 to 15 units a second, and both the tap text's alpha and the
		// logo's sprite must change.
		float x = PlayerX, alpha = Find<Text>("Tap Text").color.a;
		string logo = Sprite("Menu Logo");
		play.Run("wait 0.2");
		Assert.InRange(PlayerX - x, 2, 3);
		Assert.NotEqual(alpha, Find<Text>("Tap Text").color.a);
		Assert.NotEqual(logo, Sprite("Menu Logo"));
		// The logo's bounds must be 768 wide, to one decimal place.
		Assert.Equal(768, PreviewScreenUtil.getObjectBounds(GameObject.Find("Menu Logo")).width, 1);

		// One tap leaves the menu for play, and within 4 seconds exactly one enemy has come.
		play.Run("tap");
		Assert.True(Shown("Game UI"));
		Assert.False(Shown("Menu UI") || Shown("Menu Logo"));
		play.Run("wait 4");
		Assert.Single(All("Enemy(Clone)"));
	}

	[Fact]
	public void FirstRunTutorialPagesThroughGrantsGoldOnceAndEndsInPlay()
	{
		using Play play = new Play();
		// On a first run, a tap opens page 1 with hint 2 showing and hint 3 not yet.
		play.Run("tap");
		Assert.True(Shown("Page 1") && Shown("Hint 2") && !Shown("Hint 3"));
		// A tap after one second stays on page 1 but grants the 10 gold.
		play.Run("wait 1", "tap");
		Assert.True(Shown("Page 1"));
		Assert.Equal(10, Player.gold);
		// Pages 2 to 7 each take two seconds and a tap, and each page replaces the one before it;
		// page 7 ends on hint 13.
		for (int page = 2; page <= 7; page++)
		{
			play.Run("wait 2", "tap");
			Assert.True(Shown("Page " + page) && !Shown("Page " + (page - 1)));
		}
		Assert.True(Shown("Hint 13"));
		// The last tap ends the tutorial in play.
		play.Run("wait 2", "tap", "wait 0.1");
		Assert.True(Shown("Game UI"));
		Assert.False(Shown("Tutorial UI"));

		// After a relaunch the tutorial opens again from settings, but gold stays at 10, so the
		// grant is not repeated.
		play.Relaunch();
		play.Run("press Menu Settings Button", "press Start Tutorial", "wait 1");
		Assert.True(Shown("Page 1"));
		Assert.Equal(10, Player.gold);
	}

	[Fact]
	public void StoreSellsRoundsAndGrenadesForGoldAndSavesThem()
	{
		using Play play = Veteran(("Gold", 60));
		// Seeded with 60 gold, the piercing rounds and three grenades leave 15, so the four
		// purchases cost 45 together; the grenade count then reads 3/3.
		play.Run("press Menu Store Button", "press Piercing Rounds", "press Grenade", "press Grenade", "press Grenade", "wait 0.1");
		Assert.Equal("15", Text("Store Gold"));
		Assert.Equal("3/3", Text("Grenade Count"));
		// The expected tints are piercing rounds green at half alpha, and explosive rounds and
		// grenade white at half alpha; the stub's Color == compares exact floats.
		Assert.Equal(new Color(0, 1, 0, 0.5f), Find<Image>("Piercing Rounds").color);
		Assert.Equal(new Color(1, 1, 1, 0.5f), Find<Image>("Explosive Rounds").color);
		Assert.Equal(new Color(1, 1, 1, 0.5f), Find<Image>("Grenade").color);
		Assert.Contains("Google Play stand-in: unlock achievement Piercing Rounds", Host.Log);
		Assert.Contains("Google Play stand-in: unlock achievement Grenadier", Host.Log);
		play.Run("press Menu Store Button");
		Assert.False(Shown("Store UI"));

		play.Relaunch();
		// Gold, the piercing flag and the grenade count all come back after a relaunch.
		Assert.Equal((15, true, 3), (Player.gold, Player.hasPiercingRounds, Player.grenades));
	}

	[Fact]
	public void SettingsMoveTheVolumesTheMixerAndTheSavedValues()
	{
		using Play play = Veteran();
		// Two steps up and one down turn the volumes into 10 and 7. The saved-state fact gets 7
		// and 9 with the opposite steps, so both volumes start at 8.
		play.Run("press Menu Settings Button", "press SFX Volume Up", "press SFX Volume Up", "press Mus Volume Down");
		Assert.Equal(("10", "7"), (Text("SFX Text"), Text("Mus Text")));
		Find<MenuScriptRefactor>("Menu").masterMixer.GetFloat("SoundEffectsVol", out float sfx);
		Find<MenuScriptRefactor>("Menu").masterMixer.GetFloat("MusicVol", out float music);
		// The mixer values fit five units per step from level 8: (10 - 8) × 5 = 10 for effects and
		// (7 - 8) × 5 = -5 for music.
		Assert.Equal((10f, -5f), (sfx, music));
		Assert.Equal((10, 7), (PlayerPrefs.GetInt("sfxLvlSimple"), PlayerPrefs.GetInt("musLvlSimple")));
		// Pressing the settings button again closes the panel and brings the menu logo back.
		play.Run("press Menu Settings Button");
		Assert.False(Shown("Settings UI"));
		Assert.True(Shown("Menu Logo"));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartOrEndTheRun()
	{
		using Play play = Veteran();
		// Time.time is captured after pausing; one second of waiting must leave it unchanged, with
		// the time scale at 0.
		play.Run("tap", "press Pause Button");
		float time = Time.time;
		play.Run("wait 1");
		Assert.Equal((0f, time), (Time.timeScale, Time.time));
		play.Run("press Settings Pause Button");
		// Settings opened from pause offer the way back to pause, but not Resume or the tutorial.
		Assert.True(Shown("Settings UI") && Shown("Settings Pause Button") && !Shown("Resume Button") && !Shown("Start Tutorial"));
		play.Run("press Settings Pause Button", "press Resume Button");
		Assert.False(Shown("Pause UI") || Shown("Settings UI"));
		Assert.Equal(1, Time.timeScale);

		// Restart from pause goes straight to play with the time scale back at 1.
		play.Run("press Pause Button", "press Restart Pause Button", "wait 0.1");
		Assert.True(Shown("Game UI") && !Shown("Menu UI"));
		Assert.Equal(1, Time.timeScale);
		// Menu from pause ends the run as a death and shows the game-over screen.
		play.Run("press Pause Button", "press Menu Pause Button", "wait 0.1");
		Assert.True(Player.isDead && Shown("Game Over"));
	}

	[Fact]
	public void EndScreenFollowsDeathAndSwitchesToStoreSettingsAndReplay()
	{
		using Play play = Veteran();
		// A death by way of the pause menu shows Game Over first, without the replay screen.
		play.Run("tap", "press Pause Button", "press Menu Pause Button", "wait 0.1");
		Assert.True(Shown("Game Over") && !Shown("Replay Button") && !Shown("Game UI"));
		// After 2.1 seconds, a tap swaps Game Over for the replay screen.
		play.Run("wait 2.1", "tap");
		Assert.True(!Shown("Game Over") && Shown("Replay Button") && !Shown("Game UI"));
		play.Run("press Store Button");
		Assert.True(Shown("Store UI") && !Shown("Leaderboard UI"));
		// A second press finds the store button hidden, and Run's text reports it.
		Assert.Contains("Store Button is not on screen", play.Run("press Store Button"));
		play.Run("press Store Leaderboard Button");
		Assert.True(!Shown("Store UI") && Shown("Leaderboard UI"));
		play.Run("press End Settings Button");
		Assert.True(Shown("Settings UI") && Shown("End Settings Button") && !Shown("Replay Button"));
		play.Run("press End Settings Button");
		Assert.True(!Shown("Settings UI") && Shown("Replay Button"));
		// Without ios, the Game Center button logs the Google Play leaderboard call.
		Assert.Contains("Google Play stand-in: show leaderboards", play.Run("press Game Center Button"));
		// Replay starts a new run with the player alive.
		play.Run("press Replay Button", "wait 0.1");
		Assert.True(Shown("Game UI") && !Player.isDead);
	}

	[Fact]
	public void WalkingMovesAndTurnsThePlayerAndTheLayersFollowAndWrap()
	{
		using Play play = Veteran();
		// After thirty-five seconds on the menu, a grass piece or its copy stands at exactly x
		// 600.
		play.Run("wait 35");
		Assert.Contains(All("Grass").Concat(All("Grass Copy")), g => g.transform.position.x == 600);
		play.Run("tap");
		float x = PlayerX;
		// Layer positions are taken after the tap, so only the walk is measured.
		float[] layers = new[] { "Grass", "Building 1", "Building 2" }.Select(n => GameObject.Find(n).transform.position.x).ToArray();
		// Holding right for one second moves the player 12 units. The grass follows by 12/7,
		// building 1 by 6 and building 2 by 8, which is 1/7, 1/2 and 2/3 of the player's distance.
		// The precision arguments round both sides to 0 or 1 decimals.
		play.Run("hold Right Button 1");
		Assert.Equal(12, PlayerX - x, 0);
		Assert.Equal(12 / 7f, GameObject.Find("Grass").transform.position.x - layers[0], 1);
		Assert.Equal(6, GameObject.Find("Building 1").transform.position.x - layers[1], 1);
		Assert.Equal(8, GameObject.Find("Building 2").transform.position.x - layers[2], 1);
		// Half a second of holding left turns the player, with scale.x -1, and takes back 6 of the
		// 12 units at the same speed.
		play.Run("hold Left Button 0.5");
		Assert.Equal(-1, Player.transform.localScale.x);
		Assert.False(Player.facingRight);
		Assert.Equal(6, x + 12 - PlayerX, 0);
	}

	[Fact]
	public void KnifeDashHitsEnemiesWithTwoChargesAndKillsProgressAchievements()
	{
		using Play play = Veteran();
		// The enemy starts 15 units from the player, and its health is read after each dash.
		play.Run("tap");
		Enemy enemy = Spawn<Enemy>(0, 15);
		// The first dash spends one of the two charges and takes the enemy from 2 health to 1.
		play.Run("press X Button", "wait 0.5");
		Assert.Equal((1, "knife 1"), (enemy.health, Sprite("X Button")));
		play.Run("hold Left Button 0.1", "press X Button", "wait 0.5");
		Assert.Equal((0, "knife 0"), (enemy.health, Sprite("X Button")));
		// With both charges spent, a press only logs the error sound.
		Assert.Contains("sound: error", play.Run("press X Button"));
		// 1.5 more seconds bring one charge back.
		play.Run("wait 1.5");
		Assert.Equal("knife 1", Sprite("X Button"));
		// The third hit kills the enemy and logs progress 1 for both NUMACH02 and NUMACH03.
		string log = play.Run("hold Right Button 0.1", "press X Button", "wait 0.5");
		Assert.True(enemy.isDead);
		Assert.Contains("1 NUMACH02", log);
		Assert.Contains("1 NUMACH03", log);
	}

	[Fact]
	public void GrenadeIsThrownRestsAndItsBlastHurtsEnemiesThreeTimesAndThePlayerOnce()
	{
		using Play play = Veteran(("Grenades", 2));
		// Seeded with 2 grenades, one throw leaves 1 in the player, in PlayerPrefs and on the
		// button's sprite.
		play.Run("tap", "press Grenade Button");
		Assert.Equal((1, 1, "grenades 1"), (Player.grenades, PlayerPrefs.GetInt("Grenades"), Sprite("Grenade Button")));
		// Two seconds later the grenade lies still, between y -17 and -15.
		play.Run("hold Right Button 2");
		Rigidbody2D grenade = Find<Rigidbody2D>("Grenade(Clone)");
		Assert.Equal((0f, 0f), (grenade.velocity.x, grenade.velocity.y));
		Assert.InRange(grenade.transform.position.y, -17, -15);
		// Its blast takes 1 of the player's 4 health and removes the grenade.
		play.Run("wait 1.5");
		Assert.Equal(3, Player.health);
		Assert.Empty(All("Grenade(Clone)"));

		play.Run("press Grenade Button", "wait 1");
		// Spawn's offset is measured from the player, so this puts the enemy 3 units past where
		// the second grenade lies after one second.
		Enemy enemy = Spawn<Enemy>(0, GameObject.Find("Grenade(Clone)").transform.position.x - PlayerX + 3);
		// The blast within the next 1.7 seconds kills the enemy; with no grenades left, a press
		// logs the error sound.
		play.Run("wait 1.7");
		Assert.True(enemy.isDead);
		Assert.Contains("sound: error", play.Run("press Grenade Button"));
	}

	[Fact]
	public void GunFiresAtItsRateLoadsSpecialRoundsAndErrsWithoutAmmo()
	{
		using Play play = Veteran(("Piercing Rounds", 1));
		// The first shot takes the ammo from 25 to 24 and makes a bullet, a muzzle flash and a
		// casing.
		play.Run("tap", "press A Button");
		Assert.Equal("24", Text("Ammo Text"));
		Assert.True(Shown("Bullet(Clone)") && Shown("Muzzle Flash(Clone)") && Shown("Casing(Clone)"));
		// Holding fire for 0.6 seconds adds only one more shot, which bounds the fire rate.
		play.Run("hold A Button 0.6");
		Assert.Equal("23", Text("Ammo Text"));

		Assert.Equal("special piercing", Sprite("Spec Ammo Button"));
		// Loading piercing rounds plays the upgrade sound, sets the ammo text to 10 in cyan and
		// spends the one saved round.
		Assert.Contains("sound: upgrade", play.Run("press Spec Ammo Button"));
		Assert.Equal("special empty", Sprite("Spec Ammo Button"));
		Assert.Equal(("10", Color.cyan, 0), (Text("Ammo Text"), Find<Text>("Ammo Text").color, PlayerPrefs.GetInt("Piercing Rounds")));
		// Half a second later a shot takes the ammo to 9 and the newest bullet pierces; loading
		// again while special rounds are in changes nothing.
		play.Run("wait 0.5", "press A Button");
		Assert.Equal("9", Text("Ammo Text"));
		Assert.True(All("Bullet(Clone)").Last().GetComponent<Bullet>().piercing);
		Assert.DoesNotContain("sound: upgrade", play.Run("press Spec Ammo Button"));
		Assert.Equal("9", Text("Ammo Text"));

		play.Relaunch();
		play.Run("tap");
		// After a relaunch the gun is emptied by hand, so a press gives the error sound and no
		// shot; with no special rounds saved, the special button errs too.
		Find<Gun>("Player").ammoCount = 0;
		string log = play.Run("press A Button");
		Assert.Contains("sound: error", log);
		Assert.DoesNotContain("sound: shot", log);
		Assert.Contains("sound: error", play.Run("press Spec Ammo Button"));
	}

	[Fact]
	public void NormalRoundHitsOneEnemyAndExplosiveRoundHurtsAllInTheBlast()
	{
		using Play play = Veteran();
		play.Run("tap");
		// With enemies at 20 and 27, a normal round stops at the first, which has 2 health, and is
		// gone within 0.3 seconds.
		Enemy[] enemies = { Spawn<Enemy>(0, 20), Spawn<Enemy>(0, 27) };
		play.Run("press A Button", "wait 0.3");
		Assert.Equal(new[] { 1, 2 }, enemies.Select(e => e.health));
		Assert.Empty(All("Bullet(Clone)"));

		// Relaunched with one explosive round, enemies at 20, 30 and 45: the blast at the first
		// reaches the one 10 units further but not the one 25 units further, and only one
		// explosion is made.
		play.Relaunch(("Expl Rounds", 1));
		play.Run("tap", "press Spec Ammo Button");
		enemies = new[] { Spawn<Enemy>(0, 20), Spawn<Enemy>(0, 30), Spawn<Enemy>(0, 45) };
		play.Run("press A Button", "wait 0.3");
		Assert.Equal(new[] { 1, 1, 2 }, enemies.Select(e => e.health));
		Assert.Single(All("Bullet Explosion(Clone)"));
	}

	[Fact]
	public void EnemyWalksUpAttacksEveryTwoSecondsAndDiesWithPointsAndScore()
	{
		using Play play = Veteran();
		play.Run("tap");
		// From 20 units away, the enemy closes to 11 to 13 units within a second.
		Enemy enemy = Spawn<Enemy>(0, 20);
		play.Run("wait 1");
		Assert.InRange(enemy.transform.position.x - PlayerX, 11, 13);
		// The first attack lands by 2.5 seconds and the next one two seconds later, taking health
		// from 4 to 3 to 2.
		play.Run("wait 1.5");
		Assert.Equal(3, Player.health);
		play.Run("wait 2");
		Assert.Equal(2, Player.health);
		// 1.1 seconds of fire kill the enemy, leaving a +5 popup, at most one drop and a score of
		// 5.
		play.Run("hold A Button 1.1");
		Assert.True(enemy.isDead);
		Assert.Single(All("+5 Points(Clone)"));
		Assert.InRange(All("Ammo Box(Clone)").Length + All("Gold Coin(Clone)").Length, 0, 1);
		Assert.Equal(5, Find<ScoreManager>("Score Manager").currentScore);
		play.Run("wait 0.6");
		// 0.6 seconds later the object is destroyed, and the stub's == then counts it equal to
		// null.
		Assert.True(enemy == null);

		// Each case gives the kind, spawn offset, wait before TakeHit and health lost. Kind 0 from
		// 20 units costs the player 1 and kind 2 from -12 units costs 2, checked 2.5 seconds after
		// the hit.
		foreach (var (kind, dx, attacking, hurt) in new[] { (0, 20, "wait 1.9", 1), (2, -12, "wait 1.2", 2) })
		{
			play.Relaunch();
			play.Run("tap");
			Character attacker = Spawn<Character>(kind, dx);
			play.Run(attacking);
			attacker.TakeHit();
			play.Run("wait 2.5");
			Assert.Equal(4 - hurt, Player.health);
		}
	}

	[Fact]
	public void EnemyManagerSpawnsOnATimerAndRaisesTheWaveWithTheScore()
	{
		using Play play = Veteran();
		// 3.1 seconds into play one spawn effect shows, and 0.6 seconds later one enemy has
		// appeared.
		play.Run("tap", "wait 3.1");
		Assert.Single(All("Spawn Effect(Clone)"));
		play.Run("wait 0.6");
		Enemy enemy = Assert.Single(All("Enemy(Clone)")).GetComponent<Enemy>();
		float dx = enemy.transform.position.x - PlayerX;
		// The offset must lie within 1 unit of a listed multiple of 20, and 0 and 20 are not
		// listed. For dx 59.4, Round(2.97) × 20 = 60 and the gap is 0.6.
		Assert.Contains(System.Math.Round(dx / 20) * 20, new[] { -80.0, -60, -40, -20, 40, 60, 80, 100 });
		Assert.InRange(System.Math.Abs(dx - System.Math.Round(dx / 20) * 20), 0, 1);

		// Adding 35 points raises the wave to 2, and its banner is blank again 2.5 seconds later.
		Find<ScoreManager>("Score Manager").UpdateScore("normal", 35);
		play.Run("wait 0.1");
		Assert.Equal(("WAVE 2", "2"), (Text("Wave Text"), Text("Wave Counter")));
		play.Run("wait 2.5");
		Assert.Equal("", Text("Wave Text"));

		// Once the run is ended from pause, no spawn sound comes in six seconds.
		play.Run("press Pause Button", "press Menu Pause Button");
		Assert.DoesNotContain("sound: spawn", play.Run("wait 6"));
	}

	[Fact]
	public void ScoreAddsEachKillsPointsAndShowsTheTotal()
	{
		using Play play = Veteran();
		play.Run("tap");
		// A kind 0 enemy at 20 and a kind 1 fast enemy at 60 both die within 1.6 seconds of fire,
		// for 5 points each and 10 in all.
		Spawn<Enemy>(0, 20);
		Spawn<FastEnemy>(1, 60);
		play.Run("hold A Button 1.6", "wait 0.2");
		Assert.Equal("10", Text("Score Text"));
	}

	[Fact]
	public void PickupsAddGoldAndAmmoWithRisingPopups()
	{
		using Play play = Veteran();
		play.Run("tap");
		// Both pickups are taken within 0.1 seconds: gold becomes 1 and is saved, and ammo goes
		// from 25 + 5 to 30.
		Drop(e => e.goldPrefab);
		Drop(e => e.ammoPrefab);
		play.Run("wait 0.1");
		Assert.Equal(("1", 1, "30"), (Text("Gold Text"), PlayerPrefs.GetInt("Gold"), Text("Ammo Text")));
		Transform popup = GameObject.Find("+1 Gold(Clone)").transform;
		float y = popup.position.y;
		// The gold popup rises during half a second, and both popups are gone by 1.5 seconds.
		play.Run("wait 0.5");
		Assert.True(popup.position.y > y && Shown("+5 Ammo(Clone)"));
		play.Run("wait 1");
		Assert.True(popup == null && !Shown("+5 Ammo(Clone)"));
	}

	[Fact]
	public void HealthBarFollowsEachHitAndDeathShowsTheEndScreen()
	{
		using Play play = Veteran();
		play.Run("tap");
		// An enemy 10 units away hits once within a second. A giant 9 units on the other side
		// takes 2 more health in 1.2 seconds, and two seconds after that the player is dead.
		Spawn<Enemy>(0, 10);
		play.Run("wait 1");
		Assert.Equal("health 4", Sprite("Health Bar"));
		Spawn<GiantEnemy>(2, -9);
		play.Run("wait 1.2");
		Assert.Equal("health 2", Sprite("Health Bar"));
		play.Run("wait 2");
		Assert.True(Player.isDead && Shown("Game Over"));
		// The bar is read through the player's field, and its sprite shows health 0.
		Assert.Equal("health 0", Player.healthBar.sprite.name);
	}

	[Fact]
	public void AchievementsProgressAndReachGooglePlayAndAreWrittenOnDestroy()
	{
		using Play play = new Play();
		AchievementManager achievements = Find<AchievementManager>("Achievement Manager(Clone)");
		// Progress made before Connect reaches Google Play when Connect runs, as an increment of 2
		// with no unlock.
		achievements.Progress("NUMACH02", 2);
		achievements.Connect();
		Assert.Contains("Google Play stand-in: increment achievement Knife Apprentice by 2", Host.Log);
		Assert.DoesNotContain(Host.Log, line => line.Contains("unlock"));
		// Grenadier needs only 1, so a single step unlocks it.
		achievements.Progress("ONEACH02", 1);
		Assert.Contains("Google Play stand-in: unlock achievement Grenadier", Host.Log);
		// Reset from settings logs the reset-all call.
		Assert.Contains("Google Play stand-in: reset all achievements", play.Run("press Menu Settings Button", "press Reset"));
		play.Relaunch();
		// After a relaunch the file holds 2, 10 and False for Knife Apprentice, and 1, 1 and True
		// for Grenadier.
		Assert.Contains("NUMACH02\t2\t10\tFalse\tKnife Apprentice", File.ReadAllLines(play.AchievementFile));
		Assert.Contains("ONEACH02\t1\t1\tTrue\tGrenadier", File.ReadAllLines(play.AchievementFile));
		Find<AchievementManager>("Achievement Manager(Clone)").Progress("NUMACH02", 1);
		// One more step on top of the loaded 2 logs the total, 3.
		Assert.Contains("3 NUMACH02", Host.Log);
	}

	[Fact]
	public void SavedStateSurvivesARestart()
	{
		using Play play = new Play();
		// Gold starts at 0 and is still 0 after a relaunch.
		Assert.Equal("0", Player.goldText.text);
		play.Relaunch();
		Assert.Equal("0", Player.goldText.text);
		// The tutorial is opened for 0.6 seconds and then left by relaunching.
		play.Run("press Menu Settings Button", "press Start Tutorial", "wait 0.6");
		play.Relaunch();
		play.Run("press Menu Store Button", "press Grenade", "press Menu Store Button", "press Menu Settings Button", "press SFX Volume Down", "press Mus Volume Up");
		play.Relaunch();
		// After a grenade is bought and both volumes are moved, a relaunch keeps 0 gold and 1
		// grenade, and the volumes then read 7 and 9.
		Assert.Equal((0, 1), (Player.gold, Player.grenades));
		play.Run("press Menu Settings Button");
		Assert.Equal(("7", "9"), (Text("SFX Text"), Text("Mus Text")));
		// Closing settings and tapping now goes straight to play, not to the tutorial pages that a
		// first run shows.
		play.Run("press Menu Settings Button", "tap");
		Assert.True(Shown("Game UI"));
	}
}
