/*
 * Shared base for the engine tests: each test resets the static Host in its constructor, then
 * builds objects with small helpers that place, tag and box them as a scene would.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine and builds its objects as a scene would.
/// </summary>
public abstract class EngineTest
{
    protected PlayerMovement player;
    protected Health health;
    protected Animator anim;
    protected AudioSource runSound, jumpSound, hurtSound, deathSound;

    protected EngineTest()
    {
        // xUnit makes a new instance for every test, so this reset runs before each one; the
        // assembly turns off parallel runs because Host is static and shared.
        Host.Reset();
    }

    /// <summary>
    /// The player as the level holds it: tagged Player, a 0.8 x 1 box, a body and its sounds.
    /// </summary>
    protected void MakePlayer(float x = 0, float y = 0.5f)
    {
        GameObject body = Make("player", x, y, "Player");
        // A 0.8 by 1 box centred at y 0.5 rests with its bottom on the ground's top at y 0.
        Box(body, 0.8f, 1);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<TrailRenderer>();
        anim = body.AddComponent<Animator>();
        // The four AudioSources are added in this order. GetComponent<AudioSource> finds only
        // runSound, so each sound is handed to its script by field.
        runSound = body.AddComponent<AudioSource>();
        jumpSound = body.AddComponent<AudioSource>();
        hurtSound = body.AddComponent<AudioSource>();
        deathSound = body.AddComponent<AudioSource>();
        health = Host.Set(body.AddComponent<Health>(), ("startingHealth", 10), ("hurtSound", hurtSound), ("deathSound", deathSound));
        player = Host.Set(body.AddComponent<PlayerMovement>(), ("speed", 5), ("jumpPower", 8), ("gravityScale", 2), ("runSound", runSound), ("jumpSound", jumpSound));
    }

    /// <summary>
    /// A 40 by 1 box at y -0.5 puts the surface at y 0, spanning x -20 to 20 when centred.
    /// </summary>
    protected static GameObject Ground(float x = 0, float y = -0.5f, string tag = "ground")
    {
        GameObject ground = Make("ground", x, y, tag);
        Box(ground, 40, 1);
        return ground;
    }

    /// <summary>
    /// A blank effect that can be found once it is spawned.
    /// </summary>
    protected static GameObject Effect()
    {
        GameObject effect = Host.Prefab("effect");
        effect.AddComponent<SpriteRenderer>();
        return effect;
    }

    protected static void Press(KeyCode key)
    {
        // The key is held for exactly one step, so GetKeyDown is true in that frame only.
        Host.Hold(key);
        Host.Step();
        Host.Release(key);
    }

    protected static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Passes when the two vectors are within 0.01 units of each other.
        Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, got {actual}");
    }

    protected static int Count<T>() => Host.Objects.Count(gameObject => gameObject.GetComponent<T>() != null);

    protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        // The constructor adds the new object to the scene; with no parent, the position set here
        // is its world position.
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    protected static BoxCollider2D Box(GameObject gameObject, float width = 1, float height = 1, bool trigger = false)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }
}
