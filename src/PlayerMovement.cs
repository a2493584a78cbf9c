/*
 * Turns the on-screen button input into player movement, grenade throws and a knife dash, and
 * keeps the button sprites in step with the player's stock. Left and right walk at speed and turn
 * the sprite. The knife uses up to two charges, each refilled 2 s after it is spent, one at a
 * time. A dash runs a chain of coroutines that set speed to 100, 85, 60 and back to 12 over 0.4 s,
 * then allows another dash 0.1 s later. While knifing, movement input is ignored and trigger
 * contacts hit enemies and count toward achievements. Start needs a PlayerController on the same
 * object and an object named Achievement Manager(Clone).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerMovement : MonoBehaviour
{
    [HideInInspector] public bool knifing;
    [HideInInspector] public int speed;

    public AudioSource muzzle;
    [Header("")] public ETCButton knifeButton;
    public ETCButton specButton;
    public ETCButton grenadeButton;
    public GameObject grenadePrefab;
    public Sprite[] buttons;
    public Sprite[] sButtons;
    public Sprite[] gButttons;
    public AudioSource source;

    private PlayerController controller;
    private int playerAnimationState;
    private Vector3 velocity;
    /// <summary>
    /// Knife charges run from 0 to 2; the knife sprites are picked by this count, so buttons needs
    /// three entries.
    /// </summary>
    private int knifePoints = 2;

    public AchievementManager ach;
    
    /// <summary>
    /// startKnife passes a button press to the next frame's dash start; canKnife stays false from
    /// the press until 0.1 s after the dash ends.
    /// </summary>
    bool startKnife;
    bool canKnife;
    bool rechargingKnife;

    public void SetIdleAnimation()
    {
        playerAnimationState = (int)AnimState.IDLE;
        controller.ChangeAnimationState((int)AnimState.IDLE);
    }

    void Start()
    {
        controller = GetComponent<PlayerController>();
        ach = GameObject.Find("Achievement Manager(Clone)").GetComponent<AchievementManager>();
        velocity = transform.position;
        SetIdleAnimation();
        knifing = false;
        startKnife = false;
        canKnife = true;

        // Explosive rounds take precedence over piercing rounds for the special button sprite when
        // both are owned.
        if (controller.hasExplosiveRounds)
        {
	        specButton.normalSprite = sButtons[1];
	        specButton.pressedSprite = sButtons[1];
        }
        else if (controller.hasPiercingRounds)
        {
	        specButton.normalSprite = sButtons[2];
	        specButton.pressedSprite = sButtons[2];
        }
        else
        {
	        specButton.normalSprite = sButtons[0];
	        specButton.pressedSprite = sButtons[0];
        }
        specButton.UpdateButtonSprites();
	    
	    // The grenade sprite is picked by the count, so gButttons needs an entry for every count
	    // the player can hold.
	    grenadeButton.normalSprite = gButttons[controller.grenades];
	    grenadeButton.pressedSprite = gButttons[controller.grenades];
	    grenadeButton.UpdateButtonSprites();
    }

    // Update is called once per frame
    void Update()
    {
        if (!controller.isDead)
        {
            // One charge comes back per 2 s run; from 0 charges the knife is full again after 4 s.
            if (!rechargingKnife && knifePoints < 2)
            {
                rechargingKnife = true;
                StartCoroutine(RechargeKnife());
            }

            if (!knifing)
            {
                if (ETCInput.GetButtonValue("Right Button") != 0)
                {
                    if (playerAnimationState != (int)AnimState.WALKING)
                    {
                        playerAnimationState = (int)AnimState.WALKING;
                        controller.ChangeAnimationState((int)AnimState.WALKING);
                    }

                    if (!controller.facingRight)
                    {
                        transform.localScale = new Vector3(1, 1, 1);
                        controller.facingRight = true;
                    }

                    // velocity starts as the start position and only its x changes, so the player
                    // keeps its starting y and z.
                    velocity.x = transform.position.x + speed * Time.deltaTime;
                }
                else if (ETCInput.GetButtonValue("Left Button") != 0)
                {
                    if (playerAnimationState != (int)AnimState.WALKING)
                    {
                        playerAnimationState = (int)AnimState.WALKING;
                        controller.ChangeAnimationState((int)AnimState.WALKING);
                    }

                    if (controller.facingRight)
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                        controller.facingRight = false;
                    }

                    velocity.x = transform.position.x - speed * Time.deltaTime;
                }
                else
                {
                    velocity.x = transform.position.x;
                    if (playerAnimationState != (int)AnimState.IDLE)
                    {
                        playerAnimationState = (int)AnimState.IDLE;
                        controller.ChangeAnimationState((int)AnimState.IDLE);
                    }
                }

                if (ETCInput.GetButtonDown("Grenade Button"))
                {
                    if (controller.grenades > 0)
                    {
	                    // The count is saved at once so a spent grenade stays spent after a
	                    // restart; Grenade reads the facing direction in its own Start.
	                    controller.grenades--;
	                    grenadeButton.normalSprite = gButttons[controller.grenades];
	                    grenadeButton.pressedSprite = gButttons[controller.grenades];
	                    grenadeButton.UpdateButtonSprites();
                        PlayerPrefs.SetInt("Grenades", controller.grenades);
	                    Instantiate(grenadePrefab, transform.position, Quaternion.identity);
                    }
                    else
                    {
	                    source.Play();
                    }
                    
                }

                // Pressing the special ammo button resets its sprite to the first entry; the error
                // sound plays only when the player owns neither round.
                if (ETCInput.GetButtonDown("Spec Ammo Button"))
                {
	                specButton.normalSprite = sButtons[0];
	                specButton.pressedSprite = sButtons[0];
	                specButton.UpdateButtonSprites();
                    if (!controller.hasPiercingRounds && !controller.hasExplosiveRounds)
                    {
	                    source.Play();
                    }
                }

                if (ETCInput.GetButtonDown("X Button"))
                {
                    // A press without a charge, or before the previous dash has cleared canKnife,
                    // plays the error sound instead.
                    if (canKnife && knifePoints > 0)
                    {
                        knifePoints -= 1;
                        knifeButton.normalSprite = buttons[knifePoints];
                        knifeButton.pressedSprite = buttons[knifePoints];
                        knifeButton.UpdateButtonSprites();
                        knifing = true;
                        canKnife = false;
                        startKnife = true;
 
                        playerAnimationState = (int)AnimState.ATTACKING;
                        controller.ChangeAnimationState((int)AnimState.ATTACKING);
                    }
                    else
                    {
	                    source.Play();
                    }
                    
                }
            }
            else
            {
                if (startKnife)
                {
                    startKnife = false;
                    // The boost and muzzle sound start only when speed is exactly 12; the
                    // coroutine chain still runs either way and leaves speed at 12.
                    if (speed == 12)
                    {
                        muzzle.Play();
                        speed = 100;
                    }

                    StartCoroutine(StartKnifing());
                }

                // During the dash the direction comes from facingRight and the buttons are not
                // read.
                if (controller.facingRight)
                {
                    velocity.x = transform.position.x + speed * Time.deltaTime;
                }
                else
                {
                    velocity.x = transform.position.x - speed * Time.deltaTime;
                }
            }

            transform.position = velocity;
        }
        else
        {
            if (playerAnimationState != (int)AnimState.DIEING)
            {
                playerAnimationState = (int)AnimState.DIEING;
                controller.ChangeAnimationState((int)AnimState.DIEING);
            }
        }
    }

    IEnumerator StartKnifing()
    {
        yield return new WaitForSeconds(.1f);
        speed = 85;
        StartCoroutine(Knifing2());
    }

    IEnumerator Knifing2()
    {
        yield return new WaitForSeconds(.1f);
        speed = 60;
        StartCoroutine(Knifing3());
    }

    IEnumerator Knifing3()
    {
        yield return new WaitForSeconds(.2f);
        // Ending knifing here stops both the dash movement and the trigger hits in
        // OnTriggerEnter2D.
        speed = 12;
        knifing = false;
        StartCoroutine(ResetKnife());
    }

    IEnumerator ResetKnife()
    {
        yield return new WaitForSeconds(.1f);
        canKnife = true;
    }

    IEnumerator RechargeKnife()
    {
        yield return new WaitForSeconds(2f);
        rechargingKnife = false;
        knifePoints += 1;
        knifeButton.normalSprite = buttons[knifePoints];
        knifeButton.pressedSprite = buttons[knifePoints];
        knifeButton.UpdateButtonSprites();
    }

    // Knifes Enemies
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each enemy type is checked on its own; when a hit leaves the enemy dead, both
        // achievement counters advance by one.
        if (knifing)
        {
            Enemy enemy = other.gameObject.GetComponent<Enemy>();
            FastEnemy fEnemy = other.gameObject.GetComponent<FastEnemy>();
            GiantEnemy gEnemy = other.gameObject.GetComponent<GiantEnemy>();
            if (enemy != null)
            {
                enemy.TakeHit();
                if (enemy.isDead)
                {
                    ach.Progress("NUMACH02",1);
                    ach.Progress("NUMACH03",1);
                }
            }

            if (fEnemy != null)
            {
                fEnemy.TakeHit();
                if (fEnemy.isDead)
                {
                    ach.Progress("NUMACH02",1);
                    ach.Progress("NUMACH03",1);
                }
            }
            
            if (gEnemy != null)
            {
                gEnemy.TakeHit();
                if (gEnemy.isDead)
                {
                    ach.Progress("NUMACH02",1);
                    ach.Progress("NUMACH03",1);
                }
            }
        }
    }
}
