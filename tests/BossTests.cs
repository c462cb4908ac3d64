using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The boss's intro, health, movement and attacks, driven by contacts and time.
/// </summary>
public class BossTests : EngineTest
{
    private GameObject boss, platform, spikes;
    private BossMovement movement;
    private Animator bossAnimator, cameraAnimator;

    /// <summary>
    /// The arena: ground, the shaking camera, the AppearPlatform, the boss spikes and the boss
    /// standing at the origin with its movement and attacks.
    /// </summary>
    private void MakeArena()
    {
        Ground();
        GameObject camera = Make("camera");
        cameraAnimator = camera.AddComponent<Animator>();
        camera.AddComponent<CameraShake>();
        platform = Make("platform", 0, 5);
        platform.AddComponent<AppearPlatform>();
        spikes = Make("spikes", 0, 0.25f);
        spikes.AddComponent<BossSpikeAppearDisappear>();
        boss = Make("boss", 0, 1, "Boss");
        Box(boss);
        boss.AddComponent<Rigidbody2D>().gravityScale = 3;
        bossAnimator = boss.AddComponent<Animator>();
        movement = Host.Set(boss.AddComponent<BossMovement>(), ("speed", 5), ("jumpPower", 5));
        boss.AddComponent<BossAttack>();
        boss.AddComponent<BossAttackSpikes>();
    }

    private int Triggers(Animator animator, string name) => animator.triggers.Count(trigger => trigger == name);

    [Fact]
    public void IntroDropsTheBossShowsItsBarTurnsOffAndTheLandingShakes()
    {
        Ground();
        GameObject camera = Make("camera");
        cameraAnimator = camera.AddComponent<Animator>();
        camera.AddComponent<CameraShake>();
        // Zero gravity holds the boss at y 5 until the intro changes it, which the first half
        // second checks.
        boss = Make("boss", 0, 5, "Boss");
        Box(boss);
        Rigidbody2D body = boss.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        boss.AddComponent<Intro>();
        GameObject bar = Make("boss bar");
        bar.AddComponent<BossHealthAppear>();
        GameObject introBox = Make("intro box", 10, 0.5f);
        Host.Set(Box(introBox, 1, 1, true).gameObject.AddComponent<IntroBox>(), ("gravityValue", 2));
        Host.Run(0.5f);
        Assert.False(bar.activeSelf);
        Assert.Equal(5f, boss.transform.position.y);

        // A Player box on the trigger at (10, 0.5) starts the intro. At gravity scale 2 the drop
        // from y 5 to the resting height 0.5 takes about sqrt(2 × 4.5 / 19.62) ≈ 0.68 s, well
        // inside the 2 s run.
        Box(Make("player", 10, 0.5f, "Player"));
        Host.Run(2f);
        Assert.True(bar.activeSelf);
        Assert.False(introBox.activeSelf);
        Assert.Equal(2f, body.gravityScale);
        Assert.Equal(0.5f, boss.transform.position.y, 3);
        Assert.Equal(1, Triggers(cameraAnimator, "camshake02"));
    }

    [Fact]
    public void DamageTriggersDestroyTheBossAtZeroAndTheSliderFollows()
    {
        boss = Make("boss", 0, 0, "Boss");
        Box(boss);
        BossHealthBar bar = Host.Set(boss.AddComponent<BossHealthBar>(), ("maxHealth", 2), ("destroyEffect", Effect()));
        GameObject ui = Make("boss health");
        Slider slider = ui.AddComponent<Slider>();
        Image fill = ui.AddComponent<Image>();
        Host.Set(ui.AddComponent<BossHealth>(), ("bossHealth", bar), ("fillImage", fill));
        // The trigger starts 4.5 units clear of the boss box, farther than the 0.02 contact
        // offset, so the first step only shows the slider at maxHealth 2.
        GameObject hit = Make("hit", 5, 0);
        Host.Set(Box(hit, 1, 1, true).gameObject.AddComponent<EnemyTakeDamage>(), ("damage", 1));
        Host.Step();
        Assert.Equal(2f, slider.value);
        // touching is rebuilt every step, so moving onto the boss, away to x 5 and back gives two
        // fresh OnTriggerEnter2D contacts, which take the health from 2 to 0.
        foreach (float x in new[] { 0f, 5f, 0f })
        {
            hit.transform.position = new Vector3(x, 0, 0);
            Host.Step();
            Assert.True(fill.enabled);
        }
        // The boss is gone and a SpriteRenderer is found from the spawned destroy effect; the fill
        // image turns off one step later.
        Assert.Equal(0, bar.currentHealth);
        Assert.DoesNotContain(boss, Host.Objects);
        Assert.NotNull(Object.FindObjectOfType<SpriteRenderer>());
        Assert.Equal(0f, slider.value);
        Host.Step();
        Assert.False(fill.enabled);
    }

    [Fact]
    public void BossWithJumpSetJumpsHidesThePlatformAndSpikesDriftsAndShakesOncePerLanding()
    {
        MakeArena();
        // Within a tenth of a second the boss must set one bossjump, shrink the platform to zero,
        // turn the spikes off, scale itself to 2 and move left at speed 5.
        Host.Set(movement, ("jump", true), ("direction", true));
        Host.Run(0.1f);
        Assert.Equal(1, Triggers(bossAnimator, "bossjump"));
        Assert.Equal(new Vector3(0, 0, 0), platform.transform.localScale);
        Assert.False(spikes.activeSelf);
        Assert.Equal(new Vector3(2, 2, 1), boss.transform.localScale);
        Assert.False(movement.facingLeft);
        Assert.Equal(-5f, boss.GetComponent<Rigidbody2D>().velocity.x);
        Host.Run(3f);
        Assert.True(boss.transform.position.x < -9);
        // Each landing adds one camshake03, so jumps may lead shakes by at most the one jump still
        // in the air.
        int jumps = Triggers(bossAnimator, "bossjump"), shakes = Triggers(cameraAnimator, "camshake03");
        Assert.True(shakes >= 2);
        Assert.InRange(jumps - shakes, 0, 1);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PositionTriggersSetTheBossMovingAndTimeTheirPartnersColliders(bool left)
    {
        MakeArena();
        GameObject change = Make("change", 0, 1), stop = Make("stop", 6, 1);
        Box(change, 1, 1, true);
        BoxCollider2D stopBox = Box(stop, 1, 1, true);
        // The change trigger sits on the boss's start point and is entered in the first step; the
        // left and right script variants must give the same results.
        Host.Set(left ? (MonoBehaviour)change.AddComponent<ChangeBossPositionLeft>() : change.AddComponent<ChangeBossPosition>(), ("jump", true), ("discolCount", 0.5f), ("abcolCount", 0.5f));
        Host.Set(left ? (MonoBehaviour)stop.AddComponent<BossJumpingLeft>() : stop.AddComponent<BossJumping>(), ("direction", true), ("discolCount", 3), ("abcolCount", 0.3f));
        // The stop box must go off at once and be back on within 0.4 s, while the change box goes
        // off before 0.6 s and is on again by 1.2 s.
        Host.Step();
        Assert.False(stopBox.enabled);
        Host.Run(0.4f);
        Assert.True(stopBox.enabled);
        Assert.True(change.GetComponent<BoxCollider2D>().enabled);
        Assert.True(movement.facingLeft);
        Assert.True(boss.transform.position.x > 0.5f);
        Host.Run(0.2f);
        Assert.False(change.GetComponent<BoxCollider2D>().enabled);
        Host.Run(0.6f);
        Assert.True(change.GetComponent<BoxCollider2D>().enabled);

        // By now the boss has reached the stop trigger at x 6: its scale is 2, it sets no further
        // bossjump for a second, and the stop box is off.
        Host.Run(2f);
        Assert.Equal(new Vector3(2, 2, 1), boss.transform.localScale);
        int jumps = Triggers(bossAnimator, "bossjump");
        Host.Run(1f);
        Assert.Equal(jumps, Triggers(bossAnimator, "bossjump"));
        Assert.False(stopBox.enabled);
    }

    /// <summary>
    /// The arena with the laser goo and hard jump set up, and the AttackBox to the left.
    /// </summary>
    private (BossAttack, BoxCollider2D, GameObject) MakeAttacks(int seed)
    {
        MakeArena();
        // The seed fixes the pick: 1 gives the laser goo volleys and 2 gives the hard jump.
        Host.Seed(seed);
        // These are clip events for the bossopenmouth trigger, which Animator.SetTrigger sends to
        // the boss by method name.
        Host.NameClipEvents("bossopenmouth", "LasserGoo", "AppearGround");
        GameObject goo = Host.Prefab("goo");
        Rigidbody2D body = goo.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        Box(goo, 0.3f, 0.3f, true);
        Host.Set(goo.AddComponent<LaserGoo>(), ("speed", 5), ("LifeTime", 1), ("destroyEffect", Effect()), ("LaserGooRigidbody", body));
        Transform point = Make("goo point", 0, 2).transform;
        BossAttack attack = Host.Set(boss.GetComponent<BossAttack>(), ("ActivateOpenMouthCooldown", 0.2f), ("LaserGoo", goo), ("LaserGooPoint1", point), ("LaserGooPoint2", point), ("LaserGooPoint3", point), ("ShotsBetween", 0.5f));
        Host.Set(boss.GetComponent<BossAttackSpikes>(), ("jumpPower", 6), ("countSpikesAppear", 0.5f));
        GameObject attackBox = Make("attack box", -6, 1);
        BoxCollider2D attackCollider = Box(attackBox, 1, 1, true);
        Host.Set(attackBox.AddComponent<AttackBox>(), ("discolCount", 0.1f), ("abcolCount", 0.5f));
        Host.Run(0.1f);
        // This box spans y 0 to 1 and overlaps the AttackBox, which spans 0.5 to 1.5, so the next
        // step enters it.
        GameObject visitor = Make("player", -6, 0.5f, "Player");
        Box(visitor);
        return (attack, attackCollider, visitor);
    }

    [Fact]
    public void LaserGooPickShootsVolleysOfThreeWithThePlatformUntilEndAttack()
    {
        (BossAttack attack, BoxCollider2D attackBox, GameObject visitor) = MakeAttacks(1);
        Host.Step();
        // The visitor leaves after one step; the AttackBox collider stays off through the first
        // volley and is on again by the second.
        visitor.transform.position = new Vector3(-20, 0.5f, 0);
        Host.Run(0.14f);
        Assert.Equal(0, Count<LaserGoo>());
        Assert.False(attackBox.enabled);
        Host.Run(0.1f);
        // All three shots share one spawn point at x 0, and the goo found here has already moved
        // to the right of it.
        Assert.Equal(1, Triggers(bossAnimator, "bossopenmouth"));
        Assert.Equal(3, Count<LaserGoo>());
        Assert.Equal(new Vector3(7, 1, 1), platform.transform.localScale);
        Assert.True(Object.FindObjectOfType<LaserGoo>().transform.position.x > 0.05f);
        Host.Run(0.5f);
        Assert.Equal(6, Count<LaserGoo>());
        Assert.True(attackBox.enabled);

        // EndAttack zeroes the platform at once; with LifeTime 1 every goo is gone after 1.5 s,
        // and effect copies remain.
        attack.EndAttack();
        Assert.Equal(new Vector3(0, 0, 0), platform.transform.localScale);
        Host.Run(1.5f);
        Assert.Equal(0, Count<LaserGoo>());
        Assert.NotNull(Object.FindObjectOfType<SpriteRenderer>());
    }

    [Fact]
    public void HardJumpPickJumpsAndRaisesTheSpikesLater()
    {
        MakeAttacks(2);
        // The spikes start off so that their raising can be seen. jumpPower 6, less one step of
        // gravity at scale 3, still leaves an upward speed above 5.
        spikes.SetActive(false);
        Host.Step();
        Assert.Equal(1, Triggers(bossAnimator, "bossjump"));
        Assert.True(boss.GetComponent<Rigidbody2D>().velocity.y > 5);
        Assert.False(spikes.activeSelf);
        Host.Run(0.5f);
        Assert.True(spikes.activeSelf);
        Assert.Equal(0, Triggers(bossAnimator, "bossopenmouth"));
    }
}
