/*
 * Trigger pickup: when an object with a PlayerController enters it, an effect spawns, that player
 * gains gold through PickupGold, and the pickup destroys itself.
 */
using UnityEngine;

public class Gold : MonoBehaviour {
    public GameObject goldUpPrefab;

    void OnTriggerEnter2D(Collider2D col)
    {
        PlayerController player = col.GetComponent<PlayerController>();
        if (player != null)
        {
            Instantiate(goldUpPrefab, transform.position, Quaternion.identity);
            player.PickupGold();
            Destroy(gameObject);
        }
    }
}
