/*
 * Awake makes the newest instance global; it carries the game-over flag.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public static GameManager Instance;
    public bool isGameOver;

    void Awake () {
        Instance = this;
    }
}
