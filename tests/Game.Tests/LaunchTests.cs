/*
 * Boots the scene at index 0 and checks the launch order: the logo sprite with no loading label,
 * then a percentage label after 3.1 seconds, then MainScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LogosThenLoadingLabelThenMainScene()
    {
        Harness.Start();
        EngineHost.LoadScene(0);
        string shown = Harness.Do("show");
        Assert.Contains("Sprite_Galnovia", shown);
        Assert.DoesNotContain("Loading", shown);
        Harness.Do("wait 3.1");
        Assert.Matches("Loading [0-9]+%", Harness.Do("show"));
        Harness.Do("wait 1");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }
}
