/*
 * Tests the remaining props and behaviours one by one inside a fresh level 1 game started by the
 * constructor, which keeps the Level_Manager and the player's collider for trigger messages. Each
 * test builds its objects in code and drives them with SendMessage and simulated time from Host.
 * It then checks component state, the manager's LastPlayerSighting, the player's transform or
 * health, or the harness log. Timings are asserted on both sides of a boundary, such as 0.95 and
 * 1.05 seconds, so each test catches both an early change and a late one.
 */
using System.Linq;
using Invector.CharacterController;
using SWS;
using UnityEngine;
using Xunit;
using static Scenes;

/// <summary>Hazards, props, the ledge, civilians and the remaining components, in a level 1 scene.</summary>
public class PropTests : GameTest
{
    Level_Manager lm;
    Collider player;

    public PropTests()
    {
        // xUnit makes a new instance for every test, so each test starts from its own level 1.
        lm = Play(0);
        player = lm.Player.GetComponent<Collider>();
    }

    [Fact]
    public void LasersBlinkAndReportThePlayer()
    {
        LaserBlinking laser = Built(() =>
        {
            var beam = Obj<LaserBlinking>("Beam");
            beam.onTime = 1;
            beam.offTime = 0.5f;
            beam.gameObject.AddComponent<Renderer>();
            beam.gameObject.AddComponent<Light>();
            beam.gameObject.AddComponent<BoxCollider>();
            beam.gameObject.AddComponent<LaserPlayerDetection>();
            return beam;
        });
        // These are the three parts the blink toggles together. They are read through delegates so
        // that each check sees the current state.
        var parts = new System.Func<bool>[] { () => laser.GetComponent<Renderer>().enabled, () => laser.GetComponent<Light>().enabled, () => laser.GetComponent<BoxCollider>().enabled };
        // With onTime 1 and offTime 0.5, the parts must be on at 0.95 s, off at 1.05 s and back on
        // at 1.55 s.
        Host.Run(0.95f);
        Assert.All(parts, on => Assert.True(on()));
        Host.Run(0.1f);
        Assert.All(parts, on => Assert.False(on()));
        var sighting = lm.GetComponent<LastPlayerSighting>();
        lm.Player.transform.position = new Vector3(3, 0, 3);
        // A touch during the off phase must leave the sighting at zero.
        laser.SendMessage("OnTriggerStay", player);
        Assert.Equal(Vector3.zero, sighting.position);
        Host.Run(0.5f);
        Assert.True(laser.GetComponent<Renderer>().enabled);
        // A collider that is not the player's is ignored even while the beam is on; only the
        // player's touch then records the player's position, (3,0,3).
        laser.SendMessage("OnTriggerStay", Obj<BoxCollider>("Guard"));
        Assert.Equal(Vector3.zero, sighting.position);
        laser.SendMessage("OnTriggerStay", player);
        Assert.Equal(new Vector3(3, 0, 3), sighting.position);
    }

    [Fact]
    public void ACameraSeesThePlayerOnlyWithNothingNearerOnItsRay()
    {
        var cctv = Built(() => Obj<BoxCollider>("CCTV").gameObject.AddComponent<CCTVPlayerDetection>());
        cctv.transform.position = new Vector3(0, 0, 10);
        var sighting = lm.GetComponent<LastPlayerSighting>();
        var crate = Obj<BoxCollider>("Crate");
        crate.transform.position = new Vector3(0, 0, 6);
        // With the crate's collider enabled, the player must go unseen; once it is disabled, the
        // sighting is recorded as (0,0,2).
        cctv.SendMessage("OnTriggerStay", player);
        Assert.Equal(Vector3.zero, sighting.position);
        crate.enabled = false;
        cctv.SendMessage("OnTriggerStay", player);
        Assert.Equal(new Vector3(0, 0, 2), sighting.position);
    }

    [Fact]
    public void AnimatedDisablersAnimationsShadersAndPickUps()
    {
        var gate = Built(() =>
        {
            var d = Obj<ObjectDisablerAnimate>("Gate");
            d.gameObject.AddComponent<AudioSource>();
            d.Coroutinetime = 1;
            d.ObjectToDeactive = new[] { Obj("Bars", null, false) };
            d.ObjectToActive = new[] { Obj("Lights", null, false) };
            return d;
        });
        Assert.True(gate.ObjectToDeactive[0].activeSelf);
        // ObjectToActive and the sound start at once; Bars is checked as gone only after 1.1 s,
        // past the Coroutinetime of 1.
        gate.SendMessage("DisableObjects");
        Assert.True(gate.ObjectToActive[0].activeSelf && gate.GetComponent<AudioSource>().isPlaying);
        Host.Run(1.1f);
        Assert.False(gate.ObjectToDeactive[0].activeSelf);

        var statue = Obj<PlayAnimation>("Statue");
        statue.gameObject.AddComponent<AudioSource>();
        statue.anim = statue.gameObject.AddComponent<Animator>();
        statue.anim.enabled = false;
        statue.audioClip = Clip("Grind", 1);
        statue.Statue = true;
        statue.obj = Obj("Statue Body");
        Obj("Fire", statue.obj.transform, false);
        var shelf = Obj<PlayAnimation>("Shelf");
        shelf.animate = shelf.gameObject.AddComponent<Animation>();
        // The statue's Animator must be enabled and its clip played once as a one-shot, while the
        // shelf's Animation starts playing.
        statue.SendMessage("AniamtionFunction");
        shelf.SendMessage("AniamtionFunction");
        Assert.True(statue.anim.enabled && shelf.animate.isPlaying);
        Assert.Equal(new[] { statue.audioClip }, statue.GetComponent<AudioSource>().oneShots);
        // Between 4.9 and 5.1 s, the shelf animation must end and the statue's Fire child, created
        // inactive, must be switched on.
        Host.Run(4.9f);
        Assert.True(shelf.animate.isPlaying);
        Assert.False(statue.obj.transform.GetChild(0).gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(shelf.animate.isPlaying);
        Assert.True(statue.obj.transform.GetChild(0).gameObject.activeSelf);

        var water = Obj<ShaderAnimation>("Water");
        water.render = water.gameObject.AddComponent<Renderer>();
        Host.Frame();
        Host.Frame();
        Host.Frame();
        // Three frames must bring the texture's x offset to 0.015, compared to 4 decimal places.
        Assert.Equal(0.015f, water.render.material.mainTextureOffset.x, 4);

        var kit = Built(() =>
        {
            var p = Obj<PickUp>("Health Kit");
            p.gameObject.AddComponent<AudioSource>();
            p._audioClip = Clip("Heal", 0.5f);
            Obj("Mesh", p.transform);
            return p;
        });
        Host.Frame();
        ThirdPersonController.instance.currentHealth = 40;
        // Entering twice must still give a total of 90 from 40, and the mesh child is hidden at
        // once.
        kit.SendMessage("OnTriggerEnter", player);
        kit.SendMessage("OnTriggerEnter", player);
        Assert.Equal(90f, ThirdPersonController.instance.currentHealth);
        Assert.False(kit.transform.GetChild(0).gameObject.activeSelf);
        Host.Run(0.6f);
        // A destroyed Unity object compares as false, so this checks the kit has been destroyed
        // within 0.6 s.
        Assert.False(kit);
    }

    [Fact]
    public void TheLedgeCarriesThePlayerAcrossAndResetsTheJoystick()
    {
        LedgeMatcher[] ends = null;
        InvectorJoystick joystick = Obj<InvectorJoystick>("Joystick");
        Host.Build(() =>
        {
            Transform[] points = { Obj<BoxCollider>("Ledge Left").transform, Obj<BoxCollider>("Ledge Right").transform };
            // The right point faces yaw 90, the rotation the player must take when crossing from
            // the left end.
            points[1].rotation = Quaternion.Euler(0, 90, 0);
            Transform[] proxies = { Obj("Proxy Left").transform, Obj("Proxy Right").transform };
            proxies[1].position = new Vector3(6, 1, 0);
            // ends is filled inside the lambda; the test relies on Host.Build having run it before
            // the first message.
            ends = points.Select(p => p.gameObject.AddComponent<LedgeMatcher>()).ToArray();
            foreach (LedgeMatcher end in ends)
            {
                end.Player = lm.Player;
                end.point1 = points[0];
                end.point2 = points[1];
                end.proxy1 = proxies[0];
                end.proxy2 = proxies[1];
                end.offsetY = 0.5f;
                end.joystick = joystick;
            }
        });
        // Entering the left end must turn the player, force positive joystick input and disable
        // the far end's collider during the crossing.
        ends[0].SendMessage("OnTriggerEnter", player);
        Assert.Equal(90f, lm.Player.transform.eulerAngles.y, 3);
        Assert.True(joystick.forceInputPositive);
        Assert.False(ends[1].GetComponent<BoxCollider>().enabled);
        Host.Run(0.5f);
        Assert.True(lm.Player.transform.position.x > 2 && lm.Player.transform.position.x < 4);
        Host.Run(0.6f);
        // The player ends at Proxy Right, (6,1,0), raised by offsetY 0.5, which gives (6,1.5,0).
        // The test expects x between 2 and 4 at 0.5 s and arrival by 1.1 s.
        Assert.Equal(new Vector3(6, 1.5f, 0), lm.Player.transform.position);
        Host.Run(0.152f, 0.004f);
        // Forced input is dropped first and resetForceInput is raised. That flag clears within
        // 0.02 s more, when the far end's collider is enabled again.
        Assert.False(joystick.forceInputPositive);
        Assert.True(joystick.resetForceInput);
        Host.Run(0.02f, 0.004f);
        Assert.False(joystick.resetForceInput);
        Assert.True(ends[1].GetComponent<BoxCollider>().enabled);

        // Crossing back from the right end forces negative input and disables the left end's
        // collider.
        ends[1].SendMessage("OnTriggerEnter", player);
        Assert.True(joystick.forceInputNegative);
        Assert.False(ends[0].GetComponent<BoxCollider>().enabled);
        Host.Run(1.3f);
        Assert.True(joystick.resetForceInput);
        Host.Run(0.25f);
        Assert.False(joystick.resetForceInput || joystick.forceInputNegative);
    }

    StateBehaviorCivilian Civilian(bool loop, bool combat)
    {
        return Built(() =>
        {
            var c = Obj<StateBehaviorCivilian>("Civilian");
            c.isLoop = loop;
            c.usingCombatController = combat;
            // Three states of one second each, in order: Walk, Run, Idle.
            c.states = new[] { new StateData { stateName = StateData.CustomState.Walk, time = 1 }, new StateData { stateName = StateData.CustomState.Run, time = 1 },
                new StateData { stateName = StateData.CustomState.Idle, time = 1 } };
            return c;
        });
    }

    [Fact]
    public void CiviliansStepThroughTheirStates()
    {
        // One civilian plays once and uses bool parameters; the other loops and uses the combat
        // controller's float parameters.
        Animator once = Civilian(false, false).GetComponent<Animator>(), looping = Civilian(true, true).GetComponent<Animator>();
        Host.Frame();
        Assert.True(once.GetBool("Walk") && !once.GetBool("Run") && !once.GetBool("Idle"));
        // The looping civilian sets MoveSet_ID 4 and Speed 1 for Walk, 2 for Run and 0 for Idle.
        // Speed returns to 1 after 3 s as the loop restarts.
        Assert.Equal(4f, looping.GetFloat("MoveSet_ID"));
        Assert.Equal(1f, looping.GetFloat("Speed"));
        Host.Run(1);
        Assert.True(once.GetBool("Run") && !once.GetBool("Walk"));
        Assert.Equal(2f, looping.GetFloat("Speed"));
        Host.Run(1);
        Assert.True(once.GetBool("Idle") && !once.GetBool("Run"));
        Assert.Equal(0f, looping.GetFloat("Speed"));
        Host.Run(1);
        // The non-looping civilian holds Idle after its last state, while its currentStateIndex
        // reads 0.
        Assert.True(once.GetBool("Idle"));
        Assert.Equal(1f, looping.GetFloat("Speed"));
        Assert.Equal(0, once.GetComponent<StateBehaviorCivilian>().currentStateIndex);
    }

    [Fact]
    public void TheRemainingComponents()
    {
        var demo = Built(() =>
        {
            var d = Obj<TKDemo>("Demo");
            d.player = lm.Player.transform;
            d.target = Obj("Target").transform;
            d.target.position = new Vector3(5, 0, 5);
            d.playerAttackPointsObject = Obj("Attack Points").transform;
            Obj("Front", d.playerAttackPointsObject).transform.localPosition = new Vector3(0, 3, 1);
            Obj("Back", d.playerAttackPointsObject).transform.localPosition = new Vector3(0, 3, -1);
            d.AT_POS = 1;
            return d;
        });
        var look = Obj<CustomLookAt>("Looker");
        look.lookAtTarget = Obj("Mark", Obj("Room").transform).transform;
        // The mark's world position is (0,0,-4): the parent's z of -8 plus a local z of 4. The
        // looker must face straight down negative z, yaw 180.
        look.lookAtTarget.parent.position = new Vector3(0, 0, -8);
        look.lookAtTarget.localPosition = new Vector3(0, 0, 4);
        look.shouldLookAt = true;
        var walker = Built(() =>
        {
            var w = Obj<AdjustSpeedWithAnimation_SplineMove>("Walker");
            w.gameObject.AddComponent<Animator>();
            var mover = w.gameObject.AddComponent<splineMove>();
            mover.enabled = false;
            mover.speed = 5;
            return mover;
        });
        Host.Frame();
        Assert.Equal(180f, look.transform.eulerAngles.y, 3);
        Assert.False(walker.enabled);
        Host.Run(1);
        // After one second, the demo must have moved the player to (5,0,4), one unit short of the
        // target (5,0,5) on z.
        Assert.Equal(new Vector3(5, 0, 4), demo.player.position);
        Host.Run(1.3f);
        // By 2.3 s, the disabled splineMove must be enabled, started and moving, and its speed of
        // 5 replaced by 0.
        Assert.True(walker.enabled && walker.onStart && walker.moving);
        Assert.Equal(0f, walker.speed);

        var agent = Built(() =>
        {
            var a = Obj<AdjustSpeedWithAnimation_NavMove>("Agent");
            a.gameObject.AddComponent<Animator>();
            return a.gameObject.AddComponent<NavMeshAgent>();
        });
        agent.SendMessage("SetAnimatorSpeed");
        // With a NavMeshAgent, SetAnimatorSpeed likewise leaves speed at 0.
        Assert.Equal(0f, agent.speed);

        var animator = Obj<Animator>("Door Anim");
        var enabler = ScriptableObject.CreateInstance<EnableObject>();
        // The enabler is attached as a state behaviour on the animator's controller. Entering Open
        // must leave obj false, and entering Closed must set it true.
        animator.runtimeAnimatorController.behaviours.Add(enabler);
        animator.Play("Open");
        Assert.False(enabler.obj);
        animator.Play("Closed");
        Assert.True(enabler.obj);

        // Clearing the log first means only lines from the panel toggle are compared. Only lines
        // starting with a bracket take part, and they must appear in this order.
        Host.Log.Clear();
        lm.panels[5].SetActive(true);
        lm.panels[5].SetActive(false);
        Assert.Equal(new[] { "[Ads] show banner", "[Ads] show interstitial " + MoPubAds._interstitialOnGpEndId, "[Analytics] screen Level Complete", "[Ads] hide banner" },
            Host.Log.Where(l => l.StartsWith("[")));

        var particles = Obj<ParticleEmmision>("Smoke");
        particles.StartDiminishing();
        Assert.True(particles.start);

        var timer = Obj<TimeOut>("Timer");
        timer.ResetTimer();
        // The timer expires between 1.9 and 2.1 s after ResetTimer. setTimer with a time one
        // second ahead makes it unexpired again.
        Host.Run(1.9f);
        Assert.False(timer.isExpired());
        Host.Run(0.2f);
        Assert.True(timer.isExpired());
        timer.setTimer(Time.timeSinceLevelLoad + 1);
        Assert.False(timer.isExpired());
    }
}
