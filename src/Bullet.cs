using UnityEngine;

public class Bullet : MonoBehaviour {

    Rigidbody rb;
    public GameObject sparkles; // This is the spark that appear on the wall when the bullet collides
    public GameObject blood; // Blood model that appears on the Civilians when it collides
    // Start is called before the first frame update
    public AudioClip fireClip;
    void Start () {
        // Removes the bullet after 1.5 s even if it never hits anything.
        Destroy (gameObject, 1.5f);
        rb = GetComponent<Rigidbody> ();
        // A single impulse of 20 along the facing direction, so the speed depends on the Rigidbody
        // mass.
        rb.AddForce (transform.forward * 20, ForceMode.Impulse);
        GetComponent<AudioSource> ().PlayOneShot (fireClip);
    }

    // Update is called once per frame
    void Update () {

    }
    // OnCollisionEnter for all the Collision detection
    void OnCollisionEnter (Collision other) {
        if (other.collider.CompareTag ("Enemy")) {
            other.collider.GetComponent<RobotAI> ().ReduceEnemyHealth (10f);
            Debug.Log ("Coming here ");
        } else if (other.collider.CompareTag ("Player")) {
            other.collider.GetComponent<PlayerHealth> ().GetDamage (5f);
        } else if (other.collider.CompareTag ("Civilians")) {
            other.collider.GetComponent<CiviliansAI> ().GetDamage ();
            blood.SetActive (true);
        } else if (other.collider.CompareTag ("RobotCar")) {
            other.collider.GetComponent<CarHealth> ().ReduceHealth (10f);
        } else if (other.collider.CompareTag ("mafia")) {
            other.collider.GetComponent<MafiaHealth> ().Dead ();
        } else if (other.collider.CompareTag ("Jet")) {
            // Jet-tagged colliders take damage through PlayerHealth, at 15 per hit.
            other.collider.GetComponent<PlayerHealth> ().GetDamage (15f);
        } else {
            sparkles.SetActive (true);
        }

        // Any collision, tagged or not, removes the bullet 0.1 s later.
        Destroy (this.gameObject, 0.1f);
    }
}
