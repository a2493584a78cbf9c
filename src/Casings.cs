using System;
using UnityEngine;

public class Casings : MonoBehaviour
{
	/// <summary>
	/// Spin added each frame, so how fast it turns depends on frame rate.
	/// </summary>
	float shellRotation;
	Rigidbody2D body2d;
	// Use this for initialization
	void Start ()
	{
		body2d = GetComponent<Rigidbody2D>();
		// A random upward kick with some sideways scatter; the casing goes away after one second.
		float y = UnityEngine.Random.Range (45f, 55f);
		float x = UnityEngine.Random.Range (-20f, 20f);
		shellRotation = UnityEngine.Random.Range (10f, 35f);

		body2d.velocity = new Vector3 (x, y, 0);

		Destroy (gameObject, 1f);
	}

	// Update is called once per frame
	void Update ()
	{
		body2d.rotation += shellRotation;
	}
}
