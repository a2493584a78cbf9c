using UnityEngine;

public class Gold : MonoBehaviour {
    public GameObject goldUpPrefab;

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only the PlayerController's collider collects gold; the popup spawns where the coin was.
        PlayerController goldAdd = col.GetComponent<PlayerController>();
        if (goldAdd != null)
        {
            Instantiate(goldUpPrefab, transform.position, Quaternion.identity);
            goldAdd.PickupGold();
            Destroy(gameObject);
        }
    }
}
