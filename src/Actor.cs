using UnityEngine;

/// <summary>
/// Base for anything with health; Start caches the Rigidbody used for knockback.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Actor : MonoBehaviour
{
    // Public variables (tweakable)
    // Max health the player can have
    public float maxHealth = 10;
    // Knockback
    public float hitKnockback = 2;

    // Game data
    [HideInInspector]
    internal float health;
    [HideInInspector]
    public Rigidbody rigid;

    // Was the player already killed?
    private bool dead = false;

    internal void Start()
    {
        // Starts at max health
        health = maxHealth;
        rigid = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Negative dmg heals; health is capped at maxHealth only on that path. Knockback pushes away
    /// from point and scales with distance.
    /// </summary>
    public virtual void TakeDamage(float dmg, Vector3 point)
    {
        // Knockback to taking damage
        health -= dmg;
        rigid.AddForce((transform.position - point) * hitKnockback);
        if (health <= 0)
        {
            // The dead flag keeps OnDeath and Destroy from running twice when hits arrive before
            // the object is removed.
            if (!dead)
            {
                OnDeath();
                Destroy(gameObject);
            }
        }
        else if (health >= maxHealth)
        {
            health = maxHealth;
        }
    }

    public virtual void TakeDamage(float dmg)
    {
        health -= dmg;
        if (health <= 0)
        {
            if (!dead)
            {
                OnDeath();
                Destroy(gameObject);
            }
        }
        else if (health >= maxHealth)
        {
            health = maxHealth;
        }
    }

    // Player death mechanic
    public virtual void OnDeath()
    {
        dead = true;
    }
}
