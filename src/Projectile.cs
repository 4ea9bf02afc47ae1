/*
 * Damages a Player-tagged collider it enters, then destroys itself; other triggers leave it
 * untouched.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
    public float damage = 1;

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Player")) {
            other.gameObject.GetComponent<Player>().TakeDamage(damage, transform.position);
            Destroy(gameObject);
        }
    }
}
