/*
 * Controls the player: tracks XP and pending level-ups, fires the weapon while Fire1 is held, and
 * keeps the health, floor and level texts current. TakeDamage recolours the health text by the
 * remaining fraction and sets a base glitch strength. A positive hit starts HitGlitch, which
 * blocks further damage until its fade ends. The static player and position fields let enemies and
 * the level read it without a reference.
 */
using UnityEngine;
using UnityEngine.UI;
using Gallanix;
using Kino;
using System.Collections;

public class Player : Actor {
    public static Player player;
    /// <summary>
    /// Copied from the transform every Update; enemies aim at it and Level.MakeExit measures from
    /// it.
    /// </summary>
    public static Vector3 position;
    public DeathScreen deathScreenPrefab;
    /// <summary>
    /// level counts applied level-ups, raised by LevelUpScreen; levels counts pending ones,
    /// consumed by GameManager.LevelUp.
    /// </summary>
    public int level;
    int xp;
    public int levels;
    public int baseMultiplier = 50;
    public int nextLevelXp = 100;
    public float damageModifier;
    public AudioClip hitSound;

    public int experience {
        get { return xp; }
        set {
            xp = value;

            // xp is never reduced, so thresholds are cumulative and one large gain can add several
            // levels. From level 0, crossing 100 adds floor(log base 2.171 of 3.171 × 50) = 74, so
            // the next threshold is 174.
            while (xp >= nextLevelXp) {
                levels++;

                nextLevelXp += Mathf.FloorToInt(Mathf.Log(2.171f + (level + levels), 2.171f) * baseMultiplier);
                levelIndicator.text = string.Format("level: {0} ({1}!)", level, levels);
            }
        }
    }
    
    public float hitGlitchTime = 0.1f;
    public float hitGlitchIntensity = 0.5f;
    bool canTakeDamage = true;
    public DigitalGlitch mainDigitalGlitch, weaponDigitalGlitch;
    public AnalogGlitch mainAnalogGlitch, weaponAnalogGlitch;
    float baseGlitchIntensity;
    public Text healthIndicator, floorIndicator, levelIndicator;
    public Weapon weapon;

    void Start () {
        base.Start();
        weapon.SetColor(Colors.green);
        weapon.player = this;
        healthIndicator.color = GameSettings.fullHealthColor;
        healthIndicator.text = string.Format("health: {0}/{1}", health, maxHealth);
        levelIndicator.text = "level: " + level;
        player = this;
    }

    /// <summary>
    /// Refreshes the texts each time the player is reactivated after a level change.
    /// </summary>
    void OnEnable() {
        healthIndicator.text = string.Format("health: {0}/{1}", health, maxHealth);
        levelIndicator.text = "level: " + level;
    }

    void OnDisable() {
        weapon.Reset();
    }

    public void Update () {
        floorIndicator.text = string.Format("floor: {0} // time: {1}", GameManager.floor, GameManager.time);
        position = transform.position;

        if(Input.GetButton("Fire1"))
            weapon.Fire();
    }

    /// <summary>
    /// Both overloads do the same bookkeeping. While canTakeDamage is false, any call is ignored,
    /// including a negative amount used as healing.
    /// </summary>
    public override void TakeDamage(float dmg, Vector3 point) {
        if(canTakeDamage) {
            base.TakeDamage(dmg, point);
            if(dmg > 0) {
                AudioManager.PlayClip(hitSound, true);
                // StartCoroutine runs HitGlitch up to its first yield at once, so the resets below
                // overwrite its first-frame intensities. Later frames fade toward the
                // baseGlitchIntensity computed here.
                StartCoroutine(HitGlitch());
            }

            healthIndicator.text = string.Format("health: {0}/{1}", health, maxHealth);
            
            baseGlitchIntensity = 0;
            weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = baseGlitchIntensity;

            // With maxHealth 10, health 6 shows the full colour, 5 the mid colour, and 2.5 the low
            // colour with base glitch 0.025. The low check comes last, so it overrides mid.
            if (health > maxHealth * 0.5f) {
                healthIndicator.color = GameSettings.fullHealthColor;
                weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = baseGlitchIntensity;
            }

            if (health <= maxHealth * 0.5f) healthIndicator.color = GameSettings.midHealthColor;

            if (health <= maxHealth * 0.25f) {
                healthIndicator.color = GameSettings.lowHealthColor;
                baseGlitchIntensity = 0.025f;
                weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = baseGlitchIntensity;
            }
        }
    }

    /// <summary>
    /// Same as the overload above, without a hit point.
    /// </summary>
    public override void TakeDamage(float dmg) {
        if (canTakeDamage) {
            base.TakeDamage(dmg);
            if(dmg > 0) {
                AudioManager.PlayClip(hitSound, true);
                StartCoroutine(HitGlitch());
            }
            healthIndicator.text = string.Format("health: {0}/{1}", health, maxHealth);

            baseGlitchIntensity = 0;
            weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = baseGlitchIntensity;

            if (health > maxHealth * 0.5f) {
                healthIndicator.color = GameSettings.fullHealthColor;
                weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = baseGlitchIntensity;
            }

            if (health <= maxHealth * 0.5f) healthIndicator.color = GameSettings.midHealthColor;

            if (health <= maxHealth * 0.25f) {
                healthIndicator.color = GameSettings.lowHealthColor;
                baseGlitchIntensity = 0.025f;
                weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = baseGlitchIntensity;
            }
        }
    }

    public override void OnDeath() {
        base.OnDeath();
        print("Player died!");
        Instantiate(deathScreenPrefab);
    }

    /// <summary>
    /// Keeps the player invulnerable for hitGlitchTime seconds while intensity lerps from
    /// hitGlitchIntensity to the base value; with defaults and base 0 it is 0.25 at 0.05 s.
    /// mainDigitalGlitch changes only inside the loop.
    /// </summary>
    IEnumerator HitGlitch() {
        canTakeDamage = false;
        weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = hitGlitchIntensity;
        float timer = 0;

        while (timer < hitGlitchTime) {
            timer += Time.deltaTime;
            mainDigitalGlitch.intensity = weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = Mathf.Lerp(hitGlitchIntensity, baseGlitchIntensity, timer / hitGlitchTime);
            yield return null;
        }

        weaponDigitalGlitch.intensity = mainAnalogGlitch.verticalJump = mainAnalogGlitch.horizontalShake = mainAnalogGlitch.colorDrift = baseGlitchIntensity;
        canTakeDamage = true;
    }
}
