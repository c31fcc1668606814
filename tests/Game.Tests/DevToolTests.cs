// The developer tools as the start opens them: ServerTest's console, TempLocalData's F key in MainScene,
// the BezierTest scene (BezierMover, CameraPath) and the opening-movie scene.
using LitJson;
using PersistenceData;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test starts a fresh game and then either loads a developer scene by its registered name
/// through Scenes.IndexOf or logs in. It then drives the scene with Harness commands.
/// </summary>
public class DevToolTests
{
    [Fact]
    public void ServerTestSendsToTheRouteAndRemembersUrlAndParam()
    {
        Harness.Start();
        EngineHost.LoadScene(Scenes.IndexOf("ServerTest"));
        string body = new C2S_LoginInfo("dev-device", "dev-device").GetJsonData();
        // Field #0 takes the route and field #1 the request body, matching the url-then-param
        // order that the panel later shows.
        Harness.Do("type #0 player/login");
        Harness.Do("type #1 " + body);
        Harness.Do("press Send");
        string reply = Object.FindObjectOfType<ServerTest>().result;
        // The raw reply is parsed into a package of messages, and a login reply must include a
        // PLAYER_INFO message among them.
        Assert.Contains(new PackageMessage(JsonMapper.ToObject(reply)).messages, m => m.msgType == CustomMessageType.PLAYER_INFO);

        // After the scene is reloaded, its panel must show the last route and body again, so the
        // tool has to keep them across a load.
        EngineHost.LoadScene(Scenes.IndexOf("ServerTest"));
        Harness.Do("wait 0.1");
        Assert.Contains("panel: url: | player/login | param: | " + body + " | Send", Harness.Do("show"));
    }

    [Fact]
    public void FKeyCheatIsUndoneByTheCurrencyGuard()
    {
        Harness.Start();
        Harness.Login();
        int coins = PersistenceDataManager.Player.coins, cans = PersistenceDataManager.Player.energyCan;
        // Pressing F in MainScene must leave the coins and the energy cans at their values from
        // before the key press.
        Harness.Do("key F");
        Assert.Equal(coins, PersistenceDataManager.Player.coins);
        Assert.Equal(cans, PersistenceDataManager.Player.energyCan);
    }

    [Fact]
    public void BezierTestRunsThePathAndCameraCurveAndResetReloads()
    {
        Harness.Start();
        EngineHost.LoadScene(Scenes.IndexOf("BezierTest"));
        Harness.Do("press Start Move");
        Harness.Do("press test run");
        // 3.5 s of engine time must be enough for the mover to reach (30,0,30) and for the camera
        // to finish on its target's position.
        Harness.Do("wait 3.5");
        Assert.Equal(new Vector3(30, 0, 30), GameObject.Find("Mover").transform.position);
        Assert.Equal(GameObject.Find("CameraTarget").transform.position, GameObject.Find("Main Camera").transform.position);
        Harness.Do("press Reset");
        // Reset must bring the mover back to the origin by the time the press returns.
        Assert.Equal(Vector3.zero, GameObject.Find("Mover").transform.position);
    }

    [Fact]
    public void OpeningMovieSceneGoesOnToMainScene()
    {
        Harness.Start();
        EngineHost.LoadScene(Scenes.IndexOf("Opening"));
        // A tenth of a second of engine time must be enough for the opening scene to hand over to
        // MainScene.
        Harness.Do("wait 0.1");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
    }
}
