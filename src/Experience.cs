/*
 * An experience orb glides toward the player at suckSpeed units per second. When it collides with
 * the player-tagged object, it adds one to that Player's experience, plays a sound and destroys
 * itself.
 */
using UnityEngine;

public class Experience : MonoBehaviour {

    public float suckSpeed = 12f;
    public AudioClip pickupSound;
    SphereCollider collide;
    Rigidbody rigid;
    // Use this for initialization
    void Start () {
        collide = GetComponent<SphereCollider>();
        rigid = GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update () {
        rigid.mass = 0;
       transform.position = Vector3.MoveTowards(transform.position, Player.position, suckSpeed * Time.deltaTime);
    }

    void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.CompareTag("Player")) {
            collision.gameObject.GetComponent<Player>().experience++;
            AudioManager.PlayClip(pickupSound);
            Destroy(this.gameObject);
        }
    }
}
