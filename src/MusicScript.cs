using UnityEngine;

/// <summary>
/// Keeps the music object alive across scene reloads; RestartScript only creates it when none is
/// found.
/// </summary>
public class MusicScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad (transform.gameObject);
	}
}
