/*
 * Tests of tutorial progress, saving and stamina recovery that drive the game through Harness
 * commands (click, wait, show, pause, quit). They check both the text that "show" prints and the
 * game's static state in CoreDataManager and PersistenceDataManager. Each test begins with
 * Harness.Start, which gives a fresh engine and save folder. A second Start given
 * EngineHost.PersistentDataPath reuses the first run's saves, so it acts as a relaunch of the same
 * install.
 */
using System;
using System.IO;
using System.Threading;
using LitJson;
using UnityEngine;
using Xunit;

public class AutomaticJobTests
{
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
        Harness.Login();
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

        // The rookie value is read back from the stored data after "pause", so the test checks
        // that step 3 reached the save and not only memory.
        Harness.Do("pause");
        Assert.Equal(3, PersistenceDataManager.Load().rookie);
    }

    [Fact]
    public void DialogueShownOnceIsNotShownAgain()
    {
        Harness.Start();
        Harness.Login();
        SignInStep();
        Assert.Contains("剧情对话20", Harness.Do("show"));
        Harness.Do("quit");

        // Restarting on the first run's data folder keeps the record that dialogue 20 was already
        // shown, and that record is what should suppress it now.
        Harness.Start(data: EngineHost.PersistentDataPath);
        Harness.Login();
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
        Harness.Login();
        Harness.Do("click Btn_SignIn");
        Harness.Do("wait 1");
        Assert.Contains("Label_Coin \"500\"", Harness.Do("show"));
        Harness.Do("quit");
        // Taken after quit, this JSON of the in-memory player is what the next start must load
        // back unchanged.
        string saved = JsonMapper.ToJson(PersistenceDataManager.Player);
        Assert.DoesNotContain("nickName", File.ReadAllText(Path.Combine(EngineHost.PersistentDataPath, "save.dat")));

        Harness.Start(data: EngineHost.PersistentDataPath);
        // The comparison is made before Login, so it checks the player read from the save folder,
        // before logging in can change it.
        Assert.Equal(saved, JsonMapper.ToJson(PersistenceDataManager.Player));
        Harness.Login();
        Assert.Contains("Label_Coin \"500\"", Harness.Do("show"));
        // Only the first run clicked sign-in, so the total of 1 shows the count was kept and not
        // repeated.
        Assert.Equal(1, PersistenceDataManager.Player.SignIn.TotalSign);
    }

    [Fact]
    public void StaminaCountdownRecoversOnePointEach180Seconds()
    {
        Harness.Start();
        // Two points spent 177 s ago: the countdown to full is about 183 s, a point comes back at 180 s left.
        POPlayerData player = PersistenceDataManager.Player;
        player.power = player.maxPower - 2;
        player.recoveryTime = DateTime.Now.AddSeconds(-177).ToString("yyyy-MM-dd HH:mm:ss");
        Harness.Login();
        // The loop polls at most 50 times, each time sleeping 100 ms of real time and advancing
        // 0.1 s of engine time, about 5 s in all. Real time matters because the recovery time is
        // compared with DateTime.Now. The loop stops as soon as the stamina label reads 49.
        for (int i = 0; i < 50 && !Harness.Do("show").Contains("Label_Manual \"49\""); i++)
        {
            Thread.Sleep(100);
            Harness.Do("wait 0.1");
        }
        string shown = Harness.Do("show");
        Assert.Contains("Label_Manual \"49\"", shown);
        // The countdown label is still listed because one of the two spent points is still
        // missing.
        Assert.Contains("Label_EnergyTimeDown", shown);
    }
}
