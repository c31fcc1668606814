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
        D("click Btn_EnergyRecharge", "wait 1", "click Btn_Get 2");
        AndroidJavaObject.ReportPayResult("10003&&&1&ok");
        D("wait 1", "click Btn_ToDo", "wait 1", "click Btn_Back", "wait 1", "click Btn_Store", "wait 1", "click Btn_Coin", "wait 1");
        for (int i = 0; i < 6; i++) D("click Btn_Get", "wait 1");
        D("click Btn_Close", "wait 1", "click Btn_Back", "wait 1", "click Btn_Back", "wait 1");
        for (int lv = 0; lv < 2; lv++) {
        if (Commands.FindActive("Btn_CurrentLevel").Count == 0) D("click Btn_Start", "wait 1");
        D("click Btn_Select " + lv, "wait 1", "click Btn_Start", "wait 1", "click Btn_Sure", "wait 1");
        for (int i = 0; i < 60 && Commands.FindActive("GameSettlementUI").Count == 0 && Commands.FindActive("RewardViewUI").Count == 0 && Commands.FindActive("GameFailUI").Count == 0; i++)
        {
            foreach (string b in new[] { "Btn_ToDo", "Btn_Skip" }) if (Commands.FindActive(b).Count > 0) D("click " + b);
            foreach (string d in new[] { "Up", "Down", "Left", "Right", "Click" }) if (Commands.FindActive("Obj_Finger" + d).Count > 0) { if (d != "Click") D("swipe " + d.ToLower()); }
            D("wait 1");
        }
        foreach (string n in "Btn_Step1 Btn_Step2 Btn_Step3 Btn_Normal Btn_Back Btn_Back02".Split(' '))
            if (Commands.FindActive(n).Count > 0) { D("click " + (n == "Btn_Normal" ? n + " 0" : n), "wait 2"); }
        D("wait 3");
        }
        Console.WriteLine("=== heros");
        D("click Btn_Heros", "wait 1", "click Btn_AllLevel", "wait 1", "click Btn_Buy", "wait 1", "click Btn_ToDo", "wait 1", "show");
    }
}
