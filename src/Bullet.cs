/*
 * Damages enemies a projectile touches, in one of three modes chosen by its flags. A plain round
 * hits one Character and is destroyed. A piercing round hits each one it passes until
 * maxPiercedEnemies is reached. An explosive round spawns the explosion effect, stops and widens
 * its box collider; 0.05 s later it hits every layer-8 object whose collider the widened box
 * touches. Start also arms a 1 s timer that destroys the round in any mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public bool explosive;
	public bool piercing;
	[Header("")]
	public GameObject explosion;
	public float explosionSize = 30f;
	public int maxPiercedEnemies = 3;

	private int piercedEnemies;
	private Rigidbody2D body2D;
	private BoxCollider2D collider2d;
	bool exploded;
	// Use this for initialization
	void Start ()
	{
		collider2d = GetComponent<BoxCollider2D> ();
		body2D = GetComponent<Rigidbody2D> ();
		StartCoroutine (DestroyAfterSeconds ());
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.tag == "Enemy")
		{
			// exploded stops more triggers during the 0.05 s wait from starting another explosion;
			// the enemies they touch take their hit from Explode alone.
			if (explosive && !exploded)
			{
				exploded = true;
				Instantiate (explosion, transform.position, Quaternion.identity);
				GameObject[] enemies = GetEnemies ();
				List<Collider2D> enemyColList = new List<Collider2D> ();
				for (int i = 0; i < enemies.Length; i++)
				{
					enemyColList.Add (enemies [i].GetComponent<Collider2D> ());
				}

				Collider2D[] enemyColliders = enemyColList.ToArray ();
				// Only the width grows: a 0.5-wide box with explosionSize 30 becomes 15 wide,
				// while the height stays the same.
				collider2d.size = new Vector2 (collider2d.size.x * explosionSize, collider2d.size.y);
				StartCoroutine (Explode (enemyColliders));
				// Stopping the round keeps the widened box where the hit happened until Explode
				// checks contacts.
				body2D.velocity = Vector2.zero;
			}
			else if (!explosive)
			{
				Character other = col.GetComponent<Character>();
				if (other != null)
				{
					if (piercing)
					{
						piercedEnemies += 1;
						// Destroy takes effect at the end of the frame, so the enemy that reaches
						// the limit still gets its hit below; with the default 3, the third enemy
						// is hit and the round goes.
						if (piercedEnemies >= maxPiercedEnemies)
							Destroy (gameObject);
					}
					other.TakeHit();
				}
			}

			if (!piercing && !explosive)
			{
				Destroy (gameObject);
			}
		}
	}

	GameObject[] GetEnemies ()
	{
		GameObject[] gos = (GameObject[])FindObjectsOfType (typeof(GameObject));
		List<GameObject> objs = new List<GameObject> ();
		for (int i = 0; i < gos.Length; i++)
		{
			if (gos [i].layer == 8)
				objs.Add (gos [i]);
		}
		if (objs.Count == 0)
		{
			return null;
		}

		return objs.ToArray ();
	}

	IEnumerator Explode (Collider2D[] colArray)
	{
		yield return new WaitForSeconds (.05f);
		for (int i = 0; i < colArray.Length; i++)
		{
			if (collider2d.IsTouching (colArray [i]))
			{
				IDamageable script = colArray [i].GetComponent<IDamageable> ();
				if (script != null)
				{
					script.TakeHit ();
				}
			}
		}
		Destroy (gameObject);
	}

	IEnumerator DestroyAfterSeconds ()
	{
		yield return new WaitForSeconds (1f);
		Destroy (gameObject);
	}
}
