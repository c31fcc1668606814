// Starts the game the way the start does (player/Program.Configure, its scenes and commands), with the
// persistent data in a fresh temporary folder, so each test begins as a new install.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    /// <summary>A fresh engine, save folder and game session, scenes registered as the start registers them.</summary>
    public static void Start(string device = "test-device")
    {
        EngineHost.Reset();
        PersistenceDataManager.ClearPlayer();
        CoreDataManager.LoginSucces = false;
        string data = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
        Program.Configure(new[] { "--data", data, "--device", device });
    }

    /// <summary>Runs one of the start's commands and returns what it printed.</summary>
    public static string Do(string command)
    {
        StringWriter output = new StringWriter();
        Commands.Run(command, output);
        return output.ToString();
    }
}
