// TEMP probe (menus; deleted before the report)
using System;
using UnityEngine;
using Xunit;
public class MenuProbe
{
    static void D(params string[] cs) { foreach (var c in cs) { try { string o = Harness.Do(c); if (o.Length > 0) Console.WriteLine(o); } catch (Exception e) { Console.WriteLine(c + " -> " + e.Message); } } }
    [Fact]
    public void Probe()
    {
        Harness.Start();
        EngineHost.LoadScene(Scenes.IndexOf("ServerTest"));
        D("type #0 game/getRookiePackage", "type #1 {\"rookie\":11}", "press Send");
        EngineHost.LoadScene(1);
        D("wait 3", "click Btn_Login", "wait 1");
        D("click Btn_Start", "wait 1", "click Btn_Select 0", "wait 1", "click Btn_Start", "wait 1", "click Btn_Sure", "wait 1");
        for (int i = 0; i < 40 && Commands.FindActive("GameSettlementUI").Count == 0 && Commands.FindActive("RewardViewUI").Count == 0; i++)
            D(Commands.FindActive("Btn_ToDo").Count > 0 ? "click Btn_ToDo" : "show", "wait 2");
        foreach (string n in "Btn_Step1 Btn_Step2 Btn_Step3 Btn_Normal Btn_Back Btn_Back02".Split(' '))
            if (Commands.FindActive(n).Count > 0) { Console.WriteLine("== " + n); D("click " + (n == "Btn_Normal" ? n + " 0" : n), "wait 2"); }
        D("wait 3");
        Console.WriteLine("=========== second");
        Harness.Start();
        typeof(CoreDataManager).GetField("m_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        EngineHost.LoadScene(Scenes.IndexOf("ServerTest"));
        D("type #0 game/getRookiePackage", "type #1 {\"rookie\":11}", "press Send");
        EngineHost.LoadScene(1);
        D("wait 3", "show", "click Btn_Login", "wait 1", "show");
        Console.WriteLine(CoreDataManager.Instance.loginAction + " " + CoreDataManager.Instance.GuidanceIndex + " " + Guidance.instance.IsInGuidance);
    }
}
