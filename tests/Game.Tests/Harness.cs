// Starts the game the way the start does (player/Program.Configure, its scenes and commands), with the
// persistent data in a fresh temporary folder, so each test begins as a new install.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    /// <summary>A fresh engine, save folder (or the given one, for a later start) and game session, scenes registered as the start registers them.</summary>
    public static void Start(string device = "test-device", string data = null)
    {
        EngineHost.Reset();
        ResetGameStatics();
        data = data ?? Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Program.Configure(new[] { "--data", data, "--device", device, "--resources", ResourcesFolder() });
    }

    /// <summary>The repository's Assets/Resources, found from this file, wherever the build output lies.</summary>
    static string ResourcesFolder([CallerFilePath] string file = "")
    {
        return Path.Combine(Path.GetDirectoryName(file), "..", "..", "Assets", "Resources");
    }

    /// <summary>The game's static state that outlives a scene, as a new process has it.</summary>
    static void ResetGameStatics()
    {
        PersistenceDataManager.ClearPlayer();
        CoreDataManager.LoginSucces = false;
        CoreDataManager.Instance.ReliveCount = 0;
        CoreDataManager.Instance.loginAction = null;
        CoreDataManager.Instance.IsWaitGuidance = false;
        CoreDataManager.SelectedRoleData = CoreDataManager.RealRoleData = null;
        GameManager.gameBase = null;
        MainGameBase.ClearRole();
        MainGameBase.GameStart = MainGameBase.GameOver = MainGameBase.GamePause = false;
        // The lazy singletons holding scene objects (the music source, the dialogue UI) or the remote switches begin again.
        foreach (Type lazy in new[] { typeof(SoundManager), typeof(ChatManager), typeof(SDKSwitch) })
            lazy.GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>MainScene as the logos leave it, and its login button clicked.</summary>
    public static void Login()
    {
        EngineHost.LoadScene(1);
        Do("wait 6");
        Do("click Btn_Login");
        Do("wait 1");
    }

    /// <summary>Runs one of the start's commands and returns what it printed.</summary>
    public static string Do(string command)
    {
        StringWriter output = new StringWriter();
        Commands.Run(command, output);
        return output.ToString();
    }
}
