/*
 * Sets the game-over flag when no robot found has health above zero, even when there are no
 * robots; one living robot returns early.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public void CheckTasksCompletion () {
        // Dying robots stay until their delayed Destroy.
        foreach (RobotAI enemy in FindObjectsOfType<RobotAI> ()) {
            if (enemy.enemyHealth > 0) {
                return;
            }
        }
        Debug.Log ("Level complete");
        GameManager.Instance.isGameOver = true;
    }
}
