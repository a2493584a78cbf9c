/*
 * Keeps its object across scene loads and subscribes to the Game Center authentication result
 * before calling init. A popup appears when authentication fails.
 */
using UnityEngine;


//--------------------------------------
//  INITIALIZE
//--------------------------------------

public class GameCenter : MonoBehaviour {


	void Awake() {
		DontDestroyOnLoad(gameObject);   

		GameCenterManager.OnAuthFinished += OnAuthFinished;
		GameCenterManager.init();
	}

	void OnAuthFinished (ISN_Result res)  {
		if(!res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed. Please check your internet");
		}
	}





}
