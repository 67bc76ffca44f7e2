/*
 * Drives a native NPC through three states kept in currentState: roaming inside a rectangular
 * zone, chasing whoever hurt it, and heading back to the zone. Update runs the current state each
 * frame. takeDamage, reached through IEntity by attackers, is the only way into Attacking, and it
 * records the attacker and the spot where combat began. Attacking ends when the enemy is gone or
 * inactive, or the native strays beyond combatRadius of that spot. Returning ends once the native
 * is inside the zone, which resumes Roaming. The RechargeAttack coroutine deals hits, and HP,
 * regained only while roaming, is mirrored on a child slider.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.UI;

public class NativeManager: MonoBehaviour, IEntity
{
    AudioManager audioManager;
    [SerializeField] Animator animator;
    public float maxHP = 100.0f;
    /// <summary>
    /// While roaming, HP regains HPregen every HPregenInterval seconds, that is 5 HP per 2 s, so
    /// going from 40 to 100 HP takes 12 ticks.
    /// </summary>
    float HPregen = 5.0f;
    float HPregenInterval = 2.0f;
    float roamInterval = 5.0f;

    /// <summary>
    /// Only ZonebotLeft, ZonebotRight and ZoneTopLeft bound the roaming rectangle (x from
    /// bottom-left to bottom-right, z from bottom-left to top-left), while all four corners feed
    /// ZoneCenter.
    /// </summary>
    public Vector3 ZoneTopRight;
    public Vector3 ZoneTopLeft;
    public Vector3 ZonebotLeft;
    public Vector3 ZonebotRight;
    public Vector3 ZoneCenter;
    /// <summary>
    /// Set to the native's position when it is first hit, and the chase is dropped once the native
    /// is more than combatRadius from it.
    /// </summary>
    public Vector3 CombatStart;

    public int nativeDamage = 20;
    float attackCooldown = 5.0f;
    bool canStartAttack = true;
    /// <summary>
    /// An attack starts within attackRange, but the hit lands only if the enemy is still within
    /// melleeRange one second later.
    /// </summary>
    float attackRange = 2.2f;

    float rotationSpeed = 7f;
    float speed = 8f;
    float combatRadius = 100;
    float melleeRange = 2.2f;

    Constants.NativeState currentState;
    
    NavMeshAgent navMeshAgent;
    public float HP;
    float nextHPregenTime;
    Slider HPslider;
    float nextRoamTime;

    public Terrain island;

    GameObject currentEnemy;
    /// <summary>
    /// True when the attacker is a cannibal enemy, in which case the native turns to face it
    /// without closing in.
    /// </summary>
    bool standOff = false;

    void Start()
    {
        // Find the AudioManager object in the scene
        audioManager = FindObjectOfType<AudioManager>();

        if (!audioManager)
        {
            Debug.LogError("audioManager not found");
        }

        Vector3 currentPos = transform.position;

        HP = maxHP;
        navMeshAgent = GetComponent<NavMeshAgent>();
        if (!navMeshAgent) {
            Debug.LogError("navMeshAgent not found");
        }

        navMeshAgent.enabled = true;
        // Warp places the agent at the scene position without pathing there, so it starts from
        // where the native was placed.
        navMeshAgent.Warp(currentPos);

        HPslider = GetComponentInChildren<Slider>();
        if (!HPslider){
            Debug.LogError("HPslider not found");
        }

        // The slider shows missing health as 1 - HP/maxHP, so 0 means full health, and 60 of 100
        // HP reads 0.4.
        HPslider.value = 0.0f;
        currentState = Constants.NativeState.Roaming;

        if (currentPos.y != transform.position.y) {
            Debug.Log("AWDDD");
        }

        transform.position = currentPos;

        // Each native heads back to the center of its own zone.
        ZoneCenter = (ZoneTopRight + ZoneTopLeft + ZonebotLeft + ZonebotRight) / 4.0f;
    }

    void Update()
    {
        switch (currentState) {
            case Constants.NativeState.Roaming:
                // If the NPC has reached the destination, stop the walking animation
                if (navMeshAgent.remainingDistance == 0.0f) {
                    animator.SetBool("IsWalking", false);
                }

                if (Time.time >= nextRoamTime)
                {
                    SetRandomDestination();

                    // The next pick comes 7 to 11 seconds later, 5 plus a random 2 to 6.
                    nextRoamTime = Time.time + roamInterval + Random.Range(2.0f, 6.0f);
                }

                // nextHPregenTime starts at 0, so the first regen tick after damage happens at
                // once, and later ticks are clamped to maxHP.
                if (HP != maxHP && Time.time >= nextHPregenTime)
                {
                    HP += HPregen;
                    if (HP >= maxHP) {
                        HP = maxHP;
                    }
                    HPslider.value = 1.0f - (HP/ maxHP);

                    nextHPregenTime = Time.time + HPregenInterval;
                }
                break;
            case Constants.NativeState.Attacking:
                // The chase continues only while the enemy object still exists and is active, and
                // the native stays within combatRadius (100) of CombatStart.
                if (currentEnemy && currentEnemy.activeSelf && Vector3.Distance(transform.position, CombatStart) <= combatRadius) {
                    Debug.Log(Vector3.Distance(transform.position, CombatStart));
                    if (standOff == false) {
                        moveNativeInDirection(currentEnemy.transform.position - transform.position);
                    } else {
                        rotateNativeInDirection(currentEnemy.transform.position - transform.position);
                        animator.SetBool("IsRunning", false);
                        animator.SetBool("IsWalking", false);
                    }
                    
                    // canStartAttack stays false for the whole coroutine, so only one attack runs
                    // at a time.
                    if (canStartAttack && Vector3.Distance(transform.position, currentEnemy.transform.position) <= attackRange) {
                        animator.SetBool("IsRunning", false);
                        StartCoroutine(RechargeAttack());
                    }
                    
                    
                } else {
                    if (standOff == true){standOff = false;}
                    // Dropping the path and slowing to 4 lets Returning steer with Move toward
                    // ZoneCenter.
                    navMeshAgent.ResetPath();
                    currentState = Constants.NativeState.Returning;
                    navMeshAgent.speed = 4;
                }
                break;
            case Constants.NativeState.Returning:
                // This is an axis-aligned bounds test against the same corners
                // SetRandomDestination samples from, and it breaks out before any movement on the
                // frame of arrival.
                if (transform.position.x >= ZonebotLeft.x && transform.position.x <= ZonebotRight.x && transform.position.z >= ZonebotLeft.z && transform.position.z <= ZoneTopLeft.z) {
                    animator.SetBool("IsRunning", false);
                    animator.SetBool("IsWalking", true);
                    currentState = Constants.NativeState.Roaming;
                    break;
                }
                    
                moveNativeInDirection(ZoneCenter - transform.position);
                break;
        }
    }

    /// <summary>
    /// Takes 1 s of wind-up, then deals damage if the enemy is still alive and in melee range, then
    /// waits attackCooldown - 1 so attacks start at most every 5 s.
    /// </summary>
    IEnumerator RechargeAttack()
    {
        IEntity entity = currentEnemy.GetComponent<IEntity>();
        canStartAttack = false;
        animator.SetBool("IsAttacking", true);

        yield return new WaitForSeconds(1.0f);
        // The enemy may have been destroyed or walked away during the wind-up, so both are
        // rechecked before damage.
        if (entity != null && currentEnemy && Vector3.Distance(gameObject.transform.position, currentEnemy.transform.position) <= melleeRange)
        {
            audioManager.PlaySound(Constants.punchSounds[Random.Range(0, Constants.punchSounds.Count)]);
            entity.takeDamage(nativeDamage, gameObject);
        }
        animator.SetBool("IsAttacking", false);
        
        yield return new WaitForSeconds(attackCooldown - 1.0f);
        canStartAttack = true;
    }

    void SetRandomDestination()
    {
        animator.SetBool("IsWalking", true);

        // Generate a random position within the zone bounds
        float randomX = Random.Range(ZonebotLeft.x, ZonebotRight.x);
        float randomZ = Random.Range(ZonebotLeft.z, ZoneTopLeft.z);
        // SampleHeight gives the terrain height under the chosen x and z, so the destination sits
        // on the island surface.
        float randomY = island.SampleHeight(new Vector3(randomX, 0, randomZ));

        // Set the destination for the NavMeshAgent
        navMeshAgent.SetDestination(new Vector3(randomX, randomY, randomZ));
    }

    void moveNativeToPoint(Vector3 point) {
        // Comparing with the current destination keeps repeated calls with the same point from
        // re-requesting a path.
        if (navMeshAgent.destination != point) {
            Vector3 direction = point - transform.position;

            // set navMeshAgent.SetDestination to point
            navMeshAgent.SetDestination(point);

            // rotate to point
            float targetRotation = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, targetRotation, 0f), rotationSpeed * Time.deltaTime);
        }
    }

    void moveNativeInDirection(Vector3 direction) {
        animator.SetBool("IsWalking", false);
        animator.SetBool("IsRunning", true);

        // The y component is replaced by -1 before normalizing, so (3, 0, 4) becomes (3, -1,
        // 4)/√26, biasing each step downward while the agent stays on the NavMesh.
        Vector3 fixedDir = new Vector3(direction.x, -1.0f, direction.z);
        // move in the given direction
        fixedDir = Vector3.Normalize(fixedDir);
        // Move shifts the agent directly each frame, without pathfinding, at the agent's speed
        // (speed in a chase, 4 going home) in units per second.
        navMeshAgent.Move(fixedDir * navMeshAgent.speed * Time.deltaTime);

        float targetRotation = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
        // Slerp with a factor of rotationSpeed * deltaTime (about 0.12 at 60 fps) eases the facing
        // toward the target rather than snapping.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, targetRotation, 0f), rotationSpeed * Time.deltaTime);
    }
    void rotateNativeInDirection(Vector3 direction) {
        float targetRotation = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, targetRotation, 0f), rotationSpeed * Time.deltaTime);
    }

    public void takeDamage(int damage, GameObject attacker) {
        audioManager.PlaySound(Constants.painSounds[Random.Range(0, Constants.painSounds.Count)]);
        // Only the first hit outside combat picks the enemy, and later hits during a chase change
        // health but not the target.
        if (currentState != Constants.NativeState.Attacking) {
            // start to chase the attacker
            if (attacker.tag == "Enemy") {
                EnemyManager attackerManager = attacker.GetComponent<EnemyManager>();
                if (attackerManager && attackerManager.enemyType == Constants.EnemyType.Cannibal) {
                    standOff = true;
                }
            }
            navMeshAgent.ResetPath();
            CombatStart = transform.position;
            currentEnemy = attacker;
            currentState = Constants.NativeState.Attacking;
            navMeshAgent.speed = speed;
            HPslider.gameObject.SetActive(true);
        }

        // Damage equal to or above the remaining HP destroys the native, so 20 damage at 20 HP is
        // fatal.
        if (damage < HP) {
            HP -= damage;
            HPslider.value = 1.0f - (HP / maxHP);
        } else {
            audioManager.PlaySound(Constants.deathSounds[Random.Range(0, Constants.deathSounds.Count)]);
            Destroy(gameObject);
        }
        
    }

}
