/*
 * Builds small scenes through Host and the EngineTest helpers, then advances simulated time with
 * Step and Run. Each test then checks the level components' positions, scales, gravity scales,
 * animator triggers, sound counters and which objects remain. Field values are passed to Host.Set
 * as name–value pairs. Every test in this file sets them before its first step.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu, the sound manager and the level's timed parts.
/// </summary>
public class LevelTests : EngineTest
{
    [Fact]
    public void MenuStartLoadsGameAndExitQuitsWithItsLine()
    {
        // StartGame must load this registered scene. After one step, its RotateCircle exists and
        // the menu object is gone.
        Host.AddScene("Game", () => new GameObject("level").AddComponent<RotateCircle>());
        MainMenu menu = new GameObject("menu").AddComponent<MainMenu>();
        menu.StartGame();
        Host.Step();
        Assert.NotNull(Object.FindObjectOfType<RotateCircle>());
        Assert.Null(Object.FindObjectOfType<MainMenu>());

        // The menu object is gone from the scene, but the reference still serves for ExitButton.
        // That call must set Host.quit and log exactly one line.
        menu.ExitButton();
        Assert.True(Host.quit);
        Assert.Equal(new[] { "Exit Game Sadge" }, Host.logs);
    }

    [Fact]
    public void SoundManagerPlaysTheClipOnceThroughItsSource()
    {
        AudioSource source = new GameObject("sounds").AddComponent<AudioSource>();
        source.gameObject.AddComponent<SoundManager>();
        // One step lets SoundManager set its static instance before PlaySound is used. The clip
        // must reach that source's one-shot list exactly once.
        Host.Step();
        AudioClip clip = new AudioClip();
        SoundManager.instance.PlaySound(clip);
        Assert.Equal(new[] { clip }, source.oneShots);
    }

    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, -1f)]
    public void CircleSpinsAboutZAtItsSpeedEitherWay(bool clockwise, float rightY)
    {
        // At 90 degrees per second for 1 s, the circle turns a quarter turn about Z.
        // Counterclockwise carries right from (1,0) to (0,1) and clockwise carries it to (0,-1),
        // which is the rightY each case expects.
        RotateCircle circle = Host.Set(new GameObject("circle").AddComponent<RotateCircle>(), ("RotationSpeed", 90), ("ClockwiseRotation", clockwise));
        Host.Run(1f);
        Assert.Equal(0f, circle.transform.right.x, 3);
        Assert.Equal(rightY, circle.transform.right.y, 3);
    }

    [Fact]
    public void PlatformMovesThroughItsPointsAndLoopsToTheFirst()
    {
        PlatformUpDown platform = new GameObject("platform").AddComponent<PlatformUpDown>();
        platform.platform = platform.transform;
        platform.points = new List<Transform> { Make("bottom").transform, Make("top", 0, 2).transform };
        // The ranges imply about 2 units per second. Y is near 1 at 0.5 s and near 2 at 1 s. By
        // 1.9 s it is back near the first point, so it loops rather than stopping at the last
        // point.
        Host.Run(0.5f);
        Assert.InRange(platform.transform.position.y, 0.9f, 1f);
        Host.Run(0.5f);
        Assert.InRange(platform.transform.position.y, 1.8f, 2f);
        Host.Run(0.9f);
        Assert.InRange(platform.transform.position.y, 0f, 0.15f);
    }

    [Fact]
    public void FallingSpikeDropsOnceWhenThePlayerComesUnderIt()
    {
        // With the player at x 3, out of the spike's column, the zero-gravity spike must stay at y
        // 5.
        MakePlayer(3);
        Ground();
        GameObject spike = Make("spike", 0, 5);
        Box(spike, 0.5f, 0.5f, true);
        Rigidbody2D body = spike.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        AudioSource sound = spike.AddComponent<AudioSource>();
        Host.Set(spike.AddComponent<FallingSpike>(), ("distance", 10), ("speed", 3), ("fallingSpikeSound", sound));
        Host.Run(0.2f);
        Assert.Equal(5f, spike.transform.position.y);
        // Walking left for 0.6 s brings the player under the spike. The spike then takes speed 3
        // as its gravity scale, falls below y 4 and plays its sound exactly once.
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.6f);
        Host.SetAxis("Horizontal", 0);
        Host.Run(0.3f);
        Assert.Equal(3f, body.gravityScale);
        Assert.True(spike.transform.position.y < 4);
        Assert.Equal(1, sound.playCount);
    }

    /// <summary>
    /// A DiamondSpike that falls at twice gravity, with its sound and effect.
    /// </summary>
    private static GameObject Diamond(float lifetime)
    {
        GameObject spike = Host.Prefab("diamond");
        Box(spike, 0.5f, 0.5f);
        Rigidbody2D body = spike.AddComponent<Rigidbody2D>();
        AudioSource sound = spike.AddComponent<AudioSource>();
        Host.Set(spike.AddComponent<DiamondSpike>(), ("speed", 2), ("SpikeLifetime", lifetime), ("destroyEffect", Effect()), ("SpikeRigidbody", body), ("fallingSpikeSound", sound));
        return spike;
    }

    [Fact]
    public void ShooterSpawnsASpikeEveryStartTimeThatEndsWithItsLifetime()
    {
        GameObject point = Make("point", 0, 3);
        // This shooter fires every 1 s from y 3. At 1.1 s the first copy has fallen a little below
        // the point, with gravity scale 2 from its speed.
        Host.Set(Make("shooter").AddComponent<ShootingSpikes>(), ("ShootingPoint", point.transform), ("Spike", Diamond(0.5f)), ("startTime", 1));
        Host.Run(1.1f);
        DiamondSpike first = Object.FindObjectOfType<DiamondSpike>();
        Assert.InRange(first.transform.position.y, 2.5f, 3f);
        Assert.Equal(2f, first.GetComponent<Rigidbody2D>().gravityScale);
        // At 1.7 s, past its 0.5 s lifetime, the first spike is gone. Its sound still plays and
        // the destroy effect's SpriteRenderer exists.
        Host.Run(0.6f);
        Assert.DoesNotContain(first.gameObject, Host.Objects);
        Assert.True(first.GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(Object.FindObjectOfType<SpriteRenderer>());
        // At 2.2 s only the shot fired near 2 s is alive, so each shot ends with its own lifetime.
        Host.Run(0.5f);
        Assert.Equal(1, Count<DiamondSpike>());
    }

    [Fact]
    public void BossSpikeCountsDownOnlyWhileThePlayerIsUnderItsRayAndBreaksOnThePlayer()
    {
        // With the player at x 3, a full second passes with no shot, even though startTime is 0.2
        // s.
        MakePlayer(3);
        Ground();
        GameObject point = Make("point", 0, 4);
        Host.Set(Make("boss spike", 0, 5).AddComponent<BossSpike>(), ("ShootingPoint", point.transform), ("Spike", Diamond(5)), ("startTime", 0.2f), ("distance", 10));
        Host.Run(1f);
        Assert.Equal(0, Count<DiamondSpike>());
        // Once the player is under the ray, a spike spawns within 0.3 s. Its lifetime is 5 s, so
        // its removal in the next second comes from hitting the player, and its sound outlasts it.
        player.transform.position = new Vector3(0, 0.5f, 0);
        Host.Run(0.3f);
        DiamondSpike spike = Object.FindObjectOfType<DiamondSpike>();
        Host.Run(1f);
        Assert.DoesNotContain(spike.gameObject, Host.Objects);
        Assert.True(spike.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void GroundSpikeActivatesWhileThePlayerIsAboveIt()
    {
        MakePlayer(3);
        Ground();
        GameObject spike = Make("spike", 0, -0.2f);
        Animator spikeAnimator = spike.AddComponent<Animator>();
        // The spike looks up 3 units. The player at x 3 sets nothing off, and standing directly
        // above it sets spikeactivate within one step.
        Host.Set(spike.AddComponent<SpikeGroundUp>(), ("distance", 3));
        Host.Run(0.2f);
        Assert.Empty(spikeAnimator.triggers);
        player.transform.position = new Vector3(0, 0.5f, 0);
        Host.Step();
        Assert.Contains("spikeactivate", spikeAnimator.triggers);
    }

    [Fact]
    public void LavaLoopsThroughItsPointsSpeedsUpForGoodAndPlaysItsSound()
    {
        GameObject lava = Make("lava", 0, 0, "lava");
        Box(lava);
        AudioSource sound = lava.AddComponent<AudioSource>();
        Host.Set(lava.AddComponent<LavaSounds>(), ("lavaSound", sound));
        // UpSpeed 1 carries the lava from y 0 toward y 8 at 1 unit per second, which puts it near
        // y 4 at 4 s.
        LavaMovement movement = Host.Set(lava.AddComponent<LavaMovement>(), ("UpSpeed", 1));
        movement.lava = lava.transform;
        movement.points = new List<Transform> { Make("low").transform, Make("high", 0, 8).transform };
        // By 5 s the lava is near 6 rather than 5, so touching this trigger raised its speed to
        // about 2.
        Host.Set(Box(Make("speed up", 0, 5), 1, 1, true).gameObject.AddComponent<LavaSpeedUp>(), ("LavaSpeed", 1));
        Host.Step();
        // The lava sound already plays after the first step, without any contact.
        Assert.True(sound.isPlaying);
        Host.Run(4f);
        Assert.InRange(lava.transform.position.y, 3.9f, 4.1f);
        Host.Run(1f);
        Assert.InRange(lava.transform.position.y, 5.8f, 6.1f);
        // By 6.5 s the lava has turned at y 8. It then drops more than 0.9 in 0.5 s, faster than
        // UpSpeed 1, so the raised speed stays on the way back.
        Host.Run(1.5f);
        float y = lava.transform.position.y;
        Host.Run(0.5f);
        Assert.True(lava.transform.position.y < y - 0.9f);
    }

    [Fact]
    public void PlatformVanishesAfterTheLandingAndComesBackAtFiveByTwo()
    {
        MakePlayer(0, 2);
        GameObject platform = Make("platform", 0, 0, "ground");
        Box(platform, 1, 0.5f);
        platform.transform.localScale = new Vector3(4, 2, 1);
        AudioSource sound = platform.AddComponent<AudioSource>();
        Host.Set(platform.AddComponent<PlatformDisapear>(), ("deactivateCooldown", 0.5f), ("activateCooldown", 1), ("deactivateEffect", Effect()), ("dispearSound", sound));
        // The player lands and rests at y 1. The sound has not started, because the 0.5 s
        // deactivateCooldown counts from the landing.
        Host.Run(0.6f);
        Assert.Equal(1f, player.transform.position.y, 3);
        Assert.False(sound.isPlaying);
        // At 1.1 s the platform has vanished. Its scale is zero, its sound and effect have
        // started, and the player is falling through.
        Host.Run(0.5f);
        Assert.True(sound.isPlaying);
        Assert.Equal(new Vector3(0, 0, 0), platform.transform.localScale);
        Assert.NotNull(Object.FindObjectOfType<SpriteRenderer>());
        Assert.True(player.transform.position.y < 1);
        // After the 1 s activateCooldown, the scale comes back as (5,2,1) rather than the (4,2,1)
        // set above.
        Host.Run(1f);
        Assert.Equal(new Vector3(5, 2, 1), platform.transform.localScale);
    }

    [Fact]
    public void ElevatorRisesAndSinksOnENearItsSwitchOnly()
    {
        GameObject rider = Make("player", 5, 0);
        GameObject elevator = Make("elevator");
        AudioSource lift = elevator.AddComponent<AudioSource>();
        ElevatorMovement movement = Host.Set(elevator.AddComponent<ElevatorMovement>(), ("speed", 5), ("elevatorLiftSound", lift));
        movement.Player = rider.transform;
        movement.ElevatorSwitch = Make("switch", 1, 0).transform;
        movement.Up = Make("up", 0, 5).transform;
        movement.Down = Make("down").transform;
        Host.Step();
        // The rider is 4 units from the switch, so this press moves nothing and plays no lift
        // sound.
        Press(KeyCode.E);
        Host.Run(0.5f);
        Assert.Equal(0f, elevator.transform.position.y);
        Assert.Equal(0, lift.playCount);

        // One unit from the switch, the press works. The elevator rises 5 units at speed 5, about
        // 1 s, with its sound playing until it reaches Up.
        rider.transform.position = new Vector3(2, 0, 0);
        Press(KeyCode.E);
        Host.Run(0.5f);
        Assert.True(lift.isPlaying);
        Host.Run(0.6f);
        Assert.Equal(5f, elevator.transform.position.y);
        Assert.False(lift.isPlaying);

        // A second press sends the elevator back to Down in the same time and plays the sound a
        // second time.
        Press(KeyCode.E);
        Host.Run(1.1f);
        Assert.Equal(0f, elevator.transform.position.y);
        Assert.Equal(2, lift.playCount);
        Assert.False(lift.isPlaying);
    }

    [Fact]
    public void CameraFollowsThePlayerAndItsTriggersChangeIt()
    {
        GameObject target = Make("player", 10, 0, "Player");
        Box(target);
        GameObject view = Make("camera");
        Camera camera = view.AddComponent<Camera>();
        Animator animator = view.AddComponent<Animator>();
        animator.enabled = false;
        Host.Set(view.AddComponent<CameraMovement>(), ("FollowSpeed", 5), ("yOffset", 2), ("target", target.transform), ("camBoss", Make("boss view", 50, 5).transform), ("Count", 0.5f));
        Host.Set(Box(Make("change", 20, 0), 1, 1, true).gameObject.AddComponent<ChangeCamera>(), ("yOffset", 1));
        GameObject toBoss = Make("to boss", 40, 0);
        Host.Set(Box(toBoss, 1, 1, true).gameObject.AddComponent<ChangeCameraBoss>(), ("condition", 1));
        Host.Run(3f);
        // FollowSpeed 5 settles the camera at the target's x, y plus yOffset 2, and z -10 within 3
        // s.
        AssertNear(new Vector3(10, 2, -10), view.transform.position);

        // The target enters the trigger at x 20 twice. The final y of 4 matches yOffset 2 raised
        // by 1 on each entry.
        foreach (float x in new[] { 20f, 30f, 20f })
        {
            target.transform.position = new Vector3(x, 0, 0);
            Host.Step();
        }
        Host.Run(3f);
        AssertNear(new Vector3(20, 4, -10), view.transform.position);

        target.transform.position = new Vector3(40, 0, 0);
        Host.Run(0.4f);
        // Within 0.4 s the boss trigger has deactivated itself, while the animator is still off.
        Assert.False(toBoss.activeSelf);
        Assert.False(animator.enabled);
        Host.Run(3f);
        // After 3 s the camera sits at camBoss x 50 with y 5 plus the offset of 4. Its
        // orthographic size is 19 and the animator is on.
        AssertNear(new Vector3(50, 9, -10), view.transform.position);
        Assert.Equal(19f, camera.orthographicSize);
        Assert.True(animator.enabled);

        // Condition -1 returns the camera to following the player, at x 60 and y 0 plus the kept
        // offset of 4.
        Host.Set(Box(Make("back", 60, 0), 1, 1, true).gameObject.AddComponent<ChangeCamera>(), ("condition", -1));
        target.transform.position = new Vector3(60, 0, 0);
        Host.Run(3f);
        Assert.Equal(60f, view.transform.position.x, 1);
        Assert.Equal(4f, view.transform.position.y, 1);
    }
}
