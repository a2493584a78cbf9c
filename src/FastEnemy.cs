/*
 * Runs an enemy that charges straight through the player's position and never turns. At its first
 * Update it picks the direction toward the player, then moves that way at speed units per second.
 * It strikes whenever the player is within attackDistance ahead of it or already behind it, with a
 * 1 s cooldown per strike. It removes itself once it gets more than 120 units past the player on
 * either side. When the Character base marks it dead, it stops, drops its point and ammo prefabs
 * once, reports its score and holds the dying animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FastEnemy : Character
{
    public GameObject pointPrefab;
    public float speed;
    public int attackDistance;
    public int points = 5;
    private int destroyDistance = 120;

    [Header("")] public GameObject ammoPrefab;
    public BoxCollider2D attackColldier;

    private GameObject player;
    private PlayerMovement playerScript;
    private BoxCollider2D collider2d;
    private ScoreManager score;
    private int enemyAnimationState;
    private bool canAttack;
    private bool facingRight;
    private bool spawn;
    private Vector3 velocity;
    private bool directionSet;
    private bool runningRight;

    public override void Start()
    {
        base.Start();
        player = GameObject.Find("Player");
        playerScript = player.GetComponent<PlayerMovement>();
        collider2d = GetComponent<BoxCollider2D>();
        GameObject scoreObject = GameObject.Find("Score Manager");
        score = scoreObject.GetComponent<ScoreManager>();
        enemyAnimationState = (int)AnimState.WALKING;
        ChangeAnimationState(enemyAnimationState);
        velocity = transform.position;
        facingRight = true;
        canAttack = true;
        spawn = true;
        directionSet = false;
        runningRight = true;
    }

    public void DestroyFastOnDeath()
    {
        Destroy(gameObject);
    }

    public override void TakeHit()
    {
        base.TakeHit();
    }

    private void Update()
    {
        if (!isDead)
        {
            // Destroy takes effect at the end of the frame, so an enemy removed here never reaches
            // the death branch below and gives no drops or score.
            if (transform.position.x >= player.transform.position.x + destroyDistance)
            {
                DestroyFastOnDeath();
                isDead = true;
            }
            else if (transform.position.x <= player.transform.position.x - destroyDistance)
            {
                DestroyFastOnDeath();
                isDead = true;
            }

            // directionSet makes this choice once; only the leftward case flips the sprite, by a
            // negative x scale.
            if (player.transform.position.x >= transform.position.x && !directionSet)
            {
                directionSet = true;
                runningRight = true;
            }
            else if (player.transform.position.x <= transform.position.x && !directionSet)
            {
                directionSet = true;
                runningRight = false;
                transform.localScale = new Vector3(-1, 1, 1);
            }

            if (runningRight)
            {
                // velocity starts as the spawn position and only its x changes, so y and z stay at
                // their spawn values; with speed 40 and a 0.02 s frame the enemy moves 0.8 units.
                velocity.x = transform.position.x + speed * Time.deltaTime;
            }
            else
            {
                velocity.x = transform.position.x - speed * Time.deltaTime;
            }

            if (canAttack)
            {
                // Example: with the player at x 50 and attackDistance 10, a rightward runner
                // starts striking once it reaches x 40. No strike starts while the player is
                // knifing.
                if ((player.transform.position.x - attackDistance <= transform.position.x) && runningRight)
                {
                    if (!playerScript.knifing)
                    {
                        DamagePlayer();
                        StartCoroutine(AttackWait());
                    }
                }
                else if ((player.transform.position.x + attackDistance >= transform.position.x) && !runningRight &&
                         !playerScript.knifing)
                {
                    DamagePlayer();
                    StartCoroutine(AttackWait());
                }
            }

            transform.position = velocity;
        }
        else
        {
            collider2d.enabled = false;
            if (spawn)
            {
                Instantiate(pointPrefab, transform.position, Quaternion.identity);
                Instantiate(ammoPrefab, transform.position, Quaternion.identity);
                spawn = false;
                score.UpdateScore("fast", points);
            }


            enemyAnimationState = (int)AnimState.DIEING;
            ChangeAnimationState((int)AnimState.DIEING);
        }
    }

    void DamagePlayer()
    {
        // The cooldown starts even when the attack collider misses, so a miss also costs a second.
        canAttack = false;
        Collider2D col = player.GetComponent<Collider2D>();
        if (attackColldier.IsTouching(col))
        {
            player.GetComponent<PlayerController>().TakeHit();
            player.GetComponent<PlayerController>().UpdateHealthBar();
        }
    }

    IEnumerator AttackWait()
    {
        yield return new WaitForSeconds(1f);
        canAttack = true;
    }
}
