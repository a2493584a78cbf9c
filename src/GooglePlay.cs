/*
 * On wake, connects to Google Play services and keeps its object across scene loads. It subscribes
 * to the connection, token and device-account events before calling Connect, so the results arrive
 * at its handlers. A connection result sets the auth flag and is logged. Loaded accounts are
 * listed in a dialog whose YES choice reconnects with the first account, and a loaded token is
 * shown in a popup. OnDestroy unsubscribes from each event source whose singleton still exists.
 */
using UnityEngine;
using System.Collections.Generic;


public class GooglePlay : MonoBehaviour {


	private bool auth = false;
	
	void Awake() {
		DontDestroyOnLoad(gameObject);   

		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;

		SA_Singleton<GooglePlayConnection>.Instance.Connect ();

	}


	
	/// <summary>
	/// Requests the device's Google accounts; the list arrives through
	/// ActionAvailableDeviceAccountsLoaded, which shows the dialog.
	/// </summary>
	private void GetAccs() {
		SA_Singleton<GooglePlayManager>.Instance.RetrieveDeviceGoogleAccounts();
	}
	
	/// <summary>
	/// Requests the OAuth token; the result arrives through ActionOAuthTokenLoaded, which shows it
	/// in a popup.
	/// </summary>
	private void RetrieveToken() {
		SA_Singleton<GooglePlayManager>.Instance.LoadToken();
	}
	
	//--------------------------------------
	// Events
	//--------------------------------------
	
	void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			print("Connected!");
			Debug.Log("Connected!");
			auth = true;
		} else {
			print("Connection failed with code: " + result.code.ToString());
			Debug.Log("Connection failed with code: " + result.code.ToString());
		}
	}
	
	private void ActionAvailableDeviceAccountsLoaded(List<string> accounts) {
		string text = "Device contains following google accounts:" + "\n";
		// The text is built from the manager's deviceGoogleAccountList, not from the accounts
		// parameter.
		foreach(string acc in SA_Singleton<GooglePlayManager>.Instance.deviceGoogleAccountList) {
			text+= acc + "\n";
		}
		
		// The YES choice signs in with the first listed account, when there is one.
		AndroidDialog dialog = AndroidDialog.Create("Accounts Loaded", text, "Sign With Fitst one", "Do Nothing");
		dialog.ActionComplete += SignDialogComplete;
	}

	void SignDialogComplete (AndroidDialogResult res) {
		// The Count check keeps index 0 valid, so an empty list does nothing even on YES.
		if(res == AndroidDialogResult.YES && SA_Singleton<GooglePlayManager>.Instance.deviceGoogleAccountList.Count > 0) {
			SA_Singleton<GooglePlayConnection>.Instance.Connect(SA_Singleton<GooglePlayManager>.Instance.deviceGoogleAccountList[0]);
		}
	}
	
	private void ActionOAuthTokenLoaded(string token) {
		AN_PoupsProxy.showMessage("Token Loaded", SA_Singleton<GooglePlayManager>.Instance.loadedAuthToken);
	}
	
	//--------------------------------------
	//  CLEANING
	//--------------------------------------
	public void OnDestroy() {
		if(!SA_Singleton<GooglePlayConnection>.IsDestroyed) {
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		}
		if(!SA_Singleton<GooglePlayManager>.IsDestroyed) {
			GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
			GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;
		}
	}
}
