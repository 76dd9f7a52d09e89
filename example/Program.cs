// The start: one scene, built in code and played.
using UnityEngine;
using UnityEngine.UI;

// Building the scene resets the shared engine, so only the objects it creates take part.
Scene scene = new Scene ();
// Five seconds of 0.02 s steps, about 250, pass before any shot is fired.
Scene.Play (5);
// Shots in place of the player's weapon, not in this project.
while (scene.robot) {
    // The shot is copied from the hidden prefab at z = 1 with zero rotation, so its forward is +z,
    // toward the robot at z = 15.
    scene.Fire (new Vector3 (0, 0, 1));
    // The loop ends once the robot's object is destroyed, which makes it convert to false.
    Scene.Play (1);
}
Debug.Log ($"Robot removed; player health {scene.player.health}, score {PlayerPrefs.GetInt ("score")}, game over {GameManager.Instance.isGameOver}");

public class Scene {

    public Bullet bullet;
    public PlayerHealth player;
    public RobotAI robot;

    public Scene () {
        // This clears the objects, timers and clock, so it must come before any GameObject is
        // made.
        Engine.Reset ();
        // Its Awake runs here and sets the global instance that the player's damage relies on.
        new GameObject ().AddComponent<GameManager> ();
        new GameObject ().AddComponent<LevelManager> ();
        player = Add<PlayerHealth> ("Player", new Vector3 ());
        // The object is inactive, so the engine neither updates nor moves it; only its copies act.
        bullet = Hidden ().AddComponent<Bullet> ();
        bullet.gameObject.AddComponent<Rigidbody> ();
        bullet.gameObject.AddComponent<AudioSource> ();
        bullet.fireClip = new AudioClip ();
        bullet.blood = Hidden ();
        bullet.sparkles = Hidden ();
        robot = Add<RobotAI> ("Enemy", new Vector3 (0, 0, 15));
        robot.gameObject.AddComponent<Animator> ();
        robot.gameObject.AddComponent<AudioSource> ();
        robot.gameObject.AddComponent<bl_MiniMapItem> ();
        robot.bullet = bullet.gameObject;
        robot.bulletSpawnLocation = new GameObject ().transform;
        robot.bulletSpawnLocation.position = new Vector3 (0, 0, 14);
        robot.target = player.transform;
        robot.mainCanvas = new GameObject ();
        robot.healthSlider = robot.mainCanvas.AddComponent<Slider> ();
        robot.blast = Hidden ();
        (robot.maxRange, robot.fireRate, robot.fireRateSound, robot.enemyHealth) = (400, 0.5f, 0.5f, 30);
    }

    public GameObject Fire (Vector3 from) => Object.Instantiate (bullet.gameObject, from, new Quaternion ());

    public static T Add<T> (string tag, Vector3 position) where T : Component, new () {
        GameObject thing = new GameObject { tag = tag };
        thing.transform.position = position;
        thing.AddComponent<Collider> ();
        return thing.AddComponent<T> ();
    }

    static GameObject Hidden () {
        GameObject thing = new GameObject ();
        thing.SetActive (false);
        return thing;
    }

    /// <summary>
    /// Steps are a fixed 0.02 s, so Play (1) runs about 50 of them.
    /// </summary>
    public static void Play (float seconds) {
        for (float time = 0; time < seconds; time += 0.02f) {
            Engine.Step (0.02f);
        }
    }
}
