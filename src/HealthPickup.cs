using UnityEngine;

/// <summary>
/// Dropped by dying enemies; heals the player by amount on contact, capped at max health.
/// </summary>
public class HealthPickup : MonoBehaviour {
    public float amount = 2;

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.CompareTag("Player")) {
            // Negative damage is the heal path; Actor caps health at maxHealth.
            collision.gameObject.GetComponent<Player>().TakeDamage(-amount);
            Destroy(this.gameObject);
        }
    }
}
