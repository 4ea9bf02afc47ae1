/*
 * Base weapon behaviour: Fire plays the clip and starts the Animate coroutine, which clears
 * canFire, tilts and pulls the weapon back over the first animSplit share of fireDelay, returns it
 * over the rest, then sets canFire again. Reset stops the coroutine and restores the rest pose so
 * the weapon can fire at once. Subclasses such as Shotgun check canFire before their own hit logic
 * and then call base Fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum Direction
{
    Left,
    Right,
    Front,
    Back,
    Up,
    Down
}

public class Weapon : MonoBehaviour
{
    public GameObject hitIndicatorPrefab;

    public Player player;

    public float damage;
    /// <summary>
    /// Effective damage adds the player's modifier on each read, so player must be assigned before
    /// dmg is used.
    /// </summary>
    internal float dmg => damage + player.damageModifier;

    public AudioClip sound;

    public float fireDelay = 0.5f;
    public float range = 10f;

    internal bool canFire = true;

    [Range(0f, 1f)]
    public float animSplit = 0.1f;

    float startRot = 270;
    float finalRot = 240;

    float startZ = 0.8f;
    float finalZ = 0.3f;

    public void SetColor(Color c) => GetComponent<MeshRenderer>().material.color = c;

    public virtual void Reset()
    {
        StopAllCoroutines();
        transform.localRotation = Quaternion.Euler(startRot, 0, 0);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, startZ);
        canFire = true;
    }

    public virtual void Fire()
    {

        if (canFire)
        {

            AudioManager.PlayClip(sound, true, false);
            StartCoroutine(Animate());
        }

    }


    public IEnumerator Animate()
    {
        // Cleared first so Fire ignores calls until both phases finish.
        canFire = false;

        // Example: fireDelay 0.5 and animSplit 0.1 give 0.05 s of recoil and 0.45 s of return.
        float firstPart = fireDelay * animSplit;
        float secondPart = fireDelay * (1f - animSplit);

        float timer;

        timer = 0;
        while (timer <= firstPart)
        {
            timer += Time.deltaTime;
            transform.localRotation = Quaternion.Lerp(Quaternion.Euler(startRot, 0, 0), Quaternion.Euler(finalRot, 0, 0),
                timer / firstPart);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.Lerp(startZ, finalZ, timer / firstPart));
            yield return null;
        }

        timer = 0;
        while (timer <= secondPart)
        {
            timer += Time.deltaTime;
            transform.localRotation = Quaternion.Lerp(Quaternion.Euler(finalRot, 0, 0), Quaternion.Euler(startRot, 0, 0),
                timer / secondPart);
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, Mathf.Lerp(finalZ, startZ, timer / secondPart));
            yield return null;
        }

        canFire = true;
    }

}
