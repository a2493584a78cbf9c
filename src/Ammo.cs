/*
 * Trigger pickup: when an object with a Gun enters it, an effect spawns, that gun gains ammo
 * through PickupAmmo, and the pickup destroys itself.
 */
using UnityEngine;

public class Ammo : MonoBehaviour
{
    public GameObject ammoUpPrefab;

    void OnTriggerEnter2D(Collider2D other)
    {
        Gun gun = other.GetComponent<Gun>();
        if (gun != null)
        {
            Instantiate(ammoUpPrefab, transform.position, Quaternion.identity);
            gun.PickupAmmo();
            Destroy(gameObject);
        }
    }
}
