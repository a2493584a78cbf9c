/*
 * Kept across scene loads; Awake clears playOnLoad once, when the object is created.
 */
using UnityEngine;

public class RestartVariables : MonoBehaviour 
{
	public bool playOnLoad, tutorial = true;
	// Use this for initialization
	void Awake () 
	{
		DontDestroyOnLoad (transform.gameObject);
		playOnLoad = false;
	}
}
