/*
 * A short-lived particle effect that removes itself 0.1 seconds after starting and tints its
 * particles green.
 */
using UnityEngine;
using Gallanix;

public class HitIndicator : MonoBehaviour {
    ParticleSystem particleSys;

    void Start() {
        Destroy(gameObject, 0.1f);

        particleSys = GetComponent<ParticleSystem>();

        var settings = particleSys.main;
        settings.startColor = Colors.green;
    }

    void Update() {
        
    }
}
