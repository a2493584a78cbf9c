using UnityEngine;

public class Flash : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// A muzzle flash that lasts one tenth of a second.
		Destroy (gameObject, .1f);
	}
	
}
