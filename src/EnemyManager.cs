/*
 * Drives enemy spawning and wave progression. Update raises the wave once the score passes each
 * threshold, shows a fading wave banner and shortens the spawn interval. Separately, a coroutine
 * loop started from Start picks a spawn point near the player, waits spawnEnemyTime, then spawns
 * and schedules the next round. Each spawn shows a marker effect above the spawn point and, 0.6
 * seconds later, an enemy whose type depends on a roll and the current wave.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour {

    public GameObject[] enemy;
    public GameObject spawnAnimation;
    public ScoreManager scoreScript;

    [Header("Wave Variables")]
    public Text waveText;
    public Text waveCounter;
    public int wave2ScoreMinimum = 35;
    public int wave3ScoreMinimum = 80;
    public int wave4ScoreMinimum = 125;
    public int wave5ScoreMinimum = 225;

    private Color color;
    private Color startColor;
    private bool fadingOut = false;

    private int wave = 1;
    private GameObject player;
    private Vector2 spawnPoint;
    private PlayerController controller;
    private AudioSource source;
    
    [Range(0.5f, 10f)]
    public float spawnEnemyTime = 3.0f;
    

    void Start()
    {
        player = GameObject.Find("Player");
        source = GetComponent<AudioSource>();
        controller = player.GetComponent<PlayerController>();
        waveCounter.text = "1";

        color = waveText.color;
        startColor = color;

        SetSpawnPoint();
    }

    void Update()
    {
        // Only one wave step can happen per frame, and only waves 2, 4 and 5 shorten the interval:
        // 3.0 becomes 2.5, stays 2.5 at wave 3, then drops to 2.0 and 1.5.
        if (wave == 1 && scoreScript.currentScore >= wave2ScoreMinimum)
        {
            wave = 2;
            waveText.text = "WAVE " + wave;
            StartCoroutine(RemoveText());
            waveCounter.text = wave.ToString();
            spawnEnemyTime -= 0.5f;
        }
        else if (wave == 2 && scoreScript.currentScore >= wave3ScoreMinimum)
        {
            wave = 3;
            waveText.text = "WAVE " + wave;
            StartCoroutine(RemoveText());
            waveCounter.text = wave.ToString();
        }
        else if (wave == 3 && scoreScript.currentScore >= wave4ScoreMinimum)
        {
            wave = 4;
            waveText.text = "WAVE " + wave;
            StartCoroutine(RemoveText());
            waveCounter.text = wave.ToString();
            spawnEnemyTime -= 0.5f;
        }
        else if (wave == 4 && scoreScript.currentScore >= wave5ScoreMinimum)
        {
            wave = 5;
            waveText.text = "WAVE " + wave;
            StartCoroutine(RemoveText());
            waveCounter.text = wave.ToString();
            spawnEnemyTime -= 0.5f;
        }

        if (fadingOut)
        {
            // Alpha falls 0.01 per frame, so a fully opaque banner clears after about 100 frames.
            // The text and colour are then reset for the next wave.
            FadeOut();

            if(color.a <= 0)
            {
                fadingOut = false;
                waveText.text = string.Empty;
                color = startColor;
                waveText.color = startColor;
            }
        }
    }

    private void FadeOut()
    {
        color.a -= 0.01f;
        waveText.color = color;
    }

    private IEnumerator RemoveText()
    {
        yield return new WaitForSeconds(0.5f);
        fadingOut = true;
    }

    void Spawn()
    {
        // A dead player only skips this spawn. SetSpawnPoint has already scheduled the next round,
        // so the loop keeps running.
        if (controller.isDead)
        {
            return;
        }
        GameObject spawnClone = Instantiate(spawnAnimation, spawnPoint, Quaternion.identity) as GameObject;
        StartCoroutine(DestroyPrefab(spawnClone));
        StartCoroutine(SpawnEnemy());
        source.Play();
    }

    void SetSpawnPoint()
    {
        System.Random rand = new System.Random();
        int randomNumber = rand.Next(3, 11);
        // Odd rolls are negated and raised by one, so 3, 5, 7 and 9 give -2, -4, -6 and -8, while
        // even rolls keep 4 to 10. The point therefore lands 20 to 80 units left or 40 to 100
        // units right of the player.
        if((randomNumber % 2) == 1) // Odd Number
        {
            randomNumber *= -1;
            randomNumber++;
        }

        if(player != null)
        {
            spawnPoint = new Vector2(player.transform.position.x + (randomNumber * 10), 10.0f);
        }
        // Each call schedules exactly one further call through RecalculateSpawns, which keeps a
        // single spawn loop alive.
        StartCoroutine(RecalculateSpawns());
    }

    IEnumerator DestroyPrefab(GameObject prefab)
    {
        yield return new WaitForSeconds(1.0f);
        Destroy(prefab);
    }

    IEnumerator RecalculateSpawns()
    {
        yield return new WaitForSeconds(spawnEnemyTime);
        SetSpawnPoint();
        Spawn();
    }

    IEnumerator SpawnEnemy()
    {
        yield return new WaitForSeconds(0.6f);
        Vector2 newSpawnPoint = spawnPoint;
        newSpawnPoint.y = -12;
        System.Random rand = new System.Random();
        int randomNumber = rand.Next(1, 11);

        GameObject enemyClone = null;
        // On a roll of 1 to 10, 1 to 6 gives the first enemy, 7 to 9 the second from wave 2 on,
        // and 10 the third from wave 3 on, raised 6 units. Otherwise the first enemy is used.
        if (randomNumber <= 6)
        {
            enemyClone = Instantiate(enemy[0], newSpawnPoint, Quaternion.identity) as GameObject;
        }
        else if (randomNumber > 6 && randomNumber < 10)
        {
            if(wave > 1)
            {
                enemyClone = Instantiate(enemy[1], newSpawnPoint, Quaternion.identity) as GameObject;
            }
            else
            {
                enemyClone = Instantiate(enemy[0], newSpawnPoint, Quaternion.identity) as GameObject;
            }
        }
        else if (randomNumber == 10)
        {
            if(wave > 2)
            {
                newSpawnPoint = new Vector2(newSpawnPoint.x, newSpawnPoint.y + 6);
                enemyClone = Instantiate(enemy[2], newSpawnPoint, Quaternion.identity) as GameObject;
            }
            else
            {
                enemyClone = Instantiate(enemy[0], newSpawnPoint, Quaternion.identity) as GameObject;
            }
        }
        if (enemyClone != null)
        {
            enemyClone.transform.parent = transform;
        }
    }
}
