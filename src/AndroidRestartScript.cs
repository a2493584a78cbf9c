using UnityEngine;

public class AndroidRestartScript : MonoBehaviour {
    
    //This script is attached to all sensitive managers/objects within the game and will prefab them if they do not already exist within the scene.
    //This is implemenned to allow for easy testing, while maintaining the ability to play the gmae from any point during production.
    
    public GameObject restartPrefab;
    public GameObject achManagerPrefab;
    public GameObject googlePlayPrefab;
    public GameObject musicPrefab;
    
	/// <summary>
	/// Instantiated prefabs are named with a "(Clone)" suffix. Each manager is therefore created
	/// only if no earlier instance exists. These names must match the prefab names, and Find sees
	/// only active objects.
	/// </summary>
	void Awake () {
        GameObject restart = GameObject.Find("Restart(Clone)");
        if (restart == null)
        {
            Instantiate(restartPrefab);
        }
        GameObject achManager = GameObject.Find("Achievement Manager(Clone)");
        if (achManager == null)
        {
            Instantiate(achManagerPrefab);
        }
        GameObject googlePlay = GameObject.Find("Google Play(Clone)");
        if(googlePlay == null)
        {
            Instantiate(googlePlayPrefab);
        }
        GameObject music = GameObject.Find("Music(Clone)");
        if(music == null)
        {
            Instantiate(musicPrefab);
        }
	}
	
	void Update () {
	
	}
}
