/*
 * Removes its game object destroyTime seconds after it starts, which is half a second by default.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour {

    public float destroyTime = 0.5f;

    void Start()
    {
        Destroy(gameObject, destroyTime);
    }
	
}
