using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Builds the MainMenu and Game scenes in code, turns typed
/// commands into button clicks, keys and frames, and shows the state as text.
/// </summary>
public static class Program
{
    /// <summary>
    /// Also printed for any unknown command, in place of the status line.
    /// </summary>
    private const string Commands = "commands: start, exit, right N, left N, jump N, spit, e, wait N, look";

    private static readonly AudioClip click = new AudioClip { name = "click" };
    private static PlayerMovement player;
    private static Health health;
    private static BossHealthBar boss;
    private static GameObject bossBar;
    private static Transform view;
    private static Image healthBar;

    public static void Main()
    {
        // Scene builders are registered before the first LoadScene, which looks them up by name.
        Host.AddScene("MainMenu", BuildMenu);
        Host.AddScene("Game", BuildGame);
        // The load takes effect on a step, as the menu test shows. The second step gives the
        // menu's new objects their first frame, which SoundManager.instance needs before the first
        // click.
        SceneManager.LoadScene("MainMenu");
        Host.Step();
        Host.Step();
        Console.WriteLine(Commands);
        string line;
        // Ends when the exit button sets Host.quit or when input runs out (ReadLine returns null).
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // The count defaults to 1 when there is no second word or it does not parse. Zero or a
            // negative count makes Steps run no frame at all.
            int frames = words.Length > 1 && int.TryParse(words[1], out int count) ? count : 1;
            switch (words[0])
            {
                case "start":
                    Click(menu => menu.StartGame());
                    break;
                case "exit":
                    Click(menu => menu.ExitButton());
                    break;
                case "right":
                case "left":
                    // The axis is set back to 0 afterwards, so the move lasts exactly the given
                    // frames and does not carry into later commands.
                    Host.SetAxis("Horizontal", words[0] == "right" ? 1 : -1);
                    Steps(frames);
                    Host.SetAxis("Horizontal", 0);
                    break;
                case "jump":
                    // The key is held through all N frames, then released. One more step lets the
                    // release be seen.
                    Host.Hold(KeyCode.Space);
                    Steps(frames);
                    Host.Release(KeyCode.Space);
                    Host.Step();
                    break;
                case "spit":
                case "e":
                    // J spits and E works the elevator switch. Either key is held for a single
                    // frame only.
                    Host.Hold(words[0] == "spit" ? KeyCode.J : KeyCode.E);
                    Host.Step();
                    Host.Release(words[0] == "spit" ? KeyCode.J : KeyCode.E);
                    break;
                case "wait":
                    Steps(frames);
                    break;
                case "look":
                    foreach (GameObject gameObject in Host.Objects)
                    {
                        if (gameObject.activeInHierarchy) Console.WriteLine(Describe(gameObject));
                    }
                    break;
                default:
                    Console.WriteLine(Commands);
                    // Unknown words skip the status line below.
                    continue;
            }
            Status();
        }
    }

    private static void Steps(int frames)
    {
        // Stops early once a step quits, so "wait 1000" after exit does not keep stepping.
        for (int frame = 0; frame < frames && !Host.quit; frame++) Host.Step();
    }

    /// <summary>
    /// A menu button: like its click listeners, it plays the click through the SoundManager and
    /// calls the menu.
    /// </summary>
    private static void Click(Action<MainMenu> onClick)
    {
        // Null outside the MainMenu scene, since loading Game removes the menu object.
        MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        if (menu == null)
        {
            Console.WriteLine("the buttons are on the main menu");
            return;
        }
        SoundManager.instance.PlaySound(click);
        // This counts one-shots on the menu's own AudioSource, which BuildMenu puts beside the
        // SoundManager. The count grows by one per click while the menu lives.
        Console.WriteLine($"click: {menu.GetComponent<AudioSource>().oneShots.Count} played through the SoundManager");
        onClick(menu);
        // Two steps for the same reason as at start: the load, then the new scene's first frame.
        Host.Step();
        Host.Step();
    }

    /// <summary>
    /// Name, position and scale, then what else shows: the turn, the camera's size, a playing
    /// sound, a switched-off collider, image or animator, the animator's true bools and its
    /// triggers with counts.
    /// </summary>
    private static string Describe(GameObject gameObject)
    {
        Transform transform = gameObject.transform;
        string text = $"  {gameObject.name} at {transform.position} scale {transform.localScale}";
        // The turn is read from transform.right. For example, right = (0, 1) gives 90, and an
        // unturned object gives 0 and prints nothing.
        float angle = MathF.Atan2(transform.right.y, transform.right.x) * 180 / MathF.PI;
        if (angle != 0) text += $" turned {angle:0}";
        Camera camera = gameObject.GetComponent<Camera>();
        if (camera != null) text += $" size {camera.orthographicSize}";
        if (gameObject.GetComponent<AudioSource>()?.isPlaying == true) text += " playing";
        if (gameObject.GetComponent<BoxCollider2D>()?.enabled == false) text += " collider off";
        if (gameObject.GetComponent<Image>()?.enabled == false) text += " image off";
        Animator animator = gameObject.GetComponent<Animator>();
        if (animator == null) return text;
        if (!animator.enabled) text += " animator off";
        text += string.Concat(animator.bools.Where(pair => pair.Value).Select(pair => $" {pair.Key}"));
        // Each trigger name is listed once with how often it fired. Triggers a, a, b print " ax2
        // bx1".
        return text + string.Concat(animator.triggers.Distinct().Select(name => $" {name}x{animator.triggers.Count(other => other == name)}"));
    }

    private static void Status()
    {
        string text = $"t {Host.time:0.00}";
        // player is null in the menu (BuildMenu clears it). health and healthBar are set together
        // with it in BuildGame.
        if (player != null)
        {
            text += $" | player {player.transform.position} health {health.currentHealth} bar {healthBar.fillAmount}";
        }
        // The bar stays inactive until the boss intro shows it, so the boss part only appears from
        // then on.
        if (bossBar != null && bossBar.activeSelf)
        {
            // A destroyed boss leaves Host.Objects while the static field still holds it, so
            // membership tells alive from defeated.
            bool alive = Host.Objects.Contains(boss.gameObject);
            text += alive ? $" | boss {boss.transform.position} health {boss.currentHealth}" : " | boss defeated";
            text += $" slider {bossBar.GetComponent<Slider>().value}";
        }
        if (view != null) text += $" | camera {view.position}";
        Console.WriteLine(text);
    }

    private static void BuildMenu()
    {
        // Clears the player so Status prints only the time in the menu.
        player = null;
        GameObject menu = new GameObject("main menu");
        menu.AddComponent<MainMenu>();
        menu.AddComponent<AudioSource>();
        menu.AddComponent<SoundManager>();
    }

    private static GameObject Make(string name, float x, float y, string tag = "Untagged", float width = 0, float height = 0, bool trigger = false)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        // A zero width, the default, means no collider, and height is then ignored.
        if (width > 0) Box(gameObject, width, height, trigger);
        return gameObject;
    }

    private static void Box(GameObject gameObject, float width, float height, bool trigger)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    private static Rigidbody2D Body(GameObject gameObject, float gravityScale)
    {
        Rigidbody2D body = gameObject.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        return body;
    }

    private static void Damage(GameObject gameObject, float damage)
    {
        Host.Set(gameObject.AddComponent<PlayerTakeDamage>(), ("damage", damage));
    }

    /// <summary>
    /// The level, left to right from the player: spikes, a heart, a falling spike, a ground spike, a
    /// spike shooter, a rotating circle, a vanishing and a moving platform, the elevator, lava, the
    /// camera triggers and the boss arena.
    /// </summary>
    private static void BuildGame()
    {
        // Called before the prefabs and components that use these clip events are made.
        Host.NameClipEvents("bossopenmouth", "LasserGoo", "AppearGround");
        GameObject effect = Host.Prefab("effect");
        // 230 wide at x 95, the ground spans x -20 to 210 with its top at y 0.
        Make("ground", 95, -0.5f, "ground", 230, 1);
        Make("left wall", -10, 5, "wall", 1, 10);
        Make("right wall", 131, 5, "wall", 1, 10);

        // Prefabs are templates for the shooters and PlayerSpit to copy, not level objects.
        GameObject spit = Host.Prefab("spit");
        spit.tag = "spit";
        // One solid box and one trigger box of the same size, so the spit both collides and
        // reports trigger contacts.
        Box(spit, 0.3f, 0.3f, false);
        Box(spit, 0.3f, 0.3f, true);
        Host.Set(spit.AddComponent<Spit>(), ("speed", 10), ("SpitLifetime", 4), ("destroyEffect", effect), ("SpitRigidbody", Body(spit, 0)));
        Host.Set(spit.AddComponent<EnemyTakeDamage>(), ("damage", 1));

        GameObject body = Make("player", 0, 0.5f, "Player", 0.8f, 1);
        Body(body, 1);
        body.AddComponent<Animator>();
        body.AddComponent<TrailRenderer>();
        body.AddComponent<TrailFollow>();
        // Each sound gets its own AudioSource so they can play independently.
        AudioSource run = body.AddComponent<AudioSource>(), jump = body.AddComponent<AudioSource>();
        health = Host.Set(body.AddComponent<Health>(), ("startingHealth", 10), ("deathSound", body.AddComponent<AudioSource>()), ("hurtSound", body.AddComponent<AudioSource>()));
        player = Host.Set(body.AddComponent<PlayerMovement>(), ("speed", 5), ("jumpPower", 8), ("gravityScale", 2), ("destroyEffect", effect), ("runSound", run), ("jumpSound", jump));
        // Placed before parenting: 0.8 ahead of the player at its height, and it then moves with
        // the player.
        GameObject spitPoint = Make("spit point", 0.8f, 0.5f);
        spitPoint.transform.parent = body.transform;
        Host.Set(body.AddComponent<PlayerSpit>(), ("SpitCooldown", 0.5f), ("Spits", spit), ("SpitPoint", spitPoint.transform));
        // Kept so Status can print the bar's fill next to the health it shows.
        healthBar = Make("current health", 0, 0).AddComponent<Image>();
        Host.Set(Make("health bar", 0, 0).AddComponent<Healthbar>(), ("playerHealth", health), ("totalhealthBar", Make("total health", 0, 0).AddComponent<Image>()), ("currenthealthBar", healthBar));

        Damage(Make("spikes", 5, 0.25f, "Untagged", 1, 0.5f, true), 1);
        GameObject heart = Make("heart", 8, 0.5f, "Untagged", 1, 1, true);
        Host.Set(heart.AddComponent<CollectableHeart>(), ("heartValue", 1), ("heartSound", heart.AddComponent<AudioSource>()));
        GameObject falling = Make("falling spike", 12, 6, "Untagged", 0.5f, 0.5f, true);
        // Zero gravity holds the spike up until FallingSpike sees the player below; its test shows
        // gravity then set to 3.
        Body(falling, 0);
        Damage(falling, 1);
        Host.Set(falling.AddComponent<FallingSpike>(), ("distance", 10), ("speed", 2), ("fallingSpikeSound", falling.AddComponent<AudioSource>()));
        GameObject groundSpike = Make("ground spike", 16, -0.2f);
        groundSpike.AddComponent<Animator>();
        Host.Set(groundSpike.AddComponent<SpikeGroundUp>(), ("distance", 3));

        GameObject diamond = Host.Prefab("diamond spike");
        Box(diamond, 0.5f, 0.5f, false);
        Box(diamond, 0.5f, 0.5f, true);
        Damage(diamond, 1);
        Host.Set(diamond.AddComponent<DiamondSpike>(), ("speed", 1), ("SpikeLifetime", 4), ("destroyEffect", effect), ("SpikeRigidbody", Body(diamond, 1)), ("fallingSpikeSound", diamond.AddComponent<AudioSource>()));
        GameObject shooter = Make("spike shooter", 20, 8);
        Host.Set(shooter.AddComponent<ShootingSpikes>(), ("ShootingPoint", shooter.transform), ("Spike", diamond), ("startTime", 3));
        Host.Set(Make("rotating circle", 24, 4).AddComponent<RotateCircle>(), ("RotationSpeed", 90));

        GameObject vanishing = Make("vanishing platform", 30, 2.5f, "ground", 1, 1);
        // The 5 x 2 x 1 scale is the one PlatformDisapear restores (its test starts at 4 x 2 and
        // comes back at 5 x 2), so the size is the same before and after vanishing.
        vanishing.transform.localScale = new Vector3(5, 2, 1);
        Host.Set(vanishing.AddComponent<PlatformDisapear>(), ("deactivateCooldown", 1), ("deactivateEffect", effect), ("activateCooldown", 3), ("dispearSound", vanishing.AddComponent<AudioSource>()));
        GameObject moving = Make("moving platform", 38, 2, "ground", 3, 0.5f);
        PlatformUpDown upDown = moving.AddComponent<PlatformUpDown>();
        upDown.platform = moving.transform;
        upDown.UpSpeed = 1;
        // The platform moves low to high and then loops back to the first point.
        upDown.points = new List<Transform> { Make("platform low", 38, 2).transform, Make("platform high", 38, 5).transform };

        GameObject elevator = Make("elevator", 46, 0.25f, "elevator", 3, 0.5f);
        ElevatorMovement lift = Host.Set(elevator.AddComponent<ElevatorMovement>(), ("speed", 2), ("elevatorLiftSound", elevator.AddComponent<AudioSource>()), ("elevatorArriveSound", elevator.AddComponent<AudioSource>()));
        lift.Player = body.transform;
        lift.ElevatorSwitch = Make("elevator switch", 45, 1).transform;
        lift.Up = Make("elevator top", 46, 8.25f).transform;
        // The bottom point matches the elevator's starting position, so it starts at rest there.
        lift.Down = Make("elevator bottom", 46, 0.25f).transform;
        lift.elevator = elevator.AddComponent<SpriteRenderer>();

        GameObject lava = Make("lava", 60, -1, "lava", 6, 1);
        LavaMovement flow = Host.Set(lava.AddComponent<LavaMovement>(), ("UpSpeed", 0.5f));
        flow.lava = lava.transform;
        flow.points = new List<Transform> { Make("lava low", 60, -1).transform, Make("lava high", 60, 0.3f).transform };
        Host.Set(lava.AddComponent<LavaSounds>(), ("lavaSound", lava.AddComponent<AudioSource>()));
        // The damage trigger is 1.2 tall against the lava's 1, so it reaches past the solid box.
        // As a child it rises with the lava.
        GameObject burn = Make("lava surface", 60, -1, "Untagged", 6, 1.2f, true);
        burn.transform.parent = lava.transform;
        Host.Set(burn.AddComponent<LavaDamage>(), ("damage", 1));
        // At the high point, 0.3, the lava box's top is at 0.8, so it reaches this trigger
        // spanning 0.4 to 0.6.
        Host.Set(Make("lava speed up", 60, 0.5f, "Untagged", 1, 0.2f, true).AddComponent<LavaSpeedUp>(), ("LavaSpeed", 0.1f));

        // Loading Game removes the menu's SoundManager, so the level needs its own.
        GameObject sounds = Make("sound manager", 0, 0);
        sounds.AddComponent<AudioSource>();
        sounds.AddComponent<SoundManager>();
        GameObject camera = Make("camera", 0, 2.5f);
        // Make puts objects at z 0; the camera is moved back to z -10.
        camera.transform.position = new Vector3(0, 2.5f, -10);
        camera.AddComponent<Camera>();
        // The animator starts off; the camera test shows ChangeCameraBoss switching it on once the
        // camera reaches the boss view.
        camera.AddComponent<Animator>().enabled = false;
        camera.AddComponent<CameraShake>();
        // The boss view at x 111 is the middle of the arena's 92 to 130.
        Host.Set(camera.AddComponent<CameraMovement>(), ("FollowSpeed", 3), ("yOffset", 2), ("target", body.transform), ("camBoss", Make("boss view", 111, 4).transform), ("Count", 2));
        view = camera.transform;
        Host.Set(Make("camera change", 70, 2, "Untagged", 1, 4, true).AddComponent<ChangeCamera>(), ("yOffset", 1));
        Host.Set(Make("camera to boss", 90, 2, "Untagged", 1, 4, true).AddComponent<ChangeCameraBoss>(), ("condition", 1));

        BuildArena(effect);
    }

    /// <summary>
    /// The boss arena from x 92 to 130: the boss drops in when the player enters the IntroBox,
    /// then moves between its position triggers and attacks when the player enters the AttackBox.
    /// </summary>
    private static void BuildArena(GameObject effect)
    {
        GameObject goo = Host.Prefab("laser goo");
        Box(goo, 0.5f, 0.5f, true);
        Damage(goo, 1);
        Host.Set(goo.AddComponent<LaserGoo>(), ("speed", 6), ("LifeTime", 3), ("destroyEffect", effect), ("LaserGooRigidbody", Body(goo, 0)));

        GameObject bossObject = Make("boss", 122, 12, "Boss", 1, 1);
        bossObject.transform.localScale = new Vector3(-2, 2, 1);
        // Zero gravity keeps the boss up at y 12 until IntroBox sets its gravity to gravityValue.
        Body(bossObject, 0);
        bossObject.AddComponent<Animator>();
        bossObject.AddComponent<Intro>();
        Host.Set(bossObject.AddComponent<BossMovement>(), ("speed", 3), ("jumpPower", 12));
        BossAttack attack = bossObject.AddComponent<BossAttack>();
        var points = new List<Transform>();
        foreach (float y in new[] { 0.5f, 0f, -0.5f })
        {
            // The three goo points sit 1.4 ahead of the boss at y 13, 12 and 11. Parenting makes
            // them follow the boss.
            points.Add(Make("goo point", bossObject.transform.position.x + 1.4f, 12 + 2 * y).transform);
            points[points.Count - 1].parent = bossObject.transform;
        }
        Host.Set(attack, ("ActivateOpenMouthCooldown", 1), ("LaserGoo", goo), ("LaserGooPoint1", points[0]), ("LaserGooPoint2", points[1]), ("LaserGooPoint3", points[2]), ("ShotsBetween", 1));
        Host.Set(bossObject.AddComponent<BossAttackSpikes>(), ("jumpPower", 14), ("countSpikesAppear", 1));
        boss = Host.Set(bossObject.AddComponent<BossHealthBar>(), ("maxHealth", 3), ("destroyEffect", effect));

        // BossHealthAppear keeps this bar hidden until the intro.
        bossBar = Make("boss health bar", 0, 0);
        bossBar.AddComponent<BossHealthAppear>();
        bossBar.AddComponent<Slider>();
        Host.Set(bossBar.AddComponent<BossHealth>(), ("bossHealth", boss), ("fillImage", bossBar.AddComponent<Image>()));

        Host.Set(Make("intro box", 96, 2, "Untagged", 1, 4, true).AddComponent<IntroBox>(), ("gravityValue", 3));
        Host.Set(Make("attack box", 100, 2, "Untagged", 1, 4, true).AddComponent<AttackBox>(), ("discolCount", 0.5f), ("abcolCount", 5));
        GameObject platform = Make("appear platform", 112, 5, "ground", 1, 1);
        // Zero scale hides the platform until the laser goo attack grows it (7 x 1 x 1 in its
        // test).
        platform.transform.localScale = new Vector3(0, 0, 0);
        platform.AddComponent<AppearPlatform>();
        GameObject spikes = Make("boss spikes", 112, 0.25f, "Untagged", 14, 0.5f, true);
        spikes.AddComponent<BossSpikeAppearDisappear>();
        Damage(spikes, 1);
        GameObject diamond = Host.Prefab("boss diamond");
        Box(diamond, 0.5f, 0.5f, false);
        Host.Set(diamond.AddComponent<DiamondSpike>(), ("speed", 1), ("SpikeLifetime", 4), ("destroyEffect", effect), ("SpikeRigidbody", Body(diamond, 1)), ("fallingSpikeSound", diamond.AddComponent<AudioSource>()));
        Host.Set(Make("boss spike", 98, 12).AddComponent<BossSpike>(), ("ShootingPoint", Make("boss spike point", 98, 11).transform), ("Spike", diamond), ("startTime", 1.5f), ("distance", 14));

        // Each position trigger is paired with the opposite jumping trigger, whose collider it
        // switches off and back on by its counts.
        Host.Set(Make("change boss position", 122, 1, "Untagged", 1, 2, true).AddComponent<ChangeBossPosition>(), ("jump", true), ("direction", true), ("discolCount", 1), ("abcolCount", 20));
        Host.Set(Make("boss jumping", 108, 1, "Untagged", 1, 2, true).AddComponent<BossJumping>(), ("direction", true), ("discolCount", 10), ("abcolCount", 0.5f));
        Host.Set(Make("change boss position left", 106.5f, 1, "Untagged", 1, 2, true).AddComponent<ChangeBossPositionLeft>(), ("jump", true), ("discolCount", 1), ("abcolCount", 20));
        Host.Set(Make("boss jumping left", 126, 1, "Untagged", 1, 2, true).AddComponent<BossJumpingLeft>(), ("direction", true), ("discolCount", 10), ("abcolCount", 0.5f));
    }
}
