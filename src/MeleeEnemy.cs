/*
 * Chases the player by force while it has a clear line to them, and on contact deals its damage
 * plus damageModifier.
 */
using UnityEngine;

public class MeleeEnemy : Enemy {
    public float rotationSpeed = 2;
    public float velocityMax = 10;
    public float acceleration = 5;
    public float damage = 1;

    void Update() {
        graphics.Rotate(0, Time.deltaTime * rotationSpeed, 0);

        RaycastHit hit;
        // Every layer except layer 9 blocks the line.
        if (!Physics.Linecast(transform.position, Player.position, out hit, ~(1 << 9))) {
            // The push is the raw offset times acceleration, so it grows with distance: 4 units
            // away at acceleration 5 gives a force of 20. Above velocityMax, no force is added.
            if (rigid.velocity.magnitude <= velocityMax)
                rigid.AddForce(((Player.position) - transform.position) * acceleration);
        }
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.CompareTag("Player")) {
            Player player = collision.gameObject.GetComponent<Player>();
            player.TakeDamage(damage + damageModifier, transform.position);
        }
    }
}
