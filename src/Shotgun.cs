using System.Linq;
using Gallanix;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class Shotgun : Weapon
{

    public int shots = 12;
    public float spread = 5f;

    public override void Fire()
    {

        if (canFire)
        {

            // Each pellet is cast in the same frame, before base.Fire clears canFire.
            for (int k = 0; k < shots; k++)
            {
                // Get a random angle and apply it to the forward look vector
                // Use a Random cone spread
                // We do this because shotguns spread out their shots
                Ray r = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f, 0) + Nyx.InsideCircleV3(spread));

                // Layer 9 is masked out of the cast, so pellets pass through whatever sits on that
                // layer.
                if (Physics.Raycast(r, out RaycastHit hit, range, ~(1 << 9)))
                {

                    // Spawn a new hit indicator (explosion) at the point where the raycast hit
                    GameObject g = Instantiate(hitIndicatorPrefab, hit.point,
                        Quaternion.identity);

                    // Let's try to get an Actor component (which represents an enemy) from the object we hit.
                    // Actors are components we add to enemies and players to indicate that they can recieve damage/have a score!
                    GameObject hitGameObject = hit.transform.gameObject;
                    Actor actor = hitGameObject.GetComponent<Actor>();

                    // Hey, we hit something that has an Actor component, and it's not a player
                    if (actor != null && !hitGameObject.CompareTag("Player"))
                    {
                        // Damage is split evenly over all pellets, e.g. 24 dmg and 12 shots give 2
                        // per pellet; the Player tag is skipped even when it has an Actor.
                        actor.TakeDamage(dmg/shots, this.transform.position);
                    }
                }
            }
        }

        // Called outside the canFire check so the base class plays the sound and starts the
        // cooldown after the pellets are cast.
        base.Fire();
    }
}
