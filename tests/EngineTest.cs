using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine and builds its objects as a scene would.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Host.Reset();
    }

    protected static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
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
