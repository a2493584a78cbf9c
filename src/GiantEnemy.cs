/*
 * Drives a slow enemy that walks toward the player until it is within attackDistance on either
 * side, then stands and starts its attack animation, with a 2 s cooldown between starts. While an
 * attack or a hit reaction is under way the whole Update is skipped, so it neither moves nor
 * turns. isAttacking is cleared by EndAttack or by a new hit; takingDamage is cleared only by
 * EndDamage. DamagePlayer deals two hits when the attack collider touches the player. On death it
 * drops gold and points 6 units below itself once and reports its score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiantEnemy : Character
{
    public GameObject pointPrefab;
    public float speed;
    public int attackDistance;
    public int points = 5;

    [Header("")] public GameObject goldPrefab;
    public BoxCollider2D attackColldier;

    private GameObject player;
    private PlayerMovement playerScript;
    private BoxCollider2D collider2d;
    private ScoreManager score;
    private int enemyAnimationState;
    private bool isAttacking;
    private bool takingDamage;
    private bool canAttack;
    private bool facingRight;
    private bool spawn;
    private Vector3 velocity;

    public override void Start()
    {
        base.Start();
        player = GameObject.Find("Player");
        playerScript = player.GetComponent<PlayerMovement>();
        collider2d = GetComponent<BoxCollider2D>();
        GameObject scoreObject = GameObject.Find("Score Manager");
        score = scoreObject.GetComponent<ScoreManager>();
        enemyAnimationState = (int)AnimState.IDLE;
        ChangeAnimationState(enemyAnimationState);
        velocity = transform.position;
        facingRight = true;
        isAttacking = false;
        takingDamage = false;
        canAttack = true;
        spawn = true;
    }

    public void EndAttack()
    {
        isAttacking = false;
        enemyAnimationState = (int)AnimState.IDLE;
        ChangeAnimationState((int)AnimState.IDLE);
    }

    public void EndDamage()
    {
        takingDamage = false;
    }

    public void DestroyOnDeath()
    {
        Destroy(gameObject);
    }

    public void DamagePlayer()
    {
        Collider2D col = player.GetComponent<Collider2D>();
        if (attackColldier.IsTouching(col))
        {
            player.GetComponent<PlayerController>().TakeHit();
            // Two TakeHit calls cost the player two health per landed attack.
            player.GetComponent<PlayerController>().TakeHit();
            player.GetComponent<PlayerController>().UpdateHealthBar();
        }
    }

    public override void TakeHit()
    {
        takingDamage = true;
        base.TakeHit();
        // Being hit cancels an attack in progress, so EndAttack may never fire for it; the state
        // leaves ATTACKING so the next attack can start.
        isAttacking = false;
        // Recording TAKING_DAMAGE means neither WALKING nor ATTACKING matches afterward, so the
        // next walk or attack branch issues its animation again.
        enemyAnimationState = (int)AnimState.TAKING_DAMAGE;
    }

    private void Update()
    {
        if (!isAttacking && !isDead && !takingDamage)
        {
            // Example: with the player at x 100 and attackDistance 15, the giant walks right while
            // at x 85 or less and walks left at x 115 or more; between them it attacks.
            if (player.transform.position.x - attackDistance >= transform.position.x)
            {
                if (enemyAnimationState != (int)AnimState.WALKING)
                {
                    enemyAnimationState = (int)AnimState.WALKING;
                    ChangeAnimationState((int)AnimState.WALKING);
                }

                if (!facingRight)
                {
                    facingRight = true;
                    transform.localScale = new Vector3(1, 1, 1);
                }

                velocity.x = transform.position.x + speed * Time.deltaTime;
            }
            else if (player.transform.position.x + attackDistance <= transform.position.x)
            {
                if (enemyAnimationState != (int)AnimState.WALKING)
                {
                    enemyAnimationState = (int)AnimState.WALKING;
                    ChangeAnimationState((int)AnimState.WALKING);
                }

                if (facingRight)
                {
                    facingRight = false;
                    transform.localScale = new Vector3(-1, 1, 1);
                }

                velocity.x = transform.position.x - speed * Time.deltaTime;
            }
            else if (canAttack && !playerScript.knifing)
            {
                // The giant holds its x here. During the cooldown no branch runs and velocity.x
                // keeps the position written last frame, so it stands still.
                velocity.x = transform.position.x;
                if (enemyAnimationState != (int)AnimState.ATTACKING)
                {
                    isAttacking = true;
                    enemyAnimationState = (int)AnimState.ATTACKING;
                    ChangeAnimationState((int)AnimState.ATTACKING);
                }

                // The cooldown starts with the attack, so another can begin 2 s later if EndAttack
                // has run by then.
                canAttack = false;
                StartCoroutine(AttackWait());
            }

            transform.position = velocity;
        }
        else if (isDead)
        {
            collider2d.enabled = false;
            if (spawn)
            {
                Vector2 newPos = new Vector2(transform.position.x, transform.position.y - 6);

                Instantiate(goldPrefab, newPos, Quaternion.identity);
                Instantiate(pointPrefab, newPos, Quaternion.identity);
                spawn = false;
                score.UpdateScore("giant", points);
            }


            enemyAnimationState = (int)AnimState.DIEING;
            ChangeAnimationState((int)AnimState.DIEING);
        }
    }

    IEnumerator AttackWait()
    {
        yield return new WaitForSeconds(2f);
        canAttack = true;
    }
}
