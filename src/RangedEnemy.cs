/*
 * Turns to face the player and fires projectiles while nothing outside layer 9 blocks the line
 * between them.
 */
using UnityEngine;

public class RangedEnemy : Enemy {
    public Projectile projectilePrefab;
    public AudioClip shootSound;
    public float fireRate = 1.5f;
    public float projectileForce = 75;
    float timer;

    void Update() {
        RaycastHit hit;
        if (!Physics.Linecast(transform.position, Player.position, out hit, ~(1 << 9))) {
            // timer advances only while the line is clear and keeps its value otherwise. With
            // fireRate 1.5, a shot leaves on the first frame after 1.5 s of total sight, and timer
            // returns to 0.
            if (timer < fireRate) {
                timer += Time.deltaTime;
            } else {
                AudioManager.PlayClip(shootSound, transform.position, true, false);
                // Parented to Level.level, so shots vanish when the level is destroyed. Launch
                // force is the raw offset times projectileForce, so it is stronger when the player
                // is farther away.
                Projectile temp = Instantiate(projectilePrefab, graphics.transform.position, Quaternion.identity, Level.level.transform);
                temp.damage += damageModifier;
                temp.gameObject.GetComponent<MeshRenderer>().material.color = GameSettings.enemyProjectileColor;
                temp.gameObject.GetComponent<Rigidbody>().AddForce(((Player.position) - graphics.transform.position) * projectileForce);
                timer = 0;
            }
            Vector3 rot = Quaternion.LookRotation(Player.position - transform.position).eulerAngles;
            transform.rotation = Quaternion.Euler(0, rot.y, 0);
        }
    }
}
