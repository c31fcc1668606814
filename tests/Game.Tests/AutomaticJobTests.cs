using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class AutomaticJobTests
{
    static void Login()
    {
        EngineHost.LoadScene(0);
        Harness.Do("wait 6");
        Harness.Do("click Btn_Login");
        Harness.Do("wait 1");
    }

    /// <summary>Step 1 of the tutorial up to dialogue 20: sign, confirm, let the dialogue come in.</summary>
    static void SignInStep()
    {
        Harness.Do("click Btn_SignIn");
        Harness.Do("wait 1");
        Harness.Do("click Btn_ToDo");
        Harness.Do("wait 1.5");
    }

    [Fact]
    public void NewPlayerEntersTutorialAtStepOneAndTheStepIsSaved()
    {
        Harness.Start();
        Login();
        Assert.Equal(1, CoreDataManager.Instance.GuidanceIndex);
        Assert.True(Guidance.instance.IsInGuidance);
        Assert.Contains("SignInUI", Harness.Do("show"));

        SignInStep();
        Harness.Do("click Btn_Skip");
        Harness.Do("wait 1");
        Harness.Do("click Btn_Close");
        Harness.Do("wait 1.5");
        Assert.Equal(3, CoreDataManager.Instance.GuidanceIndex);
        Assert.Contains("剧情对话1", Harness.Do("show"));

        Harness.Do("pause");
        Assert.Equal(3, PersistenceDataManager.Load().rookie);
    }

    [Fact]
    public void DialogueShownOnceIsNotShownAgain()
    {
        Harness.Start();
        Login();
        SignInStep();
        Assert.Contains("剧情对话20", Harness.Do("show"));
        Harness.Do("quit");

        Harness.Start(data: EngineHost.PersistentDataPath);
        Login();
        SignInStep();
        Assert.DoesNotContain("剧情对话20", Harness.Do("show"));
        // The skipped dialogue still runs its callback: the tutorial goes on to step 3's dialogue.
        Harness.Do("click Btn_Close");
        Harness.Do("wait 1.5");
        Assert.Contains("剧情对话1", Harness.Do("show"));
    }

    [Fact]
    public void SavedPlayerIsTheOneTheNextStartLoads()
    {
        Harness.Start();
        Login();
        Harness.Do("click Btn_SignIn");
        Harness.Do("wait 1");
        Assert.Contains("Label_Coin \"500\"", Harness.Do("show"));
        Harness.Do("quit");

        Harness.Start(data: EngineHost.PersistentDataPath);
        Login();
        Assert.Contains("Label_Coin \"500\"", Harness.Do("show"));
        Assert.Equal(1, PersistenceDataManager.Player.SignIn.TotalSign);
    }

    [Fact]
    public void MusicSwitchOffSilencesBackgroundMusicAndStaysOff()
    {
        Harness.Start();
        Login();
        AudioSource music = GameObject.Find("BackGroundMusic").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.volume > 0);
        Harness.Do("click Btn_Setting");
        Harness.Do("click Btn_Music");
        Assert.Equal(0f, music.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("OpenBGMusic"));
        Harness.Do("quit");

        Harness.Start(data: EngineHost.PersistentDataPath);
        EngineHost.LoadScene(1);
        Harness.Do("wait 1");
        Assert.Equal(0f, GameObject.Find("BackGroundMusic").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void StaminaCountdownRecoversOnePointEach180Seconds()
    {
        Harness.Start();
        // Two points spent 177 s ago: the countdown to full is about 183 s, a point comes back at 180 s left.
        POPlayerData player = PersistenceDataManager.Player;
        player.power = player.maxPower - 2;
        player.recoveryTime = DateTime.Now.AddSeconds(-177).ToString("yyyy-MM-dd HH:mm:ss");
        Login();
        for (int i = 0; i < 50 && !Harness.Do("show").Contains("Label_Manual \"49\""); i++)
        {
            Thread.Sleep(100);
            Harness.Do("wait 0.1");
        }
        string shown = Harness.Do("show");
        Assert.Contains("Label_Manual \"49\"", shown);
        Assert.Contains("Label_EnergyTimeDown", shown);
    }
}
