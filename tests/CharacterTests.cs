/*
 * Builds civilians and robbers as the scene does, on a path of waypoints along x with a hoMove
 * mover, then drives EngineLoop frames and checks CharacterBehaviour's Animator parameters, mover
 * speed and position, audio and fired bullets. Each test runs 0.1 s first, then alerts, presses
 * keys or waits, checking state at times set around the expected transitions.
 */
using System;
using UnityEngine;
using Xunit;
using static CharacterBehaviour;

public class CharacterTests : SceneTest
{
    // A character as the scene holds one: its Animator and AudioSource on a child model, and a
    // mover at speed 4 on a path along x that starts where it stands; a robber's mover sends
    // CheckAction at each waypoint.
    static CharacterBehaviour Character(kind type, params (string name, float x)[] points)
    {
        var path = Make("Path").AddComponent<PathManager>();
        path.waypoints = Array.ConvertAll(points, p => Make(p.name).transform);
        for (int i = 0; i < points.Length; i++)
        {
            path.waypoints[i].position = new Vector3(points[i].x, 0, 0);
        }
        // The body stays inactive until every field below is set; SetActive(true) at the end wakes
        // CharacterBehaviour with them in place.
        var body = Make(type.ToString(), false);
        var model = Make("Model");
        model.AddComponent<Animator>();
        model.transform.SetParent(body.transform);
        var mover = body.AddComponent<hoMove>();
        mover.pathContainer = path;
        // Speed 4 differs from walkSpeed 2 and runSpeed 5, so a test can tell whether the
        // character has changed it yet.
        mover.speed = 4;
        mover.message = type == kind.Robber ? "CheckAction" : null;
        var character = body.AddComponent<CharacterBehaviour>();
        character.Asources = model.AddComponent<AudioSource>();
        character.TypeOfCharacter = type;
        character.paths = new[] { path };
        character.walkSpeed = 2;
        character.runSpeed = 5;
        character.OA_standDelay = 1;
        character.OA_runDelay = 1;
        character.Stand = standing.Thinking;
        character.Walk = walking.WalkPhone;
        character.Death = death.DeadRight;
        body.SetActive(true);
        return character;
    }

    /// <summary>
    /// Each row gives the initial activity, its Animator flag and id value, and the mover speed
    /// expected later: 0 when standing, else walkSpeed 2 or runSpeed 5.
    /// </summary>
    [Theory]
    [InlineData(InitialActivity.Standing, "CanStand", "Stand_ID", 9, 0f)]
    [InlineData(InitialActivity.Walking, "CanWalk", "Walk_ID", 3, 2f)]
    [InlineData(InitialActivity.Running, "CanRun", "Run_ID", 3, 5f)]
    public void CivilianStartsItsInitialActivity(InitialActivity activity, string flag, string id, int value, float speed)
    {
        var civilian = Character(kind.Civilian, ("A", 0), ("B", 20));
        civilian.Initial_Activity = activity;
        var mover = civilian.GetComponent<hoMove>();
        // After 0.1 s, 5 frames, the flag and id must be set while the speed is still the mover's
        // 4; 0.2 s later it must hold the row's speed.
        EngineLoop.Run(0.1f);
        Assert.True(civilian.Anim.GetBool(flag));
        Assert.Equal(value, civilian.Anim.GetFloat(id));
        Assert.Equal(4, mover.speed);
        EngineLoop.Run(0.2f);
        Assert.Equal(speed, mover.speed);
        Assert.Equal(speed > 0, civilian.transform.position.x > 0);
    }

    /// <summary>
    /// Each row gives the alert sequence, the seconds it needs after the alert, and the Animator
    /// flag and id value it ends on.
    /// </summary>
    [Theory]
    [InlineData(OnAlertActivity.Run_Away, 0.1f, "CanRun", "Run_ID", 3)]
    [InlineData(OnAlertActivity.Alert_Run_Away, 1.1f, "CanRun", "Run_ID", 3)]
    [InlineData(OnAlertActivity.Alert_Run_Hide_Run, 1.1f, "CanRun", "Run_ID", 3)]
    [InlineData(OnAlertActivity.Alert_Handsup, 1.1f, "CanStand", "Stand_ID", 2)]
    [InlineData(OnAlertActivity.Alert_Handsup_Down, 2.1f, "CanStand", "Stand_ID", 3)]
    [InlineData(OnAlertActivity.Alert_HandsUp_Dead, 2.1f, "CanDead", "Death_ID", 1)]
    [InlineData(OnAlertActivity.Alert_Run_Hitting_Dead, 3.1f, "CanDead", "Death_ID", 1)]
    public void AlertRunsItsSequenceToItsEnd(OnAlertActivity activity, float seconds, string flag, string id, int value)
    {
        var civilian = Character(kind.Civilian, ("A", 0), ("B", 20));
        civilian.OnAlert_Activity = activity;
        civilian.Died = new AudioClip();
        EngineLoop.Run(0.1f);
        civilian._Alerted();
        EngineLoop.Run(seconds);
        Assert.True(civilian.Anim.GetBool(flag));
        Assert.Equal(value, civilian.Anim.GetFloat(id));
        var audio = civilian.GetComponentInChildren<AudioSource>();
        // Only the sequence ending in a hit and death is expected to play the Died clip; the
        // others leave the clip unset, and none loops.
        bool dies = activity == OnAlertActivity.Alert_Run_Hitting_Dead;
        Assert.Equal(dies, audio.isPlaying);
        Assert.Equal(dies ? civilian.Died : null, audio.clip);
        Assert.False(audio.loop);
    }

    [Fact]
    public void KeysAlertAndCalmEveryCharacter()
    {
        var characters = new[] { Character(kind.Civilian, ("A", 0)), Character(kind.Civilian, ("A", 0)) };
        Array.ForEach(characters, c => { c.Initial_Activity = InitialActivity.Walking; c.OnAlert_Activity = OnAlertActivity.Run_Away; });
        EngineLoop.Run(0.1f);
        // Run(0.02) is one frame, the only one in which GetKeyDown(KeyCode.A) is true.
        EngineLoop.Press(KeyCode.A);
        EngineLoop.Run(0.02f);
        Assert.All(characters, c => Assert.True(c.Alert && c.Anim.GetBool("CanRun")));

        // With the second civilian switched to Discussion before N, the test expects calming to
        // restore each one's own initial activity: the walker walks again, the other does not.
        characters[1].Initial_Activity = InitialActivity.Discussion;
        EngineLoop.Press(KeyCode.N);
        EngineLoop.Run(0.02f);
        Assert.All(characters, c => Assert.False(c.Alert || c.Anim.GetBool("CanRun")));
        Assert.True(characters[0].Anim.GetBool("CanWalk"));
        Assert.False(characters[1].Anim.GetBool("CanWalk"));
    }

    [Fact]
    public void RobberShootsAtTheShootWaypointThenRuns()
    {
        // Waypoints at x 0, 2 and 40 with mover speed 4, so the robber reaches Shoot about 0.5 s
        // after leaving Corner.
        var robber = Character(kind.Robber, ("Corner", 0), ("Shoot", 2), ("Far", 40));
        var mover = robber.GetComponent<hoMove>();
        var target = robber.TargetToShoot = Make("Target").transform;
        target.position = new Vector3(2, 0, 6);
        var muzzle = robber.Muzzle = Make("Muzzle", false).transform;
        muzzle.SetParent(robber.transform);
        muzzle.localPosition = new Vector3(0, 1, 0);
        // With the prefab out of the scene list, FindObjectsOfType below finds only fired copies.
        robber.bulletOfRobbers = EngineLoop.Prefab(Make("Bullet"));
        robber.bulletOfRobbers.AddComponent<BulletRobber>();
        EngineLoop.Run(0.1f);
        Assert.False(robber.Anim.GetBool("CanRun") || robber.Anim.GetBool("CanShoot") || robber.Anim.GetBool("CanStand"));
        Assert.True(robber.transform.position.x > 0);

        // At 1.6 s the robber must be at Shoot, facing the target, with 4 to 6 bullets fired.
        EngineLoop.Run(1.5f);
        Assert.True(robber.Anim.GetBool("CanShoot"));
        Assert.Equal(1, robber.Anim.GetFloat("Shoot_ID"));
        Assert.Equal(Quaternion.LookRotation(target.position - robber.Anim.transform.position), robber.Anim.transform.localRotation);
        var bullets = UnityEngine.Object.FindObjectsOfType<BulletRobber>();
        Assert.InRange(bullets.Length, 4, 6);
        // Direction is the unnormalized muzzle-to-target vector: with the robber at x = 2 the
        // muzzle is at (2, 1, 0), so each bullet moves by (0, -1, 6) per second toward (2, 0, 6).
        Assert.All(bullets, b => Assert.Equal(target.position - muzzle.position, b.Direction));
        Assert.True((target.position - bullets[0].transform.position).magnitude < (target.position - muzzle.position).magnitude);

        // By 6.1 s shooting must be over: Run_ID 3, the model's rotation back to default and the
        // robber past Shoot.
        EngineLoop.Run(4.5f);
        Assert.True(robber.Anim.GetBool("CanRun"));
        Assert.Equal(3, robber.Anim.GetFloat("Run_ID"));
        Assert.False(robber.Anim.GetBool("CanShoot"));
        Assert.Equal(default, robber.Anim.transform.localRotation);
        Assert.True(robber.transform.position.x > 2);

        // With two paths pickRandomPath has a choice; the mover must end on one of them.
        robber.paths = new[] { mover.pathContainer, Make("Other").AddComponent<PathManager>() };
        robber.pickRandomPath();
        Assert.Contains(mover.pathContainer, robber.paths);
    }

    /// <summary>
    /// Each row gives the start waypoint, the parameter and value set on arrival, and the seconds
    /// the robber waits before running.
    /// </summary>
    [Theory]
    [InlineData("WaypointStart", "Trigger_ID", 7, 2f)]
    [InlineData("Hide", "Stand_ID", 10, 6f)]
    [InlineData("Look", "Stand_ID", 1, 5f)]
    public void RobberWaitsAtItsWaypointThenRuns(string waypoint, string id, int value, float seconds)
    {
        var robber = Character(kind.Robber, (waypoint, 0), ("Far", 40));
        var mover = robber.GetComponent<hoMove>();
        EngineLoop.Run(0.1f);
        Assert.Equal(value, robber.Anim.GetFloat(id));
        // At seconds - 0.1 from the start the robber must still stand at x = 0; at seconds + 0.3,
        // for Hide 6.3 s, it must run at runSpeed 5.
        EngineLoop.Run(seconds - 0.2f);
        Assert.False(robber.Anim.GetBool("CanRun"));
        Assert.Equal(0, robber.transform.position.x);
        EngineLoop.Run(0.4f);
        Assert.True(robber.Anim.GetBool("CanRun"));
        Assert.Equal(3, robber.Anim.GetFloat("Run_ID"));
        Assert.Equal(robber.runSpeed, mover.speed);
    }
}
