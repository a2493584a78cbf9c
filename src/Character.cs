/*
 * Shared base for damageable characters: it keeps a health count, plays the pain or death clip
 * through the object's AudioSource and drives the Animator's AnimState integer. Subclasses
 * override Start and TakeHit and call the base versions.
 */
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour, IDamageable {

    [HideInInspector] public int health;
    public int startingHealth;
    [HideInInspector] public bool isDead;
    
    [Header("Sound Effects")]
    public AudioClip painSoundEffect;
    public AudioClip deathSoundEffect;

    protected Animator animator;
    protected AudioSource source;
    protected AchievementManager achievement;

    public virtual void Start()
    {
        source = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        // Starting one below startingHealth gives exactly startingHealth hits before death: with
        // 3, health is 2, two hits take it to 1 and 0, and the third sets isDead.
        health = startingHealth - 1;
    }

    public virtual void TakeHit()
    {
        if(health > 0)
        {
            health--;
            ChangeAnimationState((int)AnimState.TAKING_DAMAGE);
            StartCoroutine(DamageComplete());
            PlaySoundEffect(painSoundEffect);
        }
        else if (!isDead)
        {
            isDead = true;
            PlaySoundEffect(deathSoundEffect);
        }
    }

    public void ChangeAnimationState(int state)
    {
        animator.SetInteger("AnimState", state);
    }

    public void PlaySoundEffect(AudioClip sound)
    {
        source.PlayOneShot(sound);
    }
    
    IEnumerator DamageComplete()
    {
        yield return new WaitForSeconds(0.1f);
        ChangeAnimationState((int)AnimState.WALKING);
    }
}
