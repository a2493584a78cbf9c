/*
 * Melee enemy that walks toward the player, stops within attackDistance to attack, and on death
 * drops a point marker, sometimes ammo or gold, and adds to the score. Update runs the movement
 * and attack logic only while no attack, hit reaction or death is in progress. EndAttack,
 * EndDamage, DamagePlayer and DestroyOnDeath are public and clear those states or act on them from
 * outside Update. Hits go through the overridden TakeHit and the health rules of Character.
 */
using UnityEngine;
using System.Collections;
using System;

public class Enemy : Character{

    public int points = 5;
    public GameObject pointPrefab;
    public float speed;
    public int attackDistance;
    
    [Header("")]
    public GameObject ammoPrefab;
    public GameObject goldPrefab;
    public BoxCollider2D attackColldier;

    private GameObject player;
    private PlayerMovement playerScript;
    private BoxCollider2D collider2d;

    private ScoreManager score;

    /// <summary>
    /// Last state sent to the Animator, so walking is sent again only when the state changes.
    /// </summary>
    private int enemyAnimationState;
    private bool isAttacking;
    private bool takingDamage;
    /// <summary>
    /// Attack cooldown: cleared when an attack starts and set again by AttackWait two seconds
    /// later.
    /// </summary>
    private bool canAttack;
    private bool facingRight;
    /// <summary>
    /// True until the death drops and score have been granted once.
    /// </summary>
    private bool spawn;
    
    /// <summary>
    /// Holds the next position, not a velocity. Starting from the current position keeps y and z
    /// unchanged while only x is rewritten.
    /// </summary>
    private Vector3 velocity;

    public override void Start()
    {
        base.Start();
        player = GameObject.Find("Player");
        playerScript = player.GetComponent<PlayerMovement>();        
        collider2d = GetComponent<BoxCollider2D>();

        GameObject scoreManager = GameObject.Find("Score Manager");
        score = scoreManager.GetComponent<ScoreManager>();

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
        Collider2D playerCollider = player.GetComponent<Collider2D>();
        // Damage lands only if the attack collider overlaps the player's collider at the moment
        // this is called.
        if (attackColldier.IsTouching(playerCollider))
        {
			player.GetComponent<PlayerController>().TakeHit();
			player.GetComponent<PlayerController>().UpdateHealthBar();
        }
    }

    public override void TakeHit()
    {
        // Set before base.TakeHit so Update stops moving until EndDamage runs. Clearing
        // isAttacking afterwards cancels an attack in progress, and the state leaves ATTACKING so
        // the next attack can start.
        takingDamage = true;
        base.TakeHit();
        isAttacking = false;
        enemyAnimationState = (int)AnimState.TAKING_DAMAGE;
    }

	void Update () {
        if (!isAttacking && !isDead && !takingDamage)
        {
            // Example: player at x 10 with attackDistance 2. An enemy at 7 walks right because 8
            // is at least 7, one at 13 walks left, and anywhere strictly between 8 and 12 is in
            // attack range.
            if (player.transform.position.x - attackDistance >= transform.position.x) // Player is to the right
            {
                if (enemyAnimationState != (int)AnimState.WALKING)
                {
                    enemyAnimationState = (int)AnimState.WALKING;
                    ChangeAnimationState((int)AnimState.WALKING);
                }
                if(!facingRight)
                {
                    facingRight = true;
                    transform.localScale = new Vector3(1, 1, 1);
                }
                  
                velocity.x = transform.position.x + speed * Time.deltaTime;
            }

            else if (player.transform.position.x + attackDistance <= transform.position.x) // Player is to the left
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

            else
            {
                // An attack starts only when the cooldown has run out and the player is not
                // knifing. Setting isAttacking halts Update's movement until EndAttack or a hit
                // clears it.
                if(canAttack && !playerScript.knifing)
                {
                    velocity.x = transform.position.x;

                    if(enemyAnimationState != (int)AnimState.ATTACKING)
                    {
                        isAttacking = true;
                        enemyAnimationState = (int)AnimState.ATTACKING;

                        ChangeAnimationState((int)AnimState.ATTACKING);
                    }
                    canAttack = false;
                    StartCoroutine(AttackWait());
                }
            }

            transform.position = velocity;
        }
        else if (isDead)
        {
            collider2d.enabled = false;
            // The roll is 1 to 10: 7 to 10 drops ammo, 1 drops gold and 2 to 6 drops nothing,
            // which is 40, 10 and 50 percent.
            if (spawn)
            {
                Instantiate(pointPrefab, transform.position, Quaternion.identity);
                System.Random random = new System.Random();
                int randomItem = random.Next(1, 11);
                if (randomItem >= 7)
                {
                    Instantiate(ammoPrefab, transform.position, Quaternion.identity);
                } 
                else if(randomItem == 1)
                {
                    Instantiate(goldPrefab, transform.position, Quaternion.identity);
                }
                spawn = false;
                score.UpdateScore("normal", points);
            }
            
            // The dying state is sent every frame while dead, and the object stays until
            // DestroyOnDeath is called.
            enemyAnimationState = (int)AnimState.DIEING;
            ChangeAnimationState((int)AnimState.DIEING);
        }
    }

    IEnumerator AttackWait()
    {
        yield return new WaitForSeconds(2);
        canAttack = true;
    }
}
