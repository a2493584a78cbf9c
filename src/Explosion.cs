/*
 * Removes its game object 0.4 seconds after it starts.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

    void Start()
    {
        Destroy(gameObject, 0.4f);
    }
}
