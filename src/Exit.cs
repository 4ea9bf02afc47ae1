/*
 * While it exists, an exit pulls the player toward itself every frame. On the first player-tagged
 * trigger contact it waits two seconds and then asks GameManager to load the next level. At start
 * it also plays its sound and tints its particles with the exit color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Exit : MonoBehaviour {

    ParticleSystem particleSys;
    ParticleSystem.MainModule main;
    ParticleSystem.Particle[] particles;

    public AudioClip exitSound;
    bool exited;
    public float suckSpeed = 25f;

    void Start() {
        AudioManager.PlayClip(exitSound, this.transform.position, false);
        particleSys = GetComponent<ParticleSystem>();
        main = particleSys.main;
        main.startColor = GameSettings.exitColor;
    }

    void Update()
    {
        Player.player.transform.position = Vector3.MoveTowards(Player.player.transform.position, this.transform.position, suckSpeed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Player")) {
            // exited stops repeated trigger entries from starting more level loads.
            if (!exited) {
                exited = true;
                StartCoroutine(GoToNextLevel());
            }
        }
    }

    IEnumerator GoToNextLevel() {
        yield return new WaitForSeconds(2f);
        GameManager.manager.NextLevel();
    }
}
