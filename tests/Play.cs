using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started through the example, with its own saved preferences and streaming assets.
/// </summary>
public sealed class Play : IDisposable
{
	readonly string folder = Directory.CreateTempSubdirectory("game").FullName;
	readonly bool ios;

	public Play(bool ios = false)
	{
		this.ios = ios;
		Launch();
	}

	/// <summary>
	/// A second launch: the first one's tap started the tutorial, which clears the first-run flag.
	/// </summary>
	public static Play Veteran(params (string key, int value)[] saved)
	{
		Play play = new Play();
		play.Run("tap");
		play.Relaunch(saved);
		return play;
	}

	void Launch()
	{
		Host.Output = null;
		Program.Start(ios, Path.Combine(folder, "prefs.txt"), Path.Combine(folder, "StreamingAssets"));
	}

	/// <summary>
	/// Quits and starts again, with the given values saved as an earlier session would have.
	/// </summary>
	public void Relaunch(params (string key, int value)[] saved)
	{
		foreach (var (key, value) in saved)
			PlayerPrefs.SetInt(key, value);
		Host.Quit();
		Launch();
	}

	public string Run(params string[] commands) => string.Join("\n", commands.Select(Program.Run));

	public string AchievementFile => Path.Combine(folder, "StreamingAssets", "achievements.txt");

	public void Dispose()
	{
		Host.Quit();
		Directory.Delete(folder, true);
	}

	public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public static bool Shown(string name) => GameObject.Find(name) != null;

	public static string Text(string name) => Find<Text>(name).text;

	public static string Sprite(string name) => Find<Image>(name).sprite.name;

	public static GameObject[] All(string name) => ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))).Where(g => g.name == name).ToArray();

	public static PlayerController Player => Find<PlayerController>("Player");

	public static float PlayerX => Player.transform.position.x;

	/// <summary>
	/// One of the enemy manager's enemies (0 Enemy, 1 FastEnemy, 2 GiantEnemy) placed dx from the
	/// player, as the manager places them.
	/// </summary>
	public static T Spawn<T>(int kind, float dx)
	{
		EnemyManager manager = Find<EnemyManager>("Enemy Manager");
		GameObject enemy = (GameObject)UnityEngine.Object.Instantiate(manager.enemy[kind], new Vector3(PlayerX + dx, kind == 2 ? -6 : -12, 0), Quaternion.identity);
		enemy.transform.parent = manager.transform;
		return enemy.GetComponent<T>();
	}

	/// <summary>
	/// A prefab that the first enemy kind drops, placed on the player.
	/// </summary>
	public static void Drop(Func<Enemy, GameObject> prefab)
	{
		UnityEngine.Object.Instantiate(prefab(Find<EnemyManager>("Enemy Manager").enemy[0].GetComponent<Enemy>()), Player.transform.position, Quaternion.identity);
	}
}
