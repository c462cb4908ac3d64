/*
 * Builds a player with the EngineTest helpers and drives it with axis values, held and pressed
 * keys, and contacts. The tests then read its position, scale, gravity scale, animator triggers
 * and bools, sound counters and health. The shared fields player, anim, health and the sounds are
 * used only after MakePlayer. Every test here calls MakePlayer first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Walking, jumping, spitting and the player's health, driven by keys and contacts.
/// </summary>
public class PlayerTests : EngineTest
{
    [Fact]
    public void WalkMovesAtSpeedFacesTheWayAndRunSoundPlaysOnlyOnTheGround()
    {
        // Dropping from y 2, the player is still airborne at 0.2 s, so the run sound is silent.
        // After 1 s, x near -5 implies about 5 units per second, and scale x -1 makes it face
        // left.
        MakePlayer(0, 2);
        Ground();
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.2f);
        Assert.False(runSound.isPlaying);
        Host.Run(0.8f);
        Assert.True(runSound.isPlaying);
        Assert.InRange(player.transform.position.x, -5.01f, -4.89f);
        Assert.Equal(new Vector3(-1, 1, 1), player.transform.localScale);
        Assert.True(anim.bools["walk"]);

        Host.SetAxis("Horizontal", 1);
        Host.Step();
        Assert.Equal(Vector3.one, player.transform.localScale);
        // With the axis at 0, the run sound and the walk bool both stop within 0.1 s.
        Host.SetAxis("Horizontal", 0);
        Host.Run(0.1f);
        Assert.False(runSound.isPlaying);
        Assert.False(anim.bools["walk"]);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void JumpFloatsWithoutGravityUntilSpaceIsReleasedOrJumpTimerRunsOut(bool release)
    {
        MakePlayer();
        Ground();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Host.Run(0.1f);
        // Holding space on the ground sets gravity scale 0 and fires the jump trigger and sound
        // once. The player then rises 0.8 in 0.1 s, about 8 units per second.
        Host.Hold(KeyCode.Space);
        Host.Run(0.1f);
        Assert.Equal(0f, body.gravityScale);
        Assert.Contains("jump", anim.triggers);
        Assert.Equal(1, jumpSound.playCount);
        float y = player.transform.position.y;
        Host.Run(0.1f);
        Assert.Equal(y + 0.8f, player.transform.position.y, 3);

        // Releasing space restores gravity scale 2 within 0.1 s. When space stays held, the scale
        // is still 0 at 0.3 s after the press and back at 2 by 0.6 s, so the jump timer ends
        // between those times.
        if (release) Host.Release(KeyCode.Space);
        Host.Run(0.1f);
        Assert.Equal(release ? 2f : 0f, body.gravityScale);
        Host.Run(0.3f);
        Assert.Equal(2f, body.gravityScale);
    }

    [Fact]
    public void NoJumpInTheAir()
    {
        // Falling from y 5, holding space in mid-air fires no jump and leaves gravity scale at 1.
        MakePlayer(0, 5);
        Box(Make("ledge", 0, -0.5f, "ground"), 2, 1);
        Host.Step();
        Host.Hold(KeyCode.Space);
        Host.Run(0.1f);
        Assert.DoesNotContain("jump", anim.triggers);
        Assert.Equal(1f, player.GetComponent<Rigidbody2D>().gravityScale);

        Host.Release(KeyCode.Space);
        Host.Run(1.5f);
        // After landing, 0.5 s of walking right carries the player off the 2-unit ledge, and a
        // press while falling still does not jump.
        Host.SetAxis("Horizontal", 1);
        Host.Run(0.5f);
        Press(KeyCode.Space);
        Host.Step();
        Assert.DoesNotContain("jump", anim.triggers);
    }

    [Theory]
    [InlineData("ground", true)]
    [InlineData("elevator", true)]
    [InlineData("ceillingspike", true)]
    [InlineData("lava", true)]
    [InlineData("wall", false)]
    public void LandingOnTheseAllowsTheNextJump(string tag, bool jumps)
    {
        MakePlayer(0, 1.5f);
        // Only the tag differs between cases. Ground, elevator, ceillingspike and lava count as
        // landings, and wall does not.
        Ground(0, -0.5f, tag);
        Host.Run(0.5f);
        Host.Hold(KeyCode.Space);
        Host.Run(0.1f);
        Assert.Equal(jumps, anim.triggers.Contains("jump"));
    }

    [Fact]
    public void OnTheElevatorThePlayerIsItsChildUntilItWalksOff()
    {
        MakePlayer();
        GameObject elevator = Make("elevator", 0, -0.5f, "elevator");
        Box(elevator, 2, 1);
        // Standing on the elevator-tagged object parents the player to it, and walking off clears
        // the parent.
        Host.Run(0.1f);
        Assert.Same(elevator.transform, player.transform.parent);
        Host.SetAxis("Horizontal", 1);
        Host.Run(0.5f);
        Assert.Null(player.transform.parent);
    }

    /// <summary>
    /// PlayerSpit on the player, with a SpitPoint 0.8 in front and a spit that flies at 10 for 1 s.
    /// </summary>
    private void AddSpit()
    {
        GameObject spit = Host.Prefab("spit");
        Box(spit, 0.3f, 0.3f);
        Rigidbody2D body = spit.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        Host.Set(spit.AddComponent<Spit>(), ("speed", 10), ("SpitLifetime", 1), ("destroyEffect", Effect()), ("SpitRigidbody", body));
        GameObject point = Make("spit point", player.transform.position.x + 0.8f, player.transform.position.y);
        // Because the point is parented, scale x -1 mirrors it to the other side, so the spit
        // appears on the facing side.
        point.transform.parent = player.transform;
        Host.Set(player.gameObject.AddComponent<PlayerSpit>(), ("SpitCooldown", 0.5f), ("Spits", spit), ("SpitPoint", point.transform));
    }

    [Fact]
    public void SpitFliesTheFacingWayAndBreaksWithItsEffectOnAWall()
    {
        MakePlayer();
        Ground();
        AddSpit();
        Box(Make("wall", -4, 0.5f, "wall"));
        Host.SetAxis("Horizontal", -1);
        Host.Step();
        Host.SetAxis("Horizontal", 0);
        Host.Step();
        // Facing left, the spit spawns 0.8 to the player's left. After 0.1 s at speed 10 it is
        // about 1.8 away. Its 1 s lifetime cannot end it by 0.4 s, so the wall at x -4 removes it
        // and leaves the effect.
        Press(KeyCode.J);
        Spit spit = Object.FindObjectOfType<Spit>();
        Assert.Contains("spit", anim.triggers);
        Assert.Equal(player.transform.position.x - 0.8f, spit.transform.position.x, 3);
        Host.Run(0.1f);
        Assert.True(spit.transform.position.x < player.transform.position.x - 1.5f);
        Host.Run(0.3f);
        Assert.Equal(0, Count<Spit>());
        Assert.NotNull(Object.FindObjectOfType<SpriteRenderer>());
    }

    [Fact]
    public void SpitOnlyStandingStillAfterTheCooldownAndUntilItsLifetimeEnds()
    {
        MakePlayer();
        Ground();
        AddSpit();
        // Only one of the three J presses makes a spit. The press while walking is refused, and
        // the 0.5 s cooldown lets just one standing press through. The 1 s lifetime then removes
        // the spit.
        Host.SetAxis("Horizontal", 1);
        Host.Step();
        Press(KeyCode.J);
        Assert.Equal(0, Count<Spit>());
        Host.SetAxis("Horizontal", 0);
        Press(KeyCode.J);
        Host.Run(0.2f);
        Press(KeyCode.J);
        Assert.Equal(1, Count<Spit>());
        Host.Run(1f);
        Assert.Equal(0, Count<Spit>());
    }

    [Fact]
    public void DamageTriggersHurtAndTheBarShowsHealthOverTen()
    {
        MakePlayer();
        Ground();
        Image total = Make("total").AddComponent<Image>(), current = Make("current").AddComponent<Image>();
        Host.Set(Make("bar").AddComponent<Healthbar>(), ("playerHealth", health), ("totalhealthBar", total), ("currenthealthBar", current));
        Host.Set(Box(Make("spike", 3, 0.5f), 1, 1, true).gameObject.AddComponent<PlayerTakeDamage>(), ("damage", 3));
        Host.Set(Box(Make("lava", 6, 0.5f), 1, 1, true).gameObject.AddComponent<LavaDamage>(), ("damage", 2));
        // Walking right for 2 s crosses the spike and the lava, so health goes 10 - 3 - 2 = 5 with
        // two hurt triggers. The bar shows 10/10 = 1 total and 5/10 = 0.5 current.
        Host.SetAxis("Horizontal", 1);
        Host.Run(2f);
        Assert.Equal(5f, health.currentHealth);
        Assert.Equal(2, anim.triggers.Count(name => name == "hurt"));
        Assert.Equal(2, hurtSound.playCount);
        Assert.Equal(1f, total.fillAmount);
        Assert.Equal(0.5f, current.fillAmount);
    }

    [Fact]
    public void DeathRunsOnceAndHealthStaysAtZero()
    {
        MakePlayer();
        Ground();
        GameObject spike = Make("spike", 0, 0.5f);
        Host.Set(Box(spike, 1, 1, true).gameObject.AddComponent<PlayerTakeDamage>(), ("damage", 15));
        Host.Step();
        // Moving the spike away and back touches the player twice with 15 damage. Health stays at
        // 0, the die trigger and death sound happen once, the player is disabled, and the collider
        // width stays 1.
        spike.transform.position = new Vector3(5, 0.5f, 0);
        Host.Step();
        spike.transform.position = new Vector3(0, 0.5f, 0);
        Host.Step();
        Assert.Equal(0f, health.currentHealth);
        Assert.Equal(1, anim.triggers.Count(name => name == "die"));
        Assert.False(player.enabled);
        Assert.Equal(1f, player.GetComponent<BoxCollider2D>().size.x);
        Assert.Equal(1, deathSound.playCount);
    }

    [Fact]
    public void HeartHealsOnceUpToStartingHealthPlaysItsSoundAndShrinks()
    {
        MakePlayer();
        Ground();
        GameObject heart = Make("heart", 2, 0.5f);
        Box(heart, 1, 1, true);
        AudioSource sound = heart.AddComponent<AudioSource>();
        Host.Set(heart.AddComponent<CollectableHeart>(), ("heartValue", 5), ("heartSound", sound));
        Host.Step();
        // At 7 of 10 health, the heart's 5 would give 12, but health stops at 10. The heart then
        // plays its sound and shrinks to zero.
        health.TakeDamage(3);
        Host.SetAxis("Horizontal", 1);
        Host.Run(0.5f);
        Assert.Equal(10f, health.currentHealth);
        Assert.True(sound.isPlaying);
        Assert.Equal(new Vector3(0, 0, 0), heart.transform.localScale);

        // Crossing the used heart again after another 3 damage leaves health at 7.
        health.TakeDamage(3);
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.5f);
        Assert.Equal(7f, health.currentHealth);
    }
}
