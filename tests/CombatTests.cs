/*
 * Checks melee combat between one player and one enemy that the constructor builds, with time
 * moved only by the test host. All setup runs inside Host.Build so Awake sees the assigned fields.
 * The constructor then runs one second so startup has finished before a test begins. Each test
 * drives the objects by calling input handlers or sending OnTriggerEnter to body-part colliders,
 * advances the clock with Host.Run or Host.Frame, and reads animator parameters, health values and
 * enabled flags. GameTest resets the engine before each test, so the shared fields below start
 * fresh every time.
 */
using SWS;
using UnityEngine;
using Xunit;
using ZALNEBEX;
using static Scenes;

/// <summary>Melee combat: a player and an enemy built as a scene holds them.</summary>
public class CombatTests : GameTest
{
    ZALNEBEXPlayerScripts player;
    ZALNEBEXEnemyScripts enemy;
    Animator playerAnim, enemyAnim;
    AudioSource sounds;
    /// <summary>
    /// fist is the player's weapon collider, chest is the player's body part that enemy limbs hit,
    /// and spine is an enemy body part that the fist hits.
    /// </summary>
    Collider fist, spine, chest;

    public CombatTests()
    {
        Host.Build(() =>
        {
            var manager = Obj<MeeleeSounds>("SoundManager");
            // The single clip is named Punch, and the hit test expects that name as the first
            // one-shot on the manager's AudioSource.
            manager.audioClips = new[] { new SoundType { name = "Punch", clip = Clip("Punch", 0.3f) } };
            var p = Obj("Player");
            playerAnim = p.AddComponent<Animator>();
            playerAnim.runtimeAnimatorController.behaviours.Add(ScriptableObject.CreateInstance<SetTimeOutFromAnimation>());
            playerAnim.SetBool("OnGround", true);
            p.AddComponent<BoxCollider>();
            player = p.AddComponent<ZALNEBEXPlayerScripts>();
            player.timerClock = p.AddComponent<TimeOut>();
            chest = Obj<BoxCollider>("Chest", p.transform);
            chest.gameObject.AddComponent<PlayerBodyPart>();
            fist = Obj<BoxCollider>("RighteHand", p.transform);
            // Every player weapon in these tests carries this tag, as the dagger in the kill test
            // does.
            fist.tag = "PlayerBody";
            player.bodyParts = new[] { chest };
            player.weapons = new[] { fist };
            // Links state Punch1 to the fist: the collider test expects the fist enabled about 0.2
            // s into that state and disabled as soon as the animator leaves it.
            player.attackStates.Add(new AttackStates { stateName = "Punch1", wep = { fist } });
            // Its attackOrigin matches the name of the enemy's first limb, LeftHand. The kill test
            // expects ATK_ID 501 once that limb deals the fatal hit.
            player.deadStates.Add(new DeadStates { attackOrigin = "LeftHand", ATK_ID = 501 });

            var e = Obj("Enemy");
            // The enemy starts 20 units along z from the player at the origin, and the patrol test
            // moves the player to z 14 and then z 19 against the ranges below.
            e.transform.position = new Vector3(0, 0, 20);
            enemyAnim = e.AddComponent<Animator>();
            e.AddComponent<NavMeshAgent>();
            e.AddComponent<AdjustSpeedWithAnimation_NavMove>();
            enemy = e.AddComponent<ZALNEBEXEnemyScripts>();
            enemy.GetComponent<navMove>().pathContainer = Obj<PathManager>("Path");
            enemy.player = p;
            // With the enemy at z 20, a player at z 14 is 6 away, inside detection range 10 but
            // outside near range 3. A player at z 19 is 1 away, inside attack range 1.5.
            enemy.playerDetectionRange = 10;
            enemy.attackRange = 1.5f;
            enemy.nearRange = 3;
            enemy.canDetectAlarm = true;
            enemy.AlarmArea = 7;
            // Order matters: the hits-on-player test expects ATK_ID 901, 900 and 902 for the first
            // three entries in turn.
            enemy.bodyParts = new Collider[] { Obj<BoxCollider>("LeftHand", e.transform), Obj<BoxCollider>("RighteHand", e.transform),
                Obj<BoxCollider>("RightToe_End", e.transform), Obj<BoxCollider>("Elbow", e.transform) };
            spine = Obj<BoxCollider>("Spine", e.transform);
            spine.gameObject.AddComponent<EnemyBodyPart>();
            var head = Obj<EnemyBodyPart>("Head", e.transform);
            head.isHead = true;
            // A 90 degree yaw makes the head face along x at rest. The player stands along
            // negative z, so the patrol test's check that the head points at the player passes
            // only if the enemy turns it.
            head.transform.localRotation = Quaternion.Euler(0, 90, 0);
            head.gameObject.AddComponent<BoxCollider>();
            Obj<ZALNEBEXAlarmScript>("AlarmTrigger").gameObject.AddComponent<BoxCollider>();
        });
        // Read after Build: only a MeeleeSounds was added to the SoundManager object, and the
        // tests need its AudioSource to count one-shots.
        sounds = GameObject.Find("SoundManager").GetComponent<AudioSource>();
        // One second lets startup and the first updates run before any test step.
        Host.Run(1);
    }

    [Fact]
    public void AttackPressesChainACombo()
    {
        // Set here, after setup, so Punch1 lasts 0.8 s. The asserts below bracket the end of
        // Attacking between 0.8 s and 1.0 s after Play.
        playerAnim.runtimeAnimatorController.animationClips = new[] { new AnimationClip { name = "Punch1", length = 0.8f } };
        player.AttackPressEvent();
        Assert.Equal(1001, playerAnim.GetInteger("ATK_ID"));
        playerAnim.Play("Punch1");
        Host.Run(0.1f);
        // A second press 0.1 s into Punch1 moves the combo from 1001 to 1002.
        player.AttackPressEvent();
        Assert.Equal(1002, playerAnim.GetInteger("ATK_ID"));
        Host.Run(0.7f);
        Assert.True(playerAnim.GetBool("Attacking"));
        Host.Run(0.2f);
        Assert.False(playerAnim.GetBool("Attacking"));
        // Once Attacking is false, a new press starts the combo over at 1001.
        player.AttackPressEvent();
        Assert.Equal(1001, playerAnim.GetInteger("ATK_ID"));
    }

    [Fact]
    public void AttackStatesTurnTheirCollidersOnAfterTheDelayAndOffOnExit()
    {
        Assert.False(fist.enabled);
        playerAnim.Play("Punch1");
        Assert.False(fist.enabled);
        Host.Run(0.2f);
        Assert.True(fist.enabled);
        playerAnim.Play("Idle");
        Assert.False(fist.enabled);
        // A state left after 0.05 s must not switch the fist on when its delay would have run out,
        // which is checked 0.2 s later.
        playerAnim.Play("Punch1");
        Host.Run(0.05f);
        playerAnim.Play("Idle");
        Host.Run(0.2f);
        Assert.False(fist.enabled);
    }

    [Fact]
    public void HitsOnTheEnemyReactPlayTheirSoundAndKillItOnce()
    {
        // 20 health and two hits: the first leaves 10, so one fist hit costs 10 here, and the
        // second hit kills.
        enemy.enemyHealth = 20;
        spine.SendMessage("OnTriggerEnter", fist);
        Assert.Equal(100, enemyAnim.GetInteger("HIT_ID"));
        Assert.Equal(10, enemy.enemyHealth);
        Assert.Equal("Punch", sounds.oneShots[0].name);
        Assert.False(fist.enabled);
        spine.SendMessage("OnTriggerEnter", fist);
        Assert.True(enemy.isDead && enemyAnim.GetBool("Dead"));
        Assert.Equal(200, enemyAnim.GetInteger("Dead_ID"));
        Assert.False(spine.enabled || enemy.enabled || enemy.GetComponent<NavMeshAgent>().enabled);
        Assert.False(enemy.GetComponent<navMove>().moving || enemy.GetComponent<navMove>().enabled);
        // A fresh collider with the player tag hits the dead enemy. Dead_ID still being 200 shows
        // the death is not handled a second time.
        var dagger = Obj<BoxCollider>("DaggerC", player.transform);
        dagger.tag = "PlayerBody";
        spine.SendMessage("OnTriggerEnter", dagger);
        Assert.Equal(200, enemyAnim.GetInteger("Dead_ID"));
    }

    [Fact]
    public void TheEnemyPatrolsChasesAttacksAndWalksBack()
    {
        Assert.Equal(State.Patrol, enemy.currentState);
        player.transform.position = new Vector3(0, 0, 14);
        Host.Frame();
        Assert.Equal(State.ChasePlayer, enemy.currentState);
        Assert.Equal(player.transform.position, enemy.GetComponent<NavMeshAgent>().destination);
        player.transform.position = new Vector3(0, 0, 19);
        Host.Frame();
        Assert.Equal(State.Attack, enemy.currentState);
        Assert.Equal(401, enemyAnim.GetInteger("ATK_ID"));
        Transform head = GameObject.Find("Head").transform;
        Assert.True(Vector3.Dot(head.forward, (player.transform.position - head.position).normalized) > 0.99f);
        // ATK_ID is zeroed by hand so the next attack shows up. It is still 0 at 1.9 s and back to
        // 401 by 2.1 s, so the enemy repeats its attack between those times.
        enemyAnim.SetInteger("ATK_ID", 0);
        Host.Run(1.9f);
        Assert.Equal(0, enemyAnim.GetInteger("ATK_ID"));
        Host.Run(0.2f);
        Assert.Equal(401, enemyAnim.GetInteger("ATK_ID"));

        // Enemy at z 10 and player at z 40 are 30 apart, beyond detection range 10, so the enemy
        // gives up and heads back to its start at z 20.
        enemy.transform.position = new Vector3(0, 0, 10);
        player.transform.position = new Vector3(0, 0, 40);
        Host.Frame();
        Assert.Equal(State.Patrol, enemy.currentState);
        Assert.Equal(new Vector3(0, 0, 20), enemy.GetComponent<NavMeshAgent>().destination);
        enemy.transform.position = new Vector3(0, 0, 19);
        var path = enemy.GetComponent<navMove>();
        // Cleared so the next frame must set it again: one unit from its start, the enemy resumes
        // its patrol path.
        path.moveToPath = false;
        Host.Frame();
        Assert.True(path.moveToPath && path.moving);
    }

    [Fact]
    public void HitsOnThePlayerReactAndKillIt()
    {
        // limbs are the enemy's LeftHand, RighteHand and RightToe_End colliders, in that order.
        Collider[] limbs = enemy.bodyParts;
        chest.SendMessage("OnTriggerEnter", limbs[0]);
        Assert.Equal(901, playerAnim.GetInteger("ATK_ID"));
        chest.SendMessage("OnTriggerEnter", limbs[1]);
        Assert.Equal(900, playerAnim.GetInteger("ATK_ID"));
        chest.SendMessage("OnTriggerEnter", limbs[2]);
        Assert.Equal(902, playerAnim.GetInteger("ATK_ID"));
        // Three hits leave 70 health and three hit sounds on the sound manager.
        Assert.Equal(70, player.health);
        Assert.Equal(3, sounds.oneShots.Count);
        player.health = 10;
        // Health 10 makes the next hit fatal. The colliders are switched on first so the test can
        // see death switch chest and fist off.
        limbs[0].enabled = chest.enabled = fist.enabled = true;
        chest.SendMessage("OnTriggerEnter", limbs[0]);
        Assert.True(player.isDead);
        Assert.False(chest.enabled || fist.enabled);
        Assert.Equal(501, playerAnim.GetInteger("ATK_ID"));
        // Dead is checked after a frame has run, unlike isDead and ATK_ID, which are read at once.
        Host.Frame();
        Assert.True(playerAnim.GetBool("Dead"));
    }

    [Fact]
    public void AnAlarmSendsTheEnemiesToIt()
    {
        var alarm = GameObject.Find("AlarmTrigger");
        Assert.Equal(7, alarm.GetComponent<ZALNEBEXAlarmScript>().AlarmArea);
        // A copy of the enemy at (40, 0, 5) that ignores alarms, compared below with the enemy
        // that hears them.
        ZALNEBEXEnemyScripts deaf = Object.Instantiate(enemy, new Vector3(40, 0, 5), Quaternion.identity);
        deaf.canDetectAlarm = false;
        player.transform.position = new Vector3(30, 0, 0);
        // The alarm fires with the player at (30, 0, 0). The player then moves 10 units on before
        // the frame.
        player.SendMessage("OnTriggerEnter", alarm.GetComponent<Collider>());
        Assert.Equal(7, player.AlarmArea);
        Assert.True(player.alarmTriggeredByPlayer);
        player.transform.position = new Vector3(40, 0, 0);
        Host.Frame();
        // The alarmed enemy heads for where the alarm went off, not for the player's new position.
        // The deaf copy is 5 from the player, inside detection range 10, so it chases the player.
        Assert.Equal(new Vector3(30, 0, 0), enemy.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(player.transform.position, deaf.GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void ASoldierScoresOnceAndDropsCash()
    {
        // Level 2 is listed in soldier's enableOnLevels but not in the other soldier's list, which
        // holds only 5.
        Level_Manager.levels = 2;
        SoldierScriptZALNEBEX soldier = null;
        ZALNEBEXEnemyScripts elsewhere = null;
        Host.Build(() =>
        {
            soldier = enemy.gameObject.AddComponent<SoldierScriptZALNEBEX>();
            soldier.enableOnLevels = new[] { 2 };
            soldier.MainCam = Obj<Camera>("Main Camera");
            soldier.MainCam.gameObject.AddComponent<AudioSource>();
            soldier.deadSound = Clip("Death", 1);
            soldier.scoretext = Obj<TextMesh>("Score Total");
            soldier.scoreObject = Obj<TextMesh>("Score").gameObject;
            soldier.scoreObject.AddComponent<Renderer>().enabled = false;
            soldier.dollarBundle = Obj("Cash");
            // Given no parent, and its enemy script is disabled.
            elsewhere = Obj<ZALNEBEXEnemyScripts>("Other Soldier", null);
            elsewhere.enabled = false;
            elsewhere.gameObject.AddComponent<SoldierScriptZALNEBEX>().enableOnLevels = new[] { 5 };
        });
        PlayerPrefs.SetInt("scoreValue", 300);
        Host.Frame();
        Assert.True(soldier);
        // Unity-style null checks: the soldier survives, while the other one, not enabled on level
        // 2, has been destroyed.
        Assert.False(elsewhere);
        // 10 health lets the fist's single hit kill the enemy, and the two frames after it let the
        // score and effects run.
        enemy.enemyHealth = 10;
        spine.SendMessage("OnTriggerEnter", fist);
        Host.Frame();
        Host.Frame();
        // The stored score of 300 plus this kill gives 450, which is shown in the text and saved
        // back to PlayerPrefs.
        Assert.Equal("450", soldier.scoretext.text);
        Assert.Equal(450, PlayerPrefs.GetInt("scoreValue"));
        Assert.True(GameObject.Find("Score(Clone)").GetComponent<Renderer>().enabled);
        Assert.Equal(soldier.deadSound, soldier.MainCam.GetComponent<AudioSource>().oneShots[0]);
        // After 2.1 s the score popup is gone. The cash copy sits at (0.4, 0, 21.2), which is 0.4
        // along x and 1.2 along z from the enemy at (0, 0, 20).
        Host.Run(2.1f);
        Assert.Null(GameObject.Find("Score(Clone)"));
        Assert.Equal(new Vector3(0.4f, 0, 21.2f), GameObject.Find("Cash(Clone)").transform.position);
    }
}
