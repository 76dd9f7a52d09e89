/*
 * Controls an enemy that, while its target's squared distance is between 50 and maxRange, faces
 * the target, can walk toward it, and fires bullets and plays fire audio on separate timers.
 * Bullets call ReduceEnemyHealth. It updates the health slider and, at zero health, runs a
 * one-time death sequence: it hides the minimap item and canvas, asks LevelManager to check tasks,
 * spawns a blast, schedules destruction and adds 100 to the stored score. A GameManager game-over
 * flag halts the per-frame logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class RobotAI : MonoBehaviour {

    public GameObject bullet;
    public Transform bulletSpawnLocation;

    public float fireRate;
    public float fireRateSound;
    public float maxRange;
    public Transform target;

    public float enemyHealth;
    bool startFire;

    public GameObject mainCanvas;
    public Slider healthSlider;
    float nextFireTime,nextFireTimeSound;

    AudioSource audioSource;
    public bool lockToY = true;
    public GameObject blast;

    public bool isMovingEnemy;
    public bool isMoveIt;

    public Animator anime;
   
    Vector3 playerPos;

    bool isInRange;
    bool dead;
    bool triggerAnime = true;
    int index;
    private LevelManager levelScript;
    void Start () {
        audioSource = GetComponent<AudioSource> ();
        if (GetComponent<Animator>())
        {
            anime = GetComponent<Animator>();
            anime.SetBool("Shoot",true);
        }
        Invoke("StopMovement",7);
        levelScript = FindObjectOfType<LevelManager>();
    }

    /// <summary>
    /// Defining this callback means root motion is not applied automatically, so position advances
    /// along forward at the animator's WalkSpeed per second instead.
    /// </summary>
    void OnAnimatorMove () {
        if (anime)
        {
            transform.position += transform.forward * anime.GetFloat ("WalkSpeed") * Time.deltaTime;
        }
    }
    
    void Update () {
        mainCanvas.transform.LookAt (target);
        playerPos = target.position - transform.position;
       
        if (GameManager.Instance.isGameOver)
        {
            StopAnimation();
            return;
        }
        
        // maxRange is compared with squared distance, so with maxRange 400 the enemy engages
        // between about 7.07 and 20 units away.
        if (playerPos.sqrMagnitude < maxRange && playerPos.sqrMagnitude > 50)  // To Check the Distance between the player and the enemy
        {
            isInRange = true;
        }
        else
        {
            isInRange = false;
        }

        if (!isInRange) // if player is out of range stop the running 
        {
            StopAnimation();
        }


        if (isInRange)
        {
            if(anime){
            anime.SetBool("Shoot", true); // To start the Shooting Animation
            }
            
        }
        else if (!isInRange && anime)
        {
            anime.SetBool("Shoot", false);
        }

        // Dead enemies stop here, so they keep their canvas facing the target but never aim or
        // fire again.
        if (!isInRange || dead)
            return;

        transform.LookAt (target);

        if (isMoveIt)
        {
            transform.Translate(Vector3.forward * 1.1f * Time.deltaTime);
        }

        if (lockToY) {
            transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
        }

        bulletSpawnLocation.LookAt (target);

        // nextFireTime ends at the shot time plus fireRate, and the check adds fireRate again, so
        // with fireRate 1 a shot at t=3 sets it to 4 and the next fires after t=5.
        if (Time.time > nextFireTime + fireRate) {
            nextFireTime = Time.time;
            Instantiate (bullet, bulletSpawnLocation.position, bulletSpawnLocation.rotation);
            nextFireTime += fireRate;
        }

        if (Time.time > nextFireTimeSound + fireRateSound)
        {
            nextFireTimeSound = Time.time;
            if (audioSource)
            {
                audioSource.Play ();
            }
            nextFireTimeSound += fireRateSound;
        }

        if (triggerAnime)
        {
            triggerAnime = false;
            StartAnimation();
        }
        
    }

    public void ReduceEnemyHealth (float damage)
    {
        enemyHealth -= damage;
        healthSlider.value = enemyHealth;

        // The dead flag lets this block run only once, so later hits still lower health and the
        // slider but never repeat the score or destruction.
        if (enemyHealth <= 0 && !dead)
        {
            dead = true;
            Debug.Log("Enemy is dying ");
            if (GetComponent<bl_MiniMapItem>())
            {
                GetComponent<bl_MiniMapItem>().HideItem();
            }
            if (anime)
            {
                anime.SetTrigger("Dead");
            }
            mainCanvas.SetActive(false);
            transform.parent = null;
            levelScript.CheckTasksCompletion();
            if (blast)
            {
                GameObject blastEffect = Instantiate(blast, transform.position, transform.rotation);
                Destroy(blastEffect, 2f);
            }

            // Moving enemies stay 3 seconds before removal, others 1 second.
            if (isMoveIt)
            {
                Destroy(this.gameObject, 3f);
            }
            else
            {
                Destroy (this.gameObject, 1f);
            }
            // An unset score key reads as 0, so the first kill stores 100.
            PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score") + 100);
        }
    }

    void StartAnimation()
    {
        startFire = true;
        if (anime)
        {
        }
    }

    void StopAnimation ()
    {
        startFire = false;
        if (anime)
        {
        }
        // Resetting this makes the next in-range frame call StartAnimation again.
        triggerAnime = true;
    }
    void StopMovement()
    {
        if (anime)
        {
            anime.SetBool("Shoot",false);
        }
    }

}
