/*
 * Tests of the game's rules, run against live game state. Each test opens a Play, usually a
 * Veteran past the first-run tutorial, and drives it with Run commands such as tap, press, wait
 * and hold. It then reads the scene back through Play's static finders. Values a test needs, such
 * as gold, grenades or owned rounds, are seeded through Relaunch, which writes PlayerPrefs before
 * restarting. Every test shares global scene and preference state, so they run one at a time, and
 * each using disposes its Play to quit and delete the temporary folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The placement, scaling and animation helpers, and the rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void ScreenPlacementPutsAnObjectAtEachAnchorInsetByPixels()
	{
		using Play play = Veteran();
		GameObject logo = GameObject.Find("Menu Logo");
		// Expected positions are offsets from the camera, so the checks hold wherever the camera
		// sits.
		Vector3 camera = Camera.main.transform.position;
		// 1920 x 1080 pixels show 40 units of height: 27 pixels a unit.
		float left = -860 / 27f, middle = 100 / 27f, right = 860 / 27f, upper = 490 / 27f, centre = -50 / 27f, lower = -490 / 27f;
		// Each offset is half the screen minus the inset. For UpperLeft, x is 960 - 100 = 860
		// pixels left and y is 540 - 50 = 490 pixels up, or about 31.85 and 18.15 units.
		var anchors = new (ScreenPosition anchor, float x, float y)[]
		{
			(ScreenPosition.UpperLeft, left, upper), (ScreenPosition.UpperMiddle, middle, upper), (ScreenPosition.UpperRight, right, upper),
			(ScreenPosition.Left, left, centre), (ScreenPosition.Middle, middle, centre), (ScreenPosition.Right, right, centre),
			(ScreenPosition.LowerLeft, left, lower), (ScreenPosition.LowerMiddle, middle, lower), (ScreenPosition.LowerRight, right, lower),
		};
		foreach (var (anchor, x, y) in anchors)
		{
			// The same logo is placed again each pass, so each placement only needs to overwrite
			// the last.
			logo.ScreenPlacement(anchor, new Vector2(100, 50));
			Assert.Equal(camera.x + x, logo.transform.position.x, 3);
			Assert.Equal(camera.y + y, logo.transform.position.y, 3);
			// Depth is expected at 0 whatever the camera's z is.
			Assert.Equal(0, logo.transform.position.z, 3);
		}
	}

	[Fact]
	public void XScaleModifayerScalesToAPercentOfTheScreenAndCanOnlyScaleDown()
	{
		using Play play = Veteran();
		GameObject logo = GameObject.Find("Menu Logo");
		XScaleModifayer scaler = logo.GetComponent<XScaleModifayer>();
		scaler.scaleDownOnly = true;
		scaler.XMaxSize = 80;
		scaler.Calculate();
		// With scaleDownOnly, 80 percent would be 1536 of 1920 pixels, a growth, so the expected
		// width stays at 768.
		Assert.Equal(768, PreviewScreenUtil.getObjectBounds(logo).width, 1);
		scaler.XMaxSize = 20;
		scaler.Calculate();
		// 20 percent of 1920 is 384, which is smaller, so the scale-down applies.
		Assert.Equal(384, PreviewScreenUtil.getObjectBounds(logo).width, 1);
		scaler.scaleDownOnly = false;
		scaler.XMaxSize = 50;
		scaler.Calculate();
		// With the limit off, 50 percent reaches 960 pixels, wider than the 768 seen before.
		Assert.Equal(960, PreviewScreenUtil.getObjectBounds(logo).width, 1);
	}

	[Fact]
	public void UIAnimationRepeatsItsFramesAndASinglePlayHidesTheObject()
	{
		using Play play = Veteran();
		// Twelve samples 0.05 s apart cover 0.6 s. Four distinct sprites, with logo 0 seen at
		// least twice, show the frames wrapping round.
		string[] frames = Enumerable.Range(0, 12).Select(_ => play.Run("wait 0.05") + Sprite("Menu Logo")).ToArray();
		Assert.Equal(new[] { "logo 0", "logo 1", "logo 2", "logo 3" }, frames.Distinct().OrderBy(f => f));
		Assert.True(frames.Count(f => f == "logo 0") >= 2);

		// 20 gold is expected to buy a grenade, and its Bought popup must be gone by 0.6 s.
		play.Relaunch(("Gold", 20));
		play.Run("press Menu Store Button", "press Grenade", "wait 0.2");
		Assert.True(Shown("Bought"));
		play.Run("wait 0.4");
		Assert.False(Shown("Bought"));

		play.Run("press Grenade", "press Menu Store Button", "press Menu Store Button", "wait 0.6");
		Assert.False(Shown("Bought"));
	}

	[Fact]
	public void StoreRefusesWithoutGoldBesideOwnedRoundsAndPastThreeGrenades()
	{
		using Play play = Veteran();
		// A Veteran seeds no gold, so only the gold refusal may show.
		play.Run("press Menu Store Button", "press Grenade");
		Assert.True(Shown("Not Enough Gold") && !Shown("Own Too Much"));
		play.Run("wait 1.1");
		Assert.False(Shown("Not Enough Gold"));

		// 60 gold and 3 grenades. Only explosive rounds are charged (60 to 45); piercing is then
		// refused as owning too much, and so is a fourth grenade.
		play.Relaunch(("Gold", 60), ("Grenades", 3));
		play.Run("press Menu Store Button", "press Explosive Rounds", "press Piercing Rounds");
		Assert.True(Shown("Own Too Much") && !Shown("Not Enough Gold"));
		play.Run("wait 1.1", "press Grenade");
		Assert.True(Shown("Own Too Much"));
		Assert.Equal((45, true, false, 3), (Player.gold, Player.hasExplosiveRounds, Player.hasPiercingRounds, Player.grenades));
	}

	[Fact]
	public void VolumeStaysBetweenZeroAndTenWithA45DecibelStepAtTheBottom()
	{
		using Play play = Veteran();
		// Three presses are expected to end at the ceiling of 10.
		play.Run("press Menu Settings Button", "press SFX Volume Up", "press SFX Volume Up", "press SFX Volume Up");
		Assert.Equal("10", Text("SFX Text"));
		play.Run(Enumerable.Repeat("press SFX Volume Down", 9).ToArray());
		// Nine presses down from 10 leave level 1, which maps to -35 dB.
		Assert.Equal(-35, Volume());
		play.Run("press SFX Volume Down", "press SFX Volume Down");
		// The first press reaches 0 and the second is held there. Level 0 gives -80 dB, 45 below
		// level 1.
		Assert.Equal(("0", -80f), (Text("SFX Text"), Volume()));
		play.Run("press SFX Volume Up");
		// The saved sfxLvl is expected to match the mixer value.
		Assert.Equal(("1", -35f, -35f), (Text("SFX Text"), Volume(), PlayerPrefs.GetFloat("sfxLvl")));
	}

	/// <summary>
	/// Reads the SoundEffectsVol parameter exposed by the Menu mixer; the bool returned by GetFloat
	/// is ignored.
	/// </summary>
	static float Volume()
	{
		Find<MenuScriptRefactor>("Menu").masterMixer.GetFloat("SoundEffectsVol", out float volume);
		return volume;
	}

	[Fact]
	public void WavesRiseOneAFrameAtTheirScoresAndShortenTheSpawnTime()
	{
		using Play play = Veteran();
		play.Run("tap");
		ScoreManager score = Find<ScoreManager>("Score Manager");
		EnemyManager manager = Find<EnemyManager>("Enemy Manager");
		// 34 points stay in wave 1, and one more point (35) reaches wave 2 with a 2.5 s spawn
		// time.
		score.UpdateScore("normal", 34);
		play.Run("wait 0.02");
		Assert.Equal("1", Text("Wave Counter"));
		score.UpdateScore("normal", 1);
		play.Run("wait 0.02");
		Assert.Equal(("2", 2.5f), (Text("Wave Counter"), manager.spawnEnemyTime));
		// 225 points pass several thresholds at once, yet each 0.02 s wait advances only one wave,
		// and the spawn time drops by 0.5 per wave from wave 4.
		score.UpdateScore("normal", 190);
		play.Run("wait 0.02");
		Assert.Equal(("3", 2.5f), (Text("Wave Counter"), manager.spawnEnemyTime));
		play.Run("wait 0.02");
		Assert.Equal(("4", 2f), (Text("Wave Counter"), manager.spawnEnemyTime));
		play.Run("wait 0.02");
		Assert.Equal(("5", 1.5f, "WAVE 5"), (Text("Wave Counter"), manager.spawnEnemyTime, Text("Wave Text")));
	}

	[Fact]
	public void SpawnsAndDropsStayWithinTheirRolls()
	{
		using Play play = Veteran();
		play.Run("tap");
		HashSet<double> offsets = new HashSet<double>();
		for (int i = 0; i < 40; i++)
		{
			play.Run("wait 0.5");
			foreach (GameObject effect in All("Spawn Effect(Clone)"))
				offsets.Add(System.Math.Round(effect.transform.position.x - PlayerX));
		}
		// Rounded spawn offsets must come from this set, which contains neither 0 nor 20.
		Assert.Subset(new HashSet<double> { -80, -60, -40, -20, 40, 60, 80, 100 }, offsets);
		Assert.NotEmpty(offsets);
		Assert.Empty(All("FastEnemy(Clone)").Concat(All("GiantEnemy(Clone)")));

		// Thirty enemies are placed 500 to 1080 units left, away from normal play. Three hits each
		// are expected to kill them.
		Enemy[] enemies = Enumerable.Range(0, 30).Select(i => Spawn<Enemy>(0, -500 - 20 * i)).ToArray();
		play.Run("wait 0.02");
		foreach (Enemy enemy in enemies)
			for (int hit = 0; hit < 3; hit++)
				enemy.TakeHit();
		play.Run("wait 0.1");
		// Only drops left of PlayerX - 400 are counted, which keeps out drops near the player.
		GameObject[] drops = All("Ammo Box(Clone)").Concat(All("Gold Coin(Clone)")).Where(d => d.transform.position.x < PlayerX - 400).ToArray();
		Assert.All(drops, d => Assert.Contains(enemies, e => e.transform.position.x == d.transform.position.x));
		// Distinct x values mean no enemy dropped more than one item.
		Assert.Equal(drops.Length, drops.Select(d => d.transform.position.x).Distinct().Count());
		Assert.Equal(30, All("+5 Points(Clone)").Count(p => p.transform.position.x < PlayerX - 400));
	}

	[Fact]
	public void PiercingRoundHitsThreeEnemiesAndStopsAtTheThird()
	{
		using Play play = Veteran(("Piercing Rounds", 1));
		play.Run("tap", "press Spec Ammo Button");
		// Enemies sit 7 units apart. The piercing round lowers the first three to 1 and leaves the
		// fourth at 2.
		Enemy[] enemies = new[] { 12, 19, 26, 33 }.Select(dx => Spawn<Enemy>(0, dx)).ToArray();
		play.Run("press A Button", "wait 0.3");
		Assert.Equal(new[] { 1, 1, 1, 2 }, enemies.Select(e => e.health));
		Assert.Empty(All("Bullet(Clone)"));
	}

	[Fact]
	public void FastEnemyHitsInPassingAndGiantHitsForTwo()
	{
		using Play play = Veteran();
		play.Run("tap");
		FastEnemy fast = Spawn<FastEnemy>(1, -30);
		GiantEnemy giant = Spawn<GiantEnemy>(2, 10);
		play.Run("wait 1.5");
		Assert.Equal(1, Player.health);
		play.Run("hold A Button 3");
		Assert.True(giant.isDead);
		// The giant is placed at y -6, but its coin is expected at -12.
		Assert.Equal(-12, Assert.Single(All("Gold Coin(Clone)")).transform.position.y);
		play.Run("wait 1");
		// A destroyed Unity object compares equal to null.
		Assert.True(fast == null);
		Assert.Empty(All("Ammo Box(Clone)"));

		fast = Spawn<FastEnemy>(1, 40);
		play.Run("wait 0.02");
		fast.TakeHit();
		play.Run("wait 0.02");
		// One hit is expected to kill the fast enemy and drop a single ammo box at its x.
		Assert.Single(All("Ammo Box(Clone)"), a => a.transform.position.x == fast.transform.position.x);
	}

	[Fact]
	public void AchievementResetTouchesOnlyUnfinishedOnesAndTheFileReadsBack()
	{
		using Play play = new Play();
		AchievementManager achievements = Find<AchievementManager>("Achievement Manager(Clone)");
		// Knife Master is expected to be reset after partial progress, while Piercing Rounds is
		// expected not to be.
		achievements.Progress("NUMACH03", 4);
		achievements.Progress("ONEACH03", 1);
		achievements.Reset("NUMACH03");
		achievements.Reset("ONEACH03");
		Assert.Contains("Google Play stand-in: reset achievement Knife Master", Host.Log);
		Assert.DoesNotContain("Google Play stand-in: reset achievement Piercing Rounds", Host.Log);
		// The relaunch makes the achievement file be written and read back.
		play.Relaunch();
		string[][] written = File.ReadAllLines(play.AchievementFile).Select(l => l.Split('\t')).ToArray();
		// Ids in the written file's first column must match the bundled resource file in order.
		Assert.Equal(File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "achievements.txt")).Select(l => l.Split('\t')[0]), written.Select(f => f[0]));
		Assert.Equal(new[] { "0", "10", "False" }, written[0][1..4]);
		Assert.Equal(new[] { "0", "50", "False" }, written[1][1..4]);
		Assert.Equal(new[] { "1", "1", "True" }, written[3][1..4]);
	}
}
