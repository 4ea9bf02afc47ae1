/*
 * Offers one stat choice per pending level. Each button sets chosen, which GameManager's LevelUp
 * coroutine polls before destroying the screen, and raises player.level. HealthUp grows maxHealth
 * and passes the same amount, negated, to TakeDamage.
 */
using UnityEngine;
using UnityEngine.UI;
using Gallanix;

public class LevelUpScreen : MonoBehaviour {
    public Text header;
    public int minHealthUp = 1, maxHealthUp = 3;
    public float minDamageUp = 1, maxDamageUp = 3;
    public bool chosen;

    public Player player;

	void Start () {
        header.text = "level up to level " + (player.level + 1);
    }

    public void HealthUp() {
        int health = Nyx.Range(minHealthUp, maxHealthUp + 1);
        player.maxHealth += health;
        player.TakeDamage(-health);
        chosen = true;
        player.level++;
    }

    public void DamageUp() {
        player.damageModifier += Nyx.Range(minDamageUp, maxDamageUp);
        chosen = true;
        player.level++;
    }
}
