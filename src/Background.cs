/*
 * Scrolls three background layers sideways while the player moves, and keeps each layer covered by
 * recycling a pair of pieces. Each frame, Update works out a new x for the grass layer and the two
 * building layers from the player's speed, the left and right buttons and the knife dash, then
 * writes the positions back. For each layer it then checks how far the player is from the current
 * piece; past 70 units, it moves that layer's copy 300 units over and swaps the two references.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Background : MonoBehaviour {

	public GameObject grass;
	public GameObject grassCopy,
					  building1,
					  building1Copy,
					  building2,
					  building2Copy;
	
	private GameObject grassTemp;
	private GameObject building1Temp;
	private GameObject building2Temp;
	
	private GameObject player;
	private PlayerMovement playerScript;
	private PlayerController controller;
	
	/// <summary>
	/// Each layer moves at speed divided by its factor, so a larger factor is slower: at speed 14
	/// the grass moves 2 units per second, the dark building 7 and the light building about 9.3.
	/// </summary>
	private float paralaxGrass = 7.0f;
	private float paralaxDarkBuilding = 2.0f;
	private float paralaxLightBuilding = 1.5f;
	
	/// <summary>
	/// directionSet latches the facing at the start of a knife so the layers keep moving that way
	/// for the whole knife, even if the player turns.
	/// </summary>
	private bool directionSet;
	private bool directionRight;
	
	/// <summary>
	/// The cached positions keep the y and z read in Start and only x is recomputed. They are
	/// written back every frame, including after death, when they keep their last values.
	/// </summary>
	private Vector3 grassPosition,
				    building1Position,
					building2Position,
                    buttonPosition;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player");
		playerScript = player.GetComponent<PlayerMovement>();
		controller = player.GetComponent<PlayerController>();
		
		directionSet = false;
		
		grassPosition = grass.transform.position;
		building1Position = building1.transform.position;
		building2Position = building2.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// While the player is dead no new x is computed, so the layers stop.
		if (!controller.isDead)
		{
			if (ETCInput.GetButtonValue("Right Button") != 0)
			{
				grassPosition.x = grass.transform.position.x + playerScript.speed / paralaxGrass * Time.deltaTime;
				building1Position.x = building1.transform.position.x + playerScript.speed / paralaxDarkBuilding * Time.deltaTime;
				building2Position.x = building2.transform.position.x + playerScript.speed / paralaxLightBuilding * Time.deltaTime;
			} else if (ETCInput.GetButtonValue("Left Button") != 0)
			{
				grassPosition.x = grass.transform.position.x - playerScript.speed / paralaxGrass * Time.deltaTime;
				building1Position.x = building1.transform.position.x - playerScript.speed / paralaxDarkBuilding * Time.deltaTime;
				building2Position.x = building2.transform.position.x - playerScript.speed / paralaxLightBuilding * Time.deltaTime;
			}
			else
			{
				grassPosition.x = grass.transform.position.x;
				building1Position.x = building1.transform.position.x;
				building2Position.x = building2.transform.position.x;
			}
			
			// The knife branch runs after the button branch and overrides its x values. On the
			// first knifing frame it only records the direction, so that frame keeps the button
			// result.
			if (playerScript.knifing)
			{
				if (!directionSet)
				{
					if (controller.facingRight)
					{
						directionRight = true;
					}
					else
					{
						directionRight = false;
					}
					
					directionSet = true;
				} else {
					if (directionRight)
					{
						grassPosition.x = grass.transform.position.x + playerScript.speed / paralaxGrass * Time.deltaTime;
						building1Position.x = building1.transform.position.x + playerScript.speed / paralaxDarkBuilding * Time.deltaTime;
						building2Position.x = building2.transform.position.x + playerScript.speed / paralaxLightBuilding * Time.deltaTime;
					}
					else
					{
						grassPosition.x = grass.transform.position.x - playerScript.speed / paralaxGrass * Time.deltaTime;
						building1Position.x = building1.transform.position.x - playerScript.speed / paralaxDarkBuilding * Time.deltaTime;
						building2Position.x = building2.transform.position.x - playerScript.speed / paralaxLightBuilding * Time.deltaTime;
					}
				}
			} else {
				directionSet = false;
			}
		}
		
		grass.transform.position = grassPosition;
		building1.transform.position = building1Position;
		building2.transform.position = building2Position;
		
		// The copy is placed 300 units from the current piece on the player's side and the two
		// references are swapped, so the copy becomes the piece measured next frame. The same
		// steps follow for both building layers.
		if (player.transform.position.x - grass.transform.position.x > 70)
		{	
			grassCopy.transform.position = new Vector3(grass.transform.position.x + 300, grass.transform.position.y, grass.transform.position.z);
			grassTemp = grassCopy;
			grassCopy = grass;
			grass = grassTemp;	
		} else if (player.transform.position.x - grass.transform.position.x < -70)
		{
			grassCopy.transform.position = new Vector3(grass.transform.position.x - 300, grass.transform.position.y, grass.transform.position.z);
			grassTemp = grassCopy;
			grassCopy = grass;
			grass = grassTemp;
		}
		
		if (player.transform.position.x - building1.transform.position.x > 70)
		{
			building1Copy.transform.position = new Vector3(building1.transform.position.x + 300, building1.transform.position.y, building1.transform.position.z);
			building1Temp = building1Copy;
			building1Copy = building1;
			building1 = building1Temp;	
		} else if (player.transform.position.x - building1.transform.position.x < -70)
		{
			building1Copy.transform.position = new Vector3(building1.transform.position.x - 300, building1.transform.position.y, building1.transform.position.z);
			building1Temp = building1Copy;
			building1Copy = building1;
			building1 = building1Temp;
		}
		
		if (player.transform.position.x - building2.transform.position.x > 70)
		{
			building2Copy.transform.position = new Vector3(building2.transform.position.x + 300, building2.transform.position.y, building2.transform.position.z);
			building2Temp = building2Copy;
			building2Copy = building2;
			building2 = building2Temp;	
		} else if (player.transform.position.x - building2.transform.position.x < -70)
		{
			building2Copy.transform.position = new Vector3(building2.transform.position.x - 300, building2.transform.position.y, building2.transform.position.z);
			building2Temp = building2Copy;
			building2Copy = building2;
			building2 = building2Temp;
		}
	}
}
