// Stand-ins for Stan's Assets plug-ins (Android Native: Google Play; iOS Native: Game Center;
// their popups and PreviewScreenUtil). Google Play and Game Center are sign-in services that can't
// be had here: nothing is sent anywhere, each call is written to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
	static T instance;

	public static T Instance => instance ??= new T();

	public static bool IsDestroyed => instance is null;

	internal static void Forget() => instance = null;
}

public enum GPConnectionState
{
	STATE_DISCONNECTED,
	STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
	public int code;

	public bool IsSuccess => code == 0;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public static GPConnectionState State { get; private set; }

	public void Connect() => Connect(null);

	/// <summary>
	/// There is no Google Play here: the stand-in answers that the sign-in succeeded.
	/// </summary>
	public void Connect(string accountName)
	{
		Debug.Log("Google Play stand-in: signed in" + (accountName == null ? "" : " as " + accountName));
		State = GPConnectionState.STATE_CONNECTED;
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
	}

	internal static void Clear()
	{
		ActionConnectionResultReceived = null;
		State = GPConnectionState.STATE_DISCONNECTED;
		Forget();
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<string> ActionOAuthTokenLoaded;
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;

	/// <summary>
	/// No Google account is on this machine, and no token is issued.
	/// </summary>
	public List<string> deviceGoogleAccountList = new List<string>();
	public string loadedAuthToken = string.Empty;

	static void Record(string call) => Debug.Log("Google Play stand-in: " + call);

	public void IncrementAchievement(string achievementName, int numsteps) => Record("increment achievement " + achievementName + " by " + numsteps);

	public void UnlockAchievement(string achievementName) => Record("unlock achievement " + achievementName);

	public void ResetAchievement(string achievementName) => Record("reset achievement " + achievementName);

	public void ResetAllAchievements() => Record("reset all achievements");

	public void ShowLeaderBoardsUI() => Record("show leaderboards");

	public void RetrieveDeviceGoogleAccounts() => ActionAvailableDeviceAccountsLoaded?.Invoke(deviceGoogleAccountList);

	public void LoadToken() => ActionOAuthTokenLoaded?.Invoke(loadedAuthToken);

	internal static void Clear()
	{
		ActionOAuthTokenLoaded = null;
		ActionAvailableDeviceAccountsLoaded = null;
		Forget();
	}
}

public enum AndroidDialogResult
{
	YES,
	NO
}

public class AndroidDialog
{
#pragma warning disable CS0067 // nobody answers a dialog here
	public event Action<AndroidDialogResult> ActionComplete;
#pragma warning restore CS0067

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		Debug.Log("Android dialog: " + title + ": " + message + " [" + yes + "] [" + no + "]");
		return new AndroidDialog();
	}
}

public static class AN_PoupsProxy
{
	public static void showMessage(string title, string message) => Debug.Log("Android popup: " + title + ": " + message);
}

public class ISN_Result
{
	public bool IsSucceeded;
}

public static class GameCenterManager
{
	public static event Action<ISN_Result> OnAuthFinished;

	/// <summary>
	/// There is no Game Center here: authentication fails.
	/// </summary>
	public static void init()
	{
		Debug.Log("Game Center stand-in: authentication failed");
		OnAuthFinished?.Invoke(new ISN_Result());
	}

	internal static void Clear() => OnAuthFinished = null;
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message) => Debug.Log("iOS popup: " + title + ": " + message);
}

public static class PreviewScreenUtil
{
	/// <summary>
	/// The bounds of the object's sprite (or UI image) in screen pixels, through the main camera.
	/// </summary>
	public static Rect getObjectBounds(GameObject go)
	{
		Camera camera = Camera.main;
		Vector3 scale = go.transform.lossyScale, offset = go.transform.position - camera.transform.position;
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		Vector2 size = sprite is null ? go.GetComponent<UnityEngine.UI.Image>().sprite.size : sprite.sprite.size;
		float width = size.x * Math.Abs(scale.x) * camera.PixelsPerUnit, height = size.y * Math.Abs(scale.y) * camera.PixelsPerUnit;
		return new Rect(Screen.width / 2f + offset.x * camera.PixelsPerUnit - width / 2, Screen.height / 2f + offset.y * camera.PixelsPerUnit - height / 2, width, height);
	}
}
