/*
 * Tints its first child mesh with the enemy color at start and briefly shrinks and regrows on each
 * hit. On death it lowers the level's enemy count and spawns an explosion in the mesh's color. It
 * also plays a sound and scatters physics corpses, experience orbs and sometimes a health pickup.
 * Every spawned object is parented under Level.level's transform. Experience orbs then travel to
 * the player on their own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gallanix;

public class Enemy : Actor {
    
    internal Vector3 startScale;
    internal Transform graphics;
    public float shrinkAmount = 0.1f;

    public AudioClip deathSound;

    public DeathExplosion deathExplosionPrefab;
    public Experience experiencePrefab;
    public HealthPickup healthPickupPrefab;

    public float healthChance = 0.5f;
    public float damageModifier;
    public int minXP = 10;
    public int maxXP = 20;

    public int minCorpses = 3;
    public int maxCorpses = 6;
    public float minCorpseSize = 0.1f;
    public float maxCorpseSize = 0.7f;

    void Start() {
        base.Start();
        // The mesh must be child index 0; OnDeath clones this child for corpses and reads its
        // material color for the explosion.
        graphics = this.transform.GetChild(0);
        graphics.gameObject.GetComponent<MeshRenderer>().material.color = GameSettings.enemyColor;
    }

    public override void TakeDamage(float dmg, Vector3 point){
    	base.TakeDamage(dmg, point);
        // Each hit starts its own pulse coroutine, and each one first resets the scale to the
        // shrunken size.
        StartCoroutine(DamageAnimation());
    }
    public override void OnDeath() {
        base.OnDeath();
        // Decremented once per OnDeath call, so the level's count drops by one for each enemy that
        // dies.
        Level.level.enemyCount--;
        DeathExplosion explosion = Instantiate(deathExplosionPrefab, this.transform.position, Quaternion.identity,
            Level.level.transform);
        // The explosion takes the mesh's current material color, which Start set to
        // GameSettings.enemyColor.
        explosion.Explode(graphics.gameObject.GetComponent<MeshRenderer>().material.color);
        AudioManager.PlayClip(deathSound, this.transform.position);
        int corpses = Nyx.Range(minCorpses, maxCorpses);
        for (int i = 0; i < corpses; i++)
        {
            // Corpses copy only the mesh child, not the Enemy component on this object. Each
            // corpse gets its own sphere collider and rigidbody, the dead-enemy color, a random
            // uniform scale between minCorpseSize and maxCorpseSize, and layer 11.
            GameObject corpse = Instantiate(graphics.gameObject, this.transform.position + Nyx.InsideUnitSphere,
                Quaternion.identity, Level.level.transform);

            corpse.AddComponent<SphereCollider>();
            Rigidbody rCorpse = corpse.AddComponent<Rigidbody>();
            corpse.GetComponent<MeshRenderer>().material.color = GameSettings.deadEnemyColor;

            rCorpse.AddForce(Nyx.InsideUnitCircleV3 * 500);
            rCorpse.mass = 25;
            float scale = Nyx.Range(minCorpseSize, maxCorpseSize);
            corpse.transform.localScale = new Vector3(scale, scale, scale);
            corpse.layer = 11;
        }
        // XP orbs get the same random offset and the same push as corpses; Experience then pulls
        // each orb toward the player.
        int xpNumber = Nyx.Range(minXP, maxXP);
        for (int i = 0; i < xpNumber; i++)
        {
            Experience xpInstance = Instantiate(experiencePrefab, this.transform.position + Nyx.InsideUnitSphere,
                Quaternion.identity, Level.level.transform);
            Rigidbody r = xpInstance.GetComponent<Rigidbody>();
            xpInstance.GetComponent<MeshRenderer>().material.color = GameSettings.xpColor;
            r.AddForce(Nyx.InsideUnitCircleV3 * 500);
        }
        // The chance is healthChance scaled by one minus the player's health-to-max ratio. The
        // guard below drops nothing while health is at maxHealth or above.
        float actualHealthChance = healthChance * (1 - (Player.player.health / Player.player.maxHealth));
        if (Player.player.health < Player.player.maxHealth && Nyx.value < actualHealthChance) 
        {
            HealthPickup healthInstance = Instantiate(healthPickupPrefab, this.transform.position,
                Quaternion.identity, Level.level.transform);
            Rigidbody r = healthInstance.GetComponent<Rigidbody>();
            healthInstance.GetComponent<MeshRenderer>().material.color = GameSettings.healthPickupColor;
            r.AddForce(Nyx.InsideUnitCircleV3 * 500);
        }
    }


	public IEnumerator DamageAnimation() {
        // With shrinkAmount 0.1 the scale starts at 0.9 and grows by deltaTime per axis each
        // frame, so it recovers in about 0.1 s. The loop ends on the first frame x exceeds 1,
        // leaving the scale slightly above 1.
        transform.localScale = Vector3.one - new Vector3(shrinkAmount, shrinkAmount, shrinkAmount);
        while(transform.localScale.x <= 1) {
            transform.localScale += new Vector3(Time.deltaTime, Time.deltaTime, Time.deltaTime);
            yield return null;
        }
    }
}
