/*
 * Damage lowers health from 100; at zero or below, the game is over.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour {

    public float health = 100;

    public void GetDamage (float damage) {
        health -= damage;
        if (health <= 0) {
            GameManager.Instance.isGameOver = true;
        }
    }
}
