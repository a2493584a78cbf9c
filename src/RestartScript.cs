/*
 * Creates one instance of each of four prefabs on Awake, unless an object with the matching clone
 * name already exists. Instantiate gives copies a (Clone) suffix, so objects kept across loads are
 * found and not created twice.
 */
using UnityEngine;

public class RestartScript : MonoBehaviour 
{
	public GameObject restartPrefab;
	public GameObject achManagerPrefab;
	public GameObject gameCenterPrefab;
	public GameObject musicPrefab;

	// Use this for initialization
	void Awake () 
	{
		GameObject restart = GameObject.Find ("Restart(Clone)");

		if (restart == null) {
			Instantiate(restartPrefab);
		}

		GameObject achManager = GameObject.Find ("Achievement Manager(Clone)");
		
		if (achManager == null) {
			Instantiate(achManagerPrefab);
		}

		GameObject gameCenter = GameObject.Find ("Game Center(Clone)");
		
		if (gameCenter == null) {
			Instantiate(gameCenterPrefab);
		}

		GameObject music = GameObject.Find ("Music(Clone)");
		
		if (music == null) {
			Instantiate(musicPrefab);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
