/*
 * Keeps the player's saved inventory and its UI. Start loads gold, special rounds and grenades
 * from PlayerPrefs, storing defaults on first launch, and writes the gold to both texts.
 * PickupGold saves every coin at once. The health bar shows health as a sprite index, and Update
 * opens the end screen the first time the Character base reports death.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : Character
{
    public MenuScriptRefactor menu;
    public bool developer;
    public int developerGold;
    
    [Header("")]
    public bool facingRight;
    public Image healthBar;
    public Sprite[] healthbarSprites;
    public AudioSource pickup;
    public Text goldText;
	public Text menuGoldText;
    [Header("")]
    public int gold;

    public bool hasExplosiveRounds;
    public bool hasPiercingRounds;
    public int grenades = 0;
    
    public int maxGrenades = 3;
    
    bool dead;
    public override void Start()
    {
        base.Start();
	    // Developer mode overwrites the saved gold with developerGold on every start.
	    if (developer)
        {
            PlayerPrefs.SetInt("Gold", developerGold);
            gold = developerGold;
        }
        else
        {
	        if (!PlayerPrefs.HasKey("Gold"))
	        {
		        // On first launch the field's starting gold is stored, as the other keys store
		        // their starting values.
		        PlayerPrefs.SetInt("Gold", gold);
	        }
	        else
	        {
		        gold = PlayerPrefs.GetInt("Gold");
	        }
        }

        if (!PlayerPrefs.HasKey("Expl Rounds"))
        {
	        PlayerPrefs.SetInt("Expl Rounds", 0);
        }
        else
        {
	        // Any nonzero stored value counts as owned; on first launch 0 is stored while the
	        // field keeps its inspector value.
	        if (PlayerPrefs.GetInt("Expl Rounds") == 0)
	        {
		        hasExplosiveRounds = false;
	        }
	        else
	        {
		        hasExplosiveRounds = true;
	        }
        }

        if (!PlayerPrefs.HasKey("Piercing Rounds"))
        {
	        PlayerPrefs.SetInt("Piercing Rounds", 0); 
        }
        else
        {
	        if (PlayerPrefs.GetInt("Piercing Rounds") == 0)
	        {
		        hasPiercingRounds = false;
	        }
	        else
	        {
		        hasPiercingRounds = true;
	        }
        }
        
        if (!PlayerPrefs.HasKey("Grenades"))
        {
	        PlayerPrefs.SetInt("Grenades", 0);
        }
        else
        {
	        grenades = PlayerPrefs.GetInt("Grenades");
        }

        goldText.text = gold.ToString();
	    menuGoldText.text = gold.ToString();
        health--;
        dead = false;
        facingRight = true;
    }

    public void PickupGold()
    {
	    gold++;
	    PlayerPrefs.SetInt("Gold", gold);
        pickup.Play();
	    UpdateGold();
	}

    public void UpdateGold()
    {
	    goldText.text = gold.ToString();
	    menuGoldText.text = gold.ToString();
    }
	
    public void UpdateHealthBar()
    {
	    if (!isDead && health >= 0)
	    {
		    // The sprite index is health plus one, so health 2 shows sprite 3; sprite 0 is set
		    // only at death, in Update.
		    healthBar.sprite = healthbarSprites[health + 1];
	    }
    }

    void Update()
    {
	    if (isDead && !dead)
	    {
		    menu.EndScreen();
		    // dead keeps EndScreen from being called again on later frames.
		    dead = true;
		    healthBar.sprite = healthbarSprites[0];
	    }
    }

}
