/*
 * Runs one enemy's AI each frame. It measures the distance to the player, picks Idle, Patrol,
 * ChasePlayer or Attack from the detection, near and attack ranges, and steers either the
 * NavMeshAgent or the navMove path follower. It also sends a smoothed speed to the Animator.
 * Attacks are started through animator parameters, and canAttack limits them to one every two
 * seconds. Hits from the player come in through SetReaction, which subtracts the player's attack
 * damage and, at zero health, plays a death animation and turns this component off. While the
 * component is enabled it listens to the player's static alarmTriggered event, and the animator
 * state callbacks switch particular attack colliders on and off.
 */
using UnityEngine;
using SWS;
namespace ZALNEBEX
{
    [AddComponentMenu("ZALNEBEX/ZALNEBEXEnemyScript")]
    [RequireComponent(typeof(navMove))]

    public class ZALNEBEXEnemyScripts : MonoBehaviour
    {
        //Player Variables
        [Tooltip("Player Character Reference")]
        [Header("AI Essentials:")]
        public GameObject player;

        [Tooltip("Current State of AI")]
        public State currentState = State.Patrol;

        [Tooltip("Current distance from Player")]
        public float distance;

        /// <summary>
        /// Copied once in Start from the player component, so later changes to the player's value
        /// do not reach this enemy.
        /// </summary>
        private int playerAttackDamage;

        [Tooltip("Range for Detecting Player")]
        [Range(5, 15)]
        public float playerDetectionRange;

        [Tooltip("Range for Attacking")]
        [Range(0, 2)]
        public float attackRange;

        [Range(2, 4)]
        [Tooltip("Range for EnemyWalk when very close to Player")]
        public float nearRange;

        private bool canAttack;

        /// <summary>
        /// Set on every frame the player is within detection range, and cleared only once the enemy
        /// is back near its start and its path has been restored.
        /// </summary>
        private bool returningAfterDetection;

        //Alarm Variables
        [Tooltip("Check if you want it to detect Alarms\nPS. Only check if you have properly setup the Alarm System on Player")]
        [Header("Alarm Detection")]
        public bool canDetectAlarm;

        [Tooltip("Current distance from Alarm Location")]
        public float distanceFromAlarm;

        [Tooltip("Range for Detecting Alarm")]
        [Range(5, 25)]
        public float alarmRange;
        private Transform alarmLocation;
        private Vector3 alarmTriggerPosition;

        [Header("AlarmArea")]
        public int AlarmArea;

        [Tooltip("Checks if Enemy is Dead")]
        public bool isDead;

        //Component Variables
        private Animator anim;
        private float speed;
        [Tooltip("Maximum Health of Enemy")]
        [Header("Enemy Stats:")]
        public int enemyHealth = 100;

        [Tooltip("Enemy Attack Power")]
        [Range(5, 50)]
        public int enemyAttackDamage = 10;

        [Tooltip("Enemy Colliders to Enable/Disable during Attacks")]
        [Header("Enemy Rig:")]
        public Collider[] bodyParts;
        NavMeshAgent agent;

        AdjustSpeedWithAnimation_NavMove adjAgentSpeed;

        navMove navMoveComponent;


        [Tooltip("Takes the defined path if override is checked, If not sets to the NavMove Default Path for rerouting purposes")]
        [Header("Navigation System:")]
        public PathManager wayPoints;

        [Tooltip("Check if you want to override NavMove Path")]
        public bool canOverridePath;


        //Rotation Variables
        [HideInInspector]
        public bool lookAtPlayer;

        [Header("Override Enemy States")]
        [Tooltip("Check This if You want to Control States From Outside")]
        public bool canOverrideStates;


        /// <summary>
        /// Lets only the first frame of a detection switch to ChasePlayer. It is set again whenever
        /// the player is beyond attack range or detection range.
        /// </summary>
        private bool canUpdateDestination;
        private bool canSetReactionTrigger;
        /// <summary>
        /// The enemy's position at Start. Once the player is lost, the enemy walks back here
        /// whenever it is more than 2.5 units away.
        /// </summary>
        private Vector3 waypointStartPosition;

        private float distanceFromWaypointStart;
        private ZALNEBEXAlarmScript[] alarms;

        private void OnEnable()
        {
            ZALNEBEXPlayerScripts.alarmTriggered += UpdateAlarmLocation;
        }

        private void OnDisable()
        {
            ZALNEBEXPlayerScripts.alarmTriggered -= UpdateAlarmLocation;
        }

        private void Awake()
        {
            agent = GetComponent<NavMeshAgent>();
            anim = GetComponent<Animator>();
            adjAgentSpeed = GetComponent<AdjustSpeedWithAnimation_NavMove>();
            navMoveComponent = GetComponent<navMove>();
        }

        void Start()
        {
            canUpdateDestination = true;

            playerAttackDamage = player.GetComponent<ZALNEBEXPlayerScripts>().playerAttackDamage;

            canAttack = true;

            // Without an override path, the enemy takes navMove's current container, so the reset
            // in Update always has a path to restore.
            if (canOverridePath && wayPoints != null)
            {
                navMoveComponent.SetPath(wayPoints);
            }
            else
            {
                wayPoints = navMoveComponent.pathContainer;
            }

            waypointStartPosition = transform.position;
            // Runs after the waypoint setup and does nothing unless canDetectAlarm is set.
            GetAlarmRefferece();
        }

        void Update()
        {
            if (!isDead)
            {
                UpdateDistance();
                //Speed Control with States//
                switch (currentState)
                {
                    case State.Idle:
                        speed = 0f;
                        break;
                    case State.Patrol:
                        // The speed moves 10% of the way to its target each frame, so from 0 it
                        // goes 0.05, 0.095, 0.1355 and so on toward 0.5.
                        speed = Mathf.Lerp(speed, 0.5f, 0.1f);
                        break;
                    case State.ChasePlayer:
                        speed = Mathf.Lerp(speed, 1f, 0.1f);
                        break;
                    case State.Attack:
                        speed = 0f;
                        break;
                }

                //Player State Changeing Override
                if (!canOverrideStates)
                {
                    //State Updates for Patroling, Chasing and Attacking
                    if (distance <= playerDetectionRange)
                    {
                        returningAfterDetection = true;
                        agent.SetDestination(player.transform.position);
                        if (canUpdateDestination)
                        {
                            canUpdateDestination = false;
                            currentState = State.ChasePlayer;
                        }
                    }
                    // These checks run in order, and each one can overwrite the state set before
                    // it. With a detection range of 10, a near range of 3 and an attack range of
                    // 1.5: at 8 units the enemy chases; at 2.5 it still steers to the player but
                    // its state ends as Patrol; at 1 it attacks; at 12 it patrols and returns.
                    if (distance > attackRange)
                    {
                        canUpdateDestination = true;
                        currentState = State.ChasePlayer;
                    }
                    if (distance < nearRange)
                    {
                        currentState = State.Patrol;
                    }
                    if (distance > playerDetectionRange)
                    {
                        canUpdateDestination = true;
                        currentState = State.Patrol;
                        lookAtPlayer = false;

                        // More than 2.5 units from the start after a detection, the agent heads
                        // back to the start. Within that distance, the path is reset once and
                        // navMove resumes.
                        if (distanceFromWaypointStart > 2.5f && returningAfterDetection)
                        {
                            Debug.Log("Moving Back to Start");
                            agent.SetDestination(waypointStartPosition);
                        }
                        else
                        {
                            if (returningAfterDetection)
                            {
                                Debug.Log("Resetting Path");
                                navMoveComponent.moveToPath = true;
                                returningAfterDetection = false;
                                navMoveComponent.SetPath(wayPoints);
                            }
                            navMoveComponent.Resume();
                        }
                    }
                    if (distance <= attackRange)
                    {
                        currentState = State.Attack;
                        lookAtPlayer = true;
                        // Setting the agent's speed to 0 stops it while the enemy attacks.
                        agent.speed = 0;
                        // Reaching attack range clears the player's shared alarm flag, which also
                        // ends alarm steering for every other enemy.
                        player.GetComponent<ZALNEBEXPlayerScripts>().alarmTriggeredByPlayer = false;
                    }


                    // canAttack is cleared here and restored two seconds later by the Invoke in
                    // SetAttack. An attack also waits until the player's own Attacking flag is
                    // off.
                    if (currentState == State.Attack && canAttack && !player.GetComponent<ZALNEBEXPlayerScripts>().isDead)
                    {
                            if (!player.GetComponent<Animator>().GetBool("Attacking"))
                            {
                                SetAttack(401);
                                canAttack = false;
                            }
                    }
                }

                //Look At Function
                if (lookAtPlayer && player.GetComponent<Animator>().GetBool("OnGround"))
                {
                    var targetPos = player.transform.position;
                    targetPos.y = transform.position.y;
                    transform.LookAt(targetPos);
                    // Root motion is on only while the enemy faces the player, and the next check
                    // turns it off otherwise.
                    anim.applyRootMotion = true;
                }

                if (!lookAtPlayer)
                {
                    anim.applyRootMotion = false;
                }

                //Set Attack Reaction Trigger
                if (!player.GetComponent<Animator>().GetBool("Attacking"))
                {
                    canSetReactionTrigger = true;
                }

                // Runs after the state checks, so while the shared alarm flag is set it overrides
                // any chase or return destination of an enemy that detects alarms.
                if (canDetectAlarm && player.GetComponent<ZALNEBEXPlayerScripts>().alarmTriggeredByPlayer)
                {
                    // alarmTriggerPosition is the player's position at the moment the alarm event
                    // last fired.
                    agent.SetDestination(alarmTriggerPosition);
                }



                //Invoke Speed
                SetSpeed();
            }
        }

        //Attack Function
        public void SetAttack(int ATK_ID)
        {
            // The ID is written before the trigger fires, so the attack transition reads the new
            // value.
            anim.SetInteger("ATK_ID", ATK_ID);
            anim.SetTrigger("EnemyAttack");
            // Calls ResetCanAttack by name; the CancelInvoke on death removes it if it is still
            // pending.
            Invoke("ResetCanAttack", 2f);
        }

        //Reaction Function
        public void SetReaction(int HIT_ID, string AttackOrigin, string OriginTag)
        {
            // The damage is the player's attack damage captured in Start, whatever HIT_ID is.
            // Example: from 100 health, ten hits of 10 bring it to 0.
            enemyHealth -= playerAttackDamage;

            if (enemyHealth >= 1)
            {
                anim.SetInteger("HIT_ID",HIT_ID);
            }
            else if(enemyHealth <= 0 && !isDead)
            {
                Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
                foreach (Rigidbody body in bodies)
                {
                    body.interpolation = RigidbodyInterpolation.Interpolate;
                }
                canAttack = false;
                // Drops the pending ResetCanAttack so a dead enemy never gets canAttack back.
                CancelInvoke();
                isDead = true;
                anim.SetBool("Dead", true);
                // Because isDead is already true, DisableColliders gathers every collider in the
                // children and turns them all off, not just the listed bodyParts.
                DisableColliders();

                // Dead_ID is chosen by AttackOrigin, and the first two groups also require
                // OriginTag "PlayerBody". If no group matches, Dead_ID keeps its previous value.
                if (AttackOrigin == "LeftHand" || AttackOrigin == "DaggerB")
                {
                    if (OriginTag == "PlayerBody")
                    {
                        Debug.Log("Setting DeathID: " + AttackOrigin);
                        anim.SetInteger("Dead_ID", 201);
                    }

                }
                if (AttackOrigin == "ShovelA" || AttackOrigin == "CrowbarA" || AttackOrigin == "BaseBallA" || AttackOrigin == "DaggerA" || AttackOrigin == "RighteHand")
                {
                    if (OriginTag == "PlayerBody")
                    {
                        Debug.Log("Setting DeathID: " + AttackOrigin);
                        anim.SetInteger("Dead_ID",200);
                    }
                    
                }
                if (AttackOrigin == "rightFoot_trigger" || AttackOrigin == "DaggerC")
                {
                    anim.SetInteger("Dead_ID", 202);
                }
                if (AttackOrigin == "ShovelB" || AttackOrigin == "CrowbarB" || AttackOrigin == "BaseBallB")
                {
                    Debug.Log("Setting Death_ID: " + AttackOrigin);
                    anim.SetInteger("Dead_ID", 203);
                }
                

                navMoveComponent.Stop();
                navMoveComponent.enabled = false;
                currentState = State.Idle;
                agent.enabled = false;
                // Turning the component off stops Update; other scripts can still read isDead.
                enabled = false;
            }
            // Reacting fires for both a hit and a death, so the animator tells them apart by
            // HIT_ID or Dead.
            anim.SetTrigger("Reacting");
        }

        //Speed Update
        public void SetSpeed()
        {
            anim.SetFloat("Speed", speed);
            // The animator speed is pushed first, and AdjustSpeedWithAnimation_NavMove then
            // applies it.
            adjAgentSpeed.SetAnimatorSpeed();
        }

        //Updates Distance with Player
        public void UpdateDistance()
        {
            distance = Vector3.Distance(transform.position, player.transform.position);

            if (canDetectAlarm && alarmLocation != null)
            {
                distanceFromAlarm = Vector3.Distance(transform.position, alarmLocation.position);
            }

            distanceFromWaypointStart = Vector3.Distance(transform.position, waypointStartPosition);
        }

        //Get Alarm Location
        public void UpdateAlarmLocation()
        {
            // Every enemy with alarms on handles the same static event. Each one sets the flag on
            // the player and records the player's position at that moment.
            if (canDetectAlarm)
            {
                player.GetComponent<ZALNEBEXPlayerScripts>().alarmTriggeredByPlayer = true;
                alarmTriggerPosition = player.transform.position;
            }

        }

        public void GetAlarmRefferece()
        {
            if (canDetectAlarm)
            {
                alarms = FindObjectsOfType<ZALNEBEXAlarmScript>();

                // Starting at 10000 means alarms 10000 units away or more are never picked. With
                // no alarms, nearest stays null and nothing changes.
                float nearestDistance = 10000;
                ZALNEBEXAlarmScript nearest = null;

                for (int i = 0; i < alarms.Length; i++)
                {
                    // Only the nearest alarm gets this enemy's AlarmArea.
                    if (Vector3.Distance(transform.position,alarms[i].transform.position) < nearestDistance)
                    {
                        nearestDistance = Vector3.Distance(transform.position, alarms[i].transform.position);
                        nearest = alarms[i];
                    }
                           
                }
                if (nearest != null)
                {
                    nearest.AlarmArea = AlarmArea;
                }
            }
        }

        public void UpdateDamageReceivedByPlayer()
        {
            Debug.Log("Updating Enemy Damage");
            // Copies this enemy's damage onto the player. When several enemies call this, the last
            // one to call sets the value.
            if(player.GetComponent<ZALNEBEXPlayerScripts>() != null)
            {
                player.GetComponent<ZALNEBEXPlayerScripts>().enemyAttackDamage = enemyAttackDamage;
                Debug.Log("Enemy Damage: " + player.GetComponent<ZALNEBEXPlayerScripts>().enemyAttackDamage);
            }
        }

        private void ResetCanAttack()
        {
            canAttack = true;
        }


        public void OnStateEnter(AnimatorStateInfo stateInfo)
        {
            // The mapping by state is: KickCombo3 uses bodyParts 0 and 1, PunchCombo1 uses 3, and
            // PunchCombo2 uses 2. The array needs at least four entries.
            if (stateInfo.IsName("EnemyAttacks.KickCombo3"))
            {
                bodyParts[0].enabled = true;
                bodyParts[1].enabled = true;
            }
            if (stateInfo.IsName("EnemyAttacks.PunchCombo1"))
            {
                bodyParts[3].enabled = true;
            }
            if (stateInfo.IsName("EnemyAttacks.PunchCombo2"))
            {
                bodyParts[2].enabled = true;
            }
        }

        public void OnStateExit(AnimatorStateInfo stateInfo)
        {
            // Turns off the same colliders that OnStateEnter turned on for the state that is
            // ending.
            if (stateInfo.IsName("EnemyAttacks.KickCombo3"))
            {
                bodyParts[0].enabled = false;
                bodyParts[1].enabled = false;
            }
            if (stateInfo.IsName("EnemyAttacks.PunchCombo1"))
            {
                bodyParts[3].enabled = false;
            }
            if (stateInfo.IsName("EnemyAttacks.PunchCombo2"))
            {
                bodyParts[2].enabled = false;
            }
        }



        //Enable/Disable Colliders
        public void EnableColliders()
        {
            // Enables every collider in bodyParts, with no state check.
            foreach (Collider body in bodyParts)
            {
                body.enabled = true;
            }
        }


        public void DisableColliders()
        {
            if (isDead)
            {
                // On death, bodyParts is replaced by every collider in the children. From then on,
                // the indices in the state callbacks refer to this new array.
                bodyParts = GetComponentsInChildren<Collider>();

            }
            foreach (Collider body in bodyParts)
            {
                body.enabled = false;
            }
        }
    }
}
