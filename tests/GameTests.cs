/*
 * xUnit facts step the engine and check shots, hits by tag, the robot's aim, fire and death, the
 * player's game over and level completion by the states they leave. xUnit makes a new instance for
 * each fact, so the field initializer rebuilds the scene and resets the engine every time;
 * PlayerPrefs are not reset.
 */
using UnityEngine;
using Xunit;
using static Scene;

// One class, run in turn: the engine is shared.
public class GameTests {

    Scene scene = new Scene ();

    [Fact]
    public void BulletIsFired () {
        // The mass is set on the prefab and reaches the shot because Instantiate clones each
        // component's fields.
        scene.bullet.GetComponent<Rigidbody> ().mass = 2;
        GameObject shot = scene.Fire (new Vector3 (9, 0, 0));
        Play (1.4f);
        Assert.Equal (10f, shot.GetComponent<Rigidbody> ().velocity.z);
        Assert.Single (shot.GetComponent<AudioSource> ().played, scene.bullet.fireClip);
        Assert.True (shot);
        Play (0.2f);
        Assert.False (shot);
    }

    [Fact]
    public void BulletHitDependsOnTheTag () {
        PlayerHealth jet = Target<PlayerHealth> ("Jet", 2);
        CarHealth car = Target<CarHealth> ("RobotCar", 4);
        CiviliansAI civilian = Target<CiviliansAI> ("Civilians", 6);
        MafiaHealth mafia = Target<MafiaHealth> ("mafia", 8);
        Target<Collider> ("wall", 10);
        car.health = 10;
        scene.Fire (new Vector3 (0, 0, 13));
        Play (0.2f);
        Assert.Equal ([20f, 85f], new[] { scene.robot.enemyHealth, jet.health });
        Assert.True (!car && !civilian && !mafia && scene.bullet.blood.activeSelf && scene.bullet.sparkles.activeSelf);
        // The inactive prefab is never found, so this counts only the fired copies.
        Assert.Empty (Object.FindObjectsOfType<Bullet> ());
    }

    /// <summary>
    /// Each shot starts two units behind its target along z, and x keeps the pairs two units apart,
    /// beyond the 0.5 collider radius.
    /// </summary>
    T Target<T> (string tag, float x) where T : Component, new () {
        scene.Fire (new Vector3 (x, 0, 0));
        return Add<T> (tag, new Vector3 (x, 0, 2));
    }

    [Fact]
    public void RobotGuardsItsTarget () {
        scene.player.transform.position = new Vector3 (0, 0, -100);
        Play (1);
        Assert.Equal (0f, scene.robot.anime.parameters["Shoot"]);
        scene.player.transform.position = new Vector3 ();
        Play (3);
        // The robot at z = 15 looks at the origin: d = (0, 0, -15), so yaw is atan2 (0, -15) = 180
        // degrees and pitch is 0.
        Assert.Equal (new Vector3 (0, 180, 0), scene.robot.transform.eulerAngles);
        Assert.Equal (1f, scene.robot.anime.parameters["Shoot"]);
        // Held fire out of range, then fired and sounded every 2 x 0.5 s.
        Assert.Equal (85f, scene.player.health);
        Assert.Equal (3, scene.robot.GetComponent<AudioSource> ().played.Length);
    }

    [Fact]
    public void RobotDiesOnce () {
        RobotAI robot = scene.robot;
        // The score is read first because it keeps its value from earlier facts.
        int score = PlayerPrefs.GetInt ("score");
        Play (0.1f);
        robot.ReduceEnemyHealth (10);
        Assert.Equal (20f, robot.healthSlider.value);
        robot.ReduceEnemyHealth (20);
        // A blow after death must not raise the score again.
        robot.ReduceEnemyHealth (10);
        Assert.True (robot.GetComponent<bl_MiniMapItem> ().hidden && !robot.mainCanvas.activeSelf && robot.anime.parameters["Dead"] == 1);
        Assert.Equal (score + 100, PlayerPrefs.GetInt ("score"));
        Play (0.9f);
        Assert.True (robot);
        Play (0.2f);
        Assert.False (robot);
    }

    [Fact]
    public void PlayerAtNoHealthEndsTheGame () {
        scene.player.GetDamage (100);
        Assert.True (GameManager.Instance.isGameOver);
        Play (2);
        Assert.Empty (Object.FindObjectsOfType<Bullet> ());
    }

    [Fact]
    public void LevelIsCompleteWhenNoEnemyIsLeft () {
        Play (0.1f);
        Object.FindObjectOfType<LevelManager> ().CheckTasksCompletion ();
        Assert.False (GameManager.Instance.isGameOver);
        scene.robot.ReduceEnemyHealth (30);
        Assert.True (GameManager.Instance.isGameOver);
    }
}
