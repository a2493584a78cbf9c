/*
 * Throws a grenade from the player and blows it up after it falls to y -15. Start launches it up
 * and forward in the player's facing direction, and any collision stops it. Once low enough, two
 * timers run from the same moment. At 1.3 s the explosion effect appears at five times scale with
 * its sound; at 1.5 s the layer-8 colliders are gathered and checked 0.05 s later against
 * collider2d. Touching enemies take three hits each and the player one, then the grenade is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Grenade : MonoBehaviour
{
    public GameObject explosion;
    public Collider2D collider2d;

    private float grenadeRotation;
    private Rigidbody2D body2d;
    private PlayerController player;
    private Collider2D playerCollider;
    private AudioSource source;
    private bool exploded;

    // Use this for initialization
    void Start()
    {
        body2d = GetComponent<Rigidbody2D>();
        source = GetComponent<AudioSource>();
        player = GameObject.Find("Player").GetComponent<PlayerController>();
        playerCollider = GameObject.Find("Player").GetComponent<Collider2D>();
        float y = Random.Range(40f, 45f);
        // Example: a player facing left gets x between -35 and -30, with y between 40 and 45
        // upward either way.
        float x = Random.Range(30f, 35f);

        if (!player.facingRight)
        {
            x *= -1;
        }

        body2d.velocity = new Vector3(x, y, 0);
    }

    void Update()
    {
        // exploded keeps the timers from being started again on later frames while the grenade
        // stays low.
        if (transform.position.y <= -15 && !exploded)
        {
            exploded = true;
            StartCoroutine(Explode());
            StartCoroutine(ExplodeAnimation());
        }
    }

    IEnumerator ExplodeAnimation()
    {
        yield return new WaitForSeconds(1.3f);
        GameObject explClone = Instantiate(explosion, transform.position, Quaternion.identity) as GameObject;
        explClone.transform.localScale = new Vector3(5, 5, 5);
        source.Play();
    }

    IEnumerator Explode()
    {
        yield return new WaitForSeconds(1.5f);
        GameObject[] enemies = GetEnemies();
        List<Collider2D> enemyColList = new List<Collider2D>();
        // GetEnemies returns null when no layer-8 object exists; the empty array then skips the
        // enemy loop.
        if (enemies != null)
        {
            for (int i = 0; i < enemies.Length; i++)
            {
                enemyColList.Add(enemies[i].GetComponent<Collider2D>());
            }
        }

        Collider2D[] enemyColliders = enemyColList.ToArray();
        StartCoroutine(ExplodeGrenade(enemyColliders));
    }

    IEnumerator ExplodeGrenade(Collider2D[] colArray)
    {
        yield return new WaitForSeconds(.05f);
        for (int i = 0; i < colArray.Length; i++)
        {
            if (collider2d.IsTouching(colArray[i]))
            {
                IDamageable script = colArray[i].GetComponent<IDamageable>();
                if (script != null)
                {
                    script.TakeHit();
                    script.TakeHit();
                    script.TakeHit();
                }
            }
        }

        // The player collider is checked apart from the enemy list, so a nearby player takes one
        // hit and the health bar is refreshed.
        if (collider2d.IsTouching(playerCollider))
        {
            IDamageable script = playerCollider.GetComponent<IDamageable>();
            if (script != null)
            {
                script.TakeHit();
                player.UpdateHealthBar();
            }
        }

        Destroy(gameObject);
    }

    GameObject[] GetEnemies()
    {
        GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
        List<GameObject> objs = new List<GameObject>();
        for (int i = 0; i < gos.Length; i++)
        {
            if (gos[i].layer == 8)
                objs.Add(gos[i]);
        }

        if (objs.Count == 0)
        {
            return null;
        }

        return objs.ToArray();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        body2d.velocity = Vector2.zero;
    }
}
