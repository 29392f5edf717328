/*
 * Drives an enemy that, once the player is within distance, stops its patrol, turns toward the
 * player, plays its fire animation and drains the shared player health. Every fireRatio seconds it
 * also plays a shared sound and stamps mainGame.hitedtime, which shows the hit overlay. Out of
 * range it hides its flame and hands control back to the patrol behaviour, or idles if there is
 * none. Start must run before Update, because Start looks up player, status and enemySound.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{

    public AnimationClip animIdle;
    public AnimationClip animFire;
    public PatrolBehavior patrolBehavior;

    public float distance = 20;
    public float fireRatio = 5;

    private Status status;
    private Transform player;

    /// <summary>
    /// Set to the start time, so the first shot comes fireRatio seconds after Start; e.g. Start at
    /// 3 s with a ratio of 5 gives a first shot at 8 s or later, and only if the player is in range
    /// then.
    /// </summary>
    private float fireTime;

    private float turnSpeed = 5;

    private float Speed = 100;

    private Transform target;
    public GameObject flame;
    private AudioSource enemySound;

    private Vector3 _dir;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;

        if (status == null)
        {
            status = GetComponent<Status>();
        }

        enemySound = GameObject.FindGameObjectWithTag("enemySound").audio;

        fireTime = Time.time;
    }

    private void Update()
    {
        // A dead enemy does nothing here, so its flame and patrol stay as the last live frame left
        // them.
        if (status.hp <= 0)
        {
            return;
        }

        if (Vector3.Distance(player.position, transform.position) <= distance)
        {
            // These global flags freeze the enemy only while the player is in range; the
            // out-of-range branch still runs.
            if (Global.isleveleClear == true || Global.isPause == true || Global.attack == true || Global.isSucess == true)
            {
                return;
            }

            if (flame != null)
            {
                flame.SetActive(true);
            }
            if (patrolBehavior != null)
            {
                patrolBehavior.enabled = false;
            }

            if (player)
            {
                _dir = player.position - rigidbody.position;
                // Zeroing y keeps the turn horizontal, so the enemy never tilts up or down toward
                // the player.
                _dir.y = 0;
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(_dir), turnSpeed * Time.deltaTime);

                // Health falls by 0.09 each frame in range, not scaled by deltaTime.
                Global.playerHealth = Global.playerHealth - 0.09f;
            }

            animation.Play(animFire.name, PlayMode.StopAll);

            if (fireTime + fireRatio <= Time.time)
            {
                fireTime = Time.time;
                enemySound.Play();
                Fire();

            }
        }
        else
        {
            if (flame != null)
            {
                flame.SetActive(false);
            }
            if (patrolBehavior != null)
            {
                patrolBehavior.enabled = true;
            }
            else
            {
                animation.Play(animIdle.name, PlayMode.StopAll);
            }
        }
    }

    void StopSound()
    {
        enemySound.Stop();
    }

    private void Fire()
    {

        mainGame.hitedtime = Time.time;
    }
}
