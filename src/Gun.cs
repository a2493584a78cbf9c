/*
 * Player weapon. While the fire button is held and the player is not knifing, Shoot fires at most
 * once per fireRateInMs. Each shot draws from ammoCount or, while a special mode is on, from a
 * ten-round specAmmo pool. The special button loads that pool from the PlayerController's piercing
 * or explosive flags, zeroes the matching PlayerPrefs entry and tints the counter. Emptying the
 * pool clears both modes and both controller flags, and restores the counter. PickupAmmo adds five
 * normal rounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gun : MonoBehaviour {
    public Text ammoCounter;
    public Transform muzzle;
    public Transform ejector;
    public Transform flashPrefab;
    public Sprite flashExplosive;
    public Sprite flashPiercing;
    public Transform casingPrefab;
    public GameObject bulletPrefab;
    public AudioSource source;
    public AudioSource errorSource;
    public AudioSource upgrade;
    public AudioSource pickup;
	/// <summary>
	/// Shoot converts this to seconds; the default of 500 gives a 0.5 second gap between shots.
	/// </summary>
	public float fireRateInMs = 500; //In milliseconds for now
	public int ammoCount = 25;
	public int bulletSpeed = 200;
    [Header("")]
    public bool explosiveRounds;
    public bool piercingRounds;
    /// <summary>
    /// This is the counter's colour from the scene, restored when special rounds run out. color2
    /// marks piercing rounds and color3 marks explosive rounds.
    /// </summary>
    Color color1;
    Color color2 = Color.cyan;
    Color color3 = Color.green;
    PlayerMovement player;
    PlayerController controller;
    /// <summary>
    /// Time.time before which Shoot does nothing.
    /// </summary>
    float nextShotTime;
    /// <summary>
    /// Special rounds left; zero means no special pool is loaded, which lets the special button
    /// load a new one.
    /// </summary>
    private int specAmmo;

    void Start()
    {
        color1 = ammoCounter.color;
        player = GetComponent<PlayerMovement>();
        controller = GetComponent<PlayerController>();
        ammoCounter.text = ammoCount.ToString();
    }

    void Update()
    {
        // Holding the button calls Shoot every frame, and nextShotTime limits the actual rate.
        if (ETCInput.GetButton("A Button"))
        {
            if (player.knifing == false)
                Shoot();
        }
        // The error sound plays once per press, and only when both the normal and the special pool
        // are empty.
        if (ETCInput.GetButtonDown("A Button") && ammoCount == 0 && specAmmo == 0)
        {
            errorSource.Play();
        }
        // Special rounds load only once the last ones are spent.
        if (ETCInput.GetButtonDown("Spec Ammo Button") && specAmmo == 0)
        {
            // The two checks run independently. With both controller flags set, both modes turn on
            // and the counter ends green with 10.
            if (controller.hasPiercingRounds)
            {
                // Zeroes the stored piercing-rounds value as the pool loads.
                PlayerPrefs.SetInt("Piercing Rounds", 0);
                specAmmo = 10;
                ammoCounter.color = color2;
                ammoCounter.text = specAmmo.ToString();
                piercingRounds = true;
                upgrade.Play();
            }
            if (controller.hasExplosiveRounds)
            {
                PlayerPrefs.SetInt("Expl Rounds", 0);
                specAmmo = 10;
                ammoCounter.color = color3;
                ammoCounter.text = specAmmo.ToString();
                explosiveRounds = true;
                upgrade.Play();
            }
        }
    }

    public void Shoot()
    {
        // The comparison is strict, so no shot fires at exactly nextShotTime.
        if (Time.time > nextShotTime)
        {
            // Normal shots fire only with no special mode on. The matching ammoCount decrement
            // happens in the else branch further down.
            if (ammoCount > 0 && piercingRounds == false && explosiveRounds == false)
            {
                source.Play();
                // Example: at Time.time 3.2 with the default 500, the next shot is allowed once
                // Time.time passes 3.7.
                nextShotTime = Time.time + fireRateInMs / 1000;
                Transform flashInst = Instantiate(flashPrefab, muzzle.position, Quaternion.identity) as Transform;
                Transform casingInst = Instantiate(casingPrefab, ejector.position, Quaternion.identity) as Transform;
                GameObject bulletClone = Instantiate(bulletPrefab, muzzle.position, Quaternion.identity) as GameObject;
                // Bullets move only along x at bulletSpeed, with the sign taken from the facing
                // direction. The flash is mirrored only when the player faces left.
                if (controller.facingRight == false)
                {
                    bulletClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-bulletSpeed, 0);//Make sure weapons are facing right defaultly
                    flashInst.localScale = new Vector3(-1, 1, 1);//Flip muzzleFlash to match
                }
                else
                {
                    bulletClone.GetComponent<Rigidbody2D>().velocity = new Vector2(bulletSpeed, 0);//Make sure weapons are facing right defaultly
                }
            }
            if (piercingRounds == true || explosiveRounds == true)
            {
                if (specAmmo > 0)
                {
                    specAmmo--;
                    ammoCounter.text = specAmmo.ToString();
                    source.Play();
                    nextShotTime = Time.time + fireRateInMs / 1000;
                    Transform flashInst = Instantiate(flashPrefab, muzzle.position, Quaternion.identity) as Transform;
                    if (piercingRounds == true)
                        flashInst.GetComponent<SpriteRenderer>().sprite = flashPiercing;
                    else
                        flashInst.GetComponent<SpriteRenderer>().sprite = flashExplosive;
                    Transform casingInst = Instantiate(casingPrefab, ejector.position, Quaternion.identity) as Transform;
                    GameObject bulletClone = Instantiate(bulletPrefab, muzzle.position, Quaternion.identity) as GameObject;
                    // The bullet receives both mode flags, so its behaviour follows whichever mode
                    // is active.
                    bulletClone.GetComponent<Bullet>().explosive = explosiveRounds;
                    bulletClone.GetComponent<Bullet>().piercing = piercingRounds;
                    if (controller.facingRight == false)
                    {
                        bulletClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-bulletSpeed, 0);//Make sure weapons are facing right defaultly
                        flashInst.localScale = new Vector3(-1, 1, 1);//Flip muzzleFlash to match
                    }
                    else
                    {
                        bulletClone.GetComponent<Rigidbody2D>().velocity = new Vector2(bulletSpeed, 0);//Make sure weapons are facing right defaultly
                    }
                    // After the last special round the gun returns to normal mode. Clearing the
                    // controller flags means the special button cannot reload until those flags
                    // are set again, and the counter switches back to ammoCount in its original
                    // colour.
                    if (specAmmo == 0)
                    {
                        piercingRounds = false;
                        explosiveRounds = false;
                        controller.hasPiercingRounds = false;
                        controller.hasExplosiveRounds = false;
                        ammoCounter.color = color1;
                        ammoCounter.text = ammoCount.ToString();
                    }
                }
            }
            else
            {
                // Example: with ammoCount at 1, the shot above fires and the count drops to 0. The
                // next press then plays the error sound.
                if (ammoCount > 0)
                {
                    // This is the normal, non-upgraded rounds mode.
                    ammoCount--;
                    ammoCounter.text = ammoCount.ToString();
                }
            }
        }
    }
    /// <summary>
    /// Each pickup adds five rounds. During a special mode the counter keeps showing specAmmo, and
    /// the new total appears once that mode ends.
    /// </summary>
    public void PickupAmmo()
    {
        pickup.Play();
        ammoCount += 5;
        if (piercingRounds == false && explosiveRounds == false)
            ammoCounter.text = ammoCount.ToString();
    }
}
