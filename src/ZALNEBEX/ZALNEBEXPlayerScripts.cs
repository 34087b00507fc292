/*
 * Handles the player's combo attacks, damage and alarm triggering. Each AttackPressEvent raises
 * the Animator's ATK_ID and restarts the TimeOut. When the timeout expires, Update clears
 * Attacking and lets the player take hits again. Animator state callbacks turn on the colliders
 * listed for the matching AttackStates entry after a delay and turn them off on exit. Hits from
 * enemies go through SetReaction, which only applies while canReact is true. Walking into an
 * object named AlarmTrigger raises the static alarmTriggered event that enemies subscribe to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace ZALNEBEX
{
    [AddComponentMenu("ZALNEBEX/ZALNEBEXPlayerScript")]
    public class ZALNEBEXPlayerScripts : MonoBehaviour
    {
        [Header("AttackTimeOut Reference:")]
        [Tooltip("Reference to TimeOut ScriptObject")]
        public TimeOut timerClock;

        [Tooltip("Check if Player is Dead")]
        public bool isDead;

        [HideInInspector]
        private int clickCount;

        /// <summary>
        /// True means the next press starts a new combo from the 1000 base.
        /// </summary>
        private bool setATK_ID;

        [HideInInspector]
        public Animator anim;



        [HideInInspector]
        public int enemyAttackDamage;

        private bool disableBody;

        [Tooltip("Maximum Health of Player")]
        [Header("Player Stats:")]
        public int health = 100;

        [Tooltip("Player Attack Power")]
        public int playerAttackDamage = 10;

        [HideInInspector]
        public bool canReact;

        [Header("AlarmArea")]
        public int AlarmArea;

        [Header("Player Rig")]
        [Tooltip("Player Colliders to Disable on Death")]
        public Collider[] bodyParts;

        [Tooltip("Player Weapons")]
        public Collider[] weapons;

        [HideInInspector]
        public List<AttackStates> attackStates = new List<AttackStates>();

        [HideInInspector]
        public List<DeadStates> deadStates = new List<DeadStates>();

        [Tooltip("Tick this for Using Custom Animation State Time Divider")]
        [Header("Custom State Divider")]
        public bool useCustomTimer;

        [Tooltip("Tick this for Debugging")]
        [Header("Debugger")]
        public bool useDebug;

        // The pending collider switch-on of each attack state, stopped if the state exits first.
        private Dictionary<int, Coroutine> stateRoutines = new Dictionary<int, Coroutine>();

        /// <summary>
        /// Static, so it is shared by every instance. The player and each enemy subscribe to it in
        /// OnEnable and unsubscribe in OnDisable.
        /// </summary>
        public static Action alarmTriggered;
        [HideInInspector]
        public bool alarmTriggeredByPlayer;


        private void OnEnable()
        {
            alarmTriggered += AlarmTriggered;
        }
        private void OnDisable()
        {
            alarmTriggered -= AlarmTriggered;
        }

        void Start()
        {
            anim = transform.GetComponent<Animator>();
            // Starts the timer at 0.55 seconds. OnStateEnter later replaces this with each state's
            // length.
            timerClock.timer = 0.55f;
            setATK_ID = true;
            // All body and weapon colliders start off, so hits only land while an attack state
            // turns some of them on.
            DisableColliders();
        }

        void Update()
        {
            if (!isDead)
            {
                if (timerClock.isExpired())
                {
                    if (useDebug)
                    {
                        clickCount = 0;
                        Debug.Log("Stopped");
                    }
                    // Runs on every frame after expiry. It ends the combo, and the next press
                    // starts again from the 1000 base.
                    anim.SetBool("Attacking", false);
                    setATK_ID = true;
                    canReact = true;
                }

                // Only in debug mode does a mouse click call AttackPressEvent here.
                if (Input.GetMouseButtonDown(0) && useDebug) AttackPressEvent();
            }
            if (isDead)
            {
                // Repeats the Dead flag on every frame while the player is dead.
                GetComponent<Animator>().SetBool("Dead", true);
            }
        }





        public void AlarmTriggered()
        {

        }

        private void OnTriggerEnter(Collider other)
        {
            // Matches by object name; that object must carry a ZALNEBEXAlarmScript.
            if (other.name == "AlarmTrigger")
            {
                AlarmArea = other.GetComponent<ZALNEBEXAlarmScript>().AlarmArea;
                // Runs every subscriber, so each alarm-aware enemy records the player's current
                // position as the alarm point.
                alarmTriggered();
            }
        }

        public void OnStateEnter(AnimatorStateInfo stateInfo)
        {
            // Example: a 1.2 s state is capped to 0.75, giving a delay of 0.125 s; a 0.6 s state
            // gives 0.1 s. With the custom timer, the delay here is 0 and StateEnter waits using
            // each state's own divider.
            float animationTime = stateInfo.length;
            if (animationTime > 0.75f)
            {
                animationTime = 0.75f;
            }
            float delayTime;

            if (!useCustomTimer)
            {
                delayTime = animationTime / 6;
                if (useDebug)
                {
                    Debug.Log("DelayTime: " + delayTime);
                }
            }
            else
            {
                delayTime = 0;
            }
            // Keyed by the state's full path hash; entering the same state again replaces the
            // stored coroutine.
            stateRoutines[stateInfo.fullPathNameHash] = StartCoroutine(StateEnter(stateInfo, delayTime));


            // The timer gets the uncapped length, so the combo window lasts the whole clip.
            timerClock.setTimer(stateInfo.length);
        }

        IEnumerator StateEnter(AnimatorStateInfo stateInfo, float delay)
        {
            if (useDebug)
            {
                Debug.Log("COROUTINE CALLED: " + Time.time);
            }
            yield return new WaitForSeconds(delay);

            if (useDebug)
            {
                Debug.Log("COROUTINE Executed: " + Time.time);
            }

            foreach (AttackStates state in attackStates)
            {
                if (stateInfo.IsName(state.stateName))
                {
                    if (useCustomTimer)
                    {
                        float animationTime = stateInfo.length;
                        if (animationTime > 0.75f)
                        {
                            animationTime = 0.75f;
                        }
                        // Example: a 0.9 s state with a divider of 3 is capped to 0.75, giving a
                        // wait of 0.25 s.
                        float delayTime = animationTime / state.delayDivider;

                        if (useDebug)
                        {
                            Debug.Log("DelayTime: " + delayTime);
                            Debug.Log("DelayDivider: " + state.delayDivider);
                        }

                        yield return new WaitForSeconds(delayTime);
                    }

                    if (useDebug)
                    {
                        Debug.Log("StateName: " + state.stateName);

                    }
                    // These stay enabled until OnStateExit sees the same state name; an exit before
                    // the delay ends stops this coroutine, so they are not turned on.
                    foreach (Collider bodypart in state.bod)
                    {
                        bodypart.enabled = true;
                    }
                    foreach (Collider weapon in state.wep)
                    {
                        weapon.enabled = true;
                    }
                }

            }
        }

        public void OnStateExit(AnimatorStateInfo stateInfo)
        {
            Coroutine pending;
            if (stateRoutines.TryGetValue(stateInfo.fullPathNameHash, out pending))
            {
                // Stopping the coroutine keeps a delayed switch-on from firing after the state has
                // ended. The matching colliders are then turned off either way.
                StopCoroutine(pending);
            }
            foreach (AttackStates state in attackStates)
            {
                if (stateInfo.IsName(state.stateName))
                {
                    if (useDebug)
                    {
                        Debug.Log("StateName: " + state.stateName);

                    }

                    foreach (Collider bodypart in state.bod)
                    {
                        bodypart.enabled = false;
                    }
                    foreach (Collider weapon in state.wep)
                    {
                        weapon.enabled = false;
                    }
                }

            }
        }

        public void EnableColliders()
        {
            foreach (Collider body in bodyParts)
            {
                body.enabled = true;
            }
        }

        public void DisableColliders()
        {
            foreach (Collider body in bodyParts)
            {
                body.enabled = false;
            }
            foreach (Collider weapon in weapons)
            {
                weapon.enabled = false;
            }
        }

        public void AttackPressEvent()
        {
            canReact = false;
            if (setATK_ID)
            {
                // The first press of a combo sets 1000, and the increment below makes it 1001.
                // Later presses give 1002, 1003 and so on until the timer expires.
                anim.SetInteger("ATK_ID", 1000);
                setATK_ID = false;
            }
            if (useDebug)
            {
                clickCount++;
                Debug.Log(clickCount);
            }
            // Each press restarts the timer, so pressing repeatedly keeps Attacking true.
            timerClock.ResetTimer();
            anim.SetBool("Attacking", true);
            anim.SetInteger("ATK_ID", anim.GetInteger("ATK_ID") + 1);

        }

        /// <summary>
        /// The damage applied is this argument, which hides the field of the same name.
        /// </summary>
        public void SetReaction(int ATK_ID, string AttackOrigin, int enemyAttackDamage)
        {
            if (canReact)
            {
                if (useDebug)
                {
                    Debug.Log("Setting Reaction: " + ATK_ID + "---Origin: " + AttackOrigin);
                    Debug.Log("EnemyAttack Damage: " + enemyAttackDamage);
                }

                health -= enemyAttackDamage;
                // Example: from 100 health, ten hits of 10 reach 0 and take the death branch; any
                // earlier hit just sets the reaction ID.
                if (health >= 1f)
                {
                    if (useDebug)
                    {
                        Debug.Log("Setting Reaction: " + ATK_ID + "---Origin: " + AttackOrigin);
                    }
                    anim.SetInteger("ATK_ID", ATK_ID);
                }
                else if (health <= 0)
                {
                    isDead = true;
                    DisableColliders();
                    // If several deadStates match the origin, the last one wins. If none match,
                    // ATK_ID keeps its previous value.
                    foreach (DeadStates deadstate in deadStates)
                    {
                        if (AttackOrigin == deadstate.attackOrigin)
                        {
                            if (useDebug)
                            {
                                Debug.Log("Setting DeathID For: " + deadstate.attackOrigin);
                                Debug.Log("Setting DeathID For: " + deadstate.ATK_ID);
                            }
                            anim.SetInteger("ATK_ID", deadstate.ATK_ID);
                        }
                    }
                }
                // Fired for both a hit and a death, but only while canReact allowed the hit.
                anim.SetTrigger("Reacting");
            }
        }
    }
}
