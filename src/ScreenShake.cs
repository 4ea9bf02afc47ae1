/*
 * Defines a component whose Start and Update methods contain no statements.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour {
    void Start() {
        
    }

    void Update() {
        
    }
}
