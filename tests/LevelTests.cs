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
        Host.AddScene("Game", () => new GameObject("level").AddComponent<RotateCircle>());
        MainMenu menu = new GameObject("menu").AddComponent<MainMenu>();
        menu.StartGame();
        Host.Step();
        Assert.NotNull(Object.FindObjectOfType<RotateCircle>());
        Assert.Null(Object.FindObjectOfType<MainMenu>());

        menu.ExitButton();
        Assert.True(Host.quit);
        Assert.Equal(new[] { "Exit Game Sadge" }, Host.logs);
    }

    [Fact]
    public void SoundManagerPlaysTheClipOnceThroughItsSource()
    {
        AudioSource source = new GameObject("sounds").AddComponent<AudioSource>();
        source.gameObject.AddComponent<SoundManager>();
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
        Host.Run(0.5f);
        Assert.InRange(platform.transform.position.y, 0.9f, 1f);
        Host.Run(0.5f);
        Assert.InRange(platform.transform.position.y, 1.8f, 2f);
        Host.Run(0.9f);
        Assert.InRange(platform.transform.position.y, 0f, 0.15f);
    }
}
