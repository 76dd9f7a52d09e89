/*
 * Subtracts damage from health and destroys the object at zero or below.
 */
using UnityEngine;

public class CarHealth : MonoBehaviour {

    public float health;

    public void ReduceHealth (float damage) {
        health -= damage;
        if (health <= 0) {
            Destroy (gameObject);
        }
    }
}
