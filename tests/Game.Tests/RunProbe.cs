// TEMP probe (delete)
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunProbe
{
    static void Log(string s) { File.AppendAllText("/tmp/runw/probe.txt", s + "\n"); }

    static void Do(params string[] cmds)
    {
        foreach (string c in cmds)
        {
            if (c.StartsWith("until "))
            {
                string what = c.Substring(6);
                int i = 0;
                for (; i < 240 && !Harness.Do("show").Contains(what); i++) Harness.Do("wait 0.5");
                Log(c + " after " + i * 0.5 + "s");
                continue;
            }
            try { Harness.Do(c); } catch (Exception e) { Log(c + " -> " + e.Message); }
        }
    }

    public static void Dump(string tag)
    {
        string s = tag + " t=" + Time.time.ToString("0.0") + " ts=" + Time.timeScale + " start=" + MainGameBase.GameStart + " pause=" + MainGameBase.GamePause + " over=" + MainGameBase.GameOver;
        if (GameManager.gameBase != null && GameManager.gameBase.GameRoles().Count > 0)
        {
            Role r = GameManager.gameBase.GameRoles()[0];
            s += " role=" + (r.thisT != null ? r.thisT.position.ToString() : "-") + " hp=" + r.characterInfo._hp + " type=" + r.type + "/" + r.lastType + " live=" + GameManager.gameBase.LiveTime + " hits=" + GameManager.gameBase.HitEnermy;
        }
        if (Map.instance != null)
        {
            foreach (Monster m in Map.instance.totalMosterPool)
                s += "\n   M " + (m.thisT != null ? m.thisT.position.ToString() : "-") + " hp=" + m.characterInfo._hp + " " + m.type + " inMap=" + m.isInMap + " col=" + (m.collider != null && m.collider.enabled);
            var items = (System.Collections.IList)typeof(Map).GetField("totalItemPool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Map.instance);
            s += "\n   items=" + items.Count + " bullets=" + UnityEngine.Object.FindObjectsOfType<BullteCtrl>().Length + " ready=" + Map.instance.isReadyOver + " boss=" + Map.instance.isBossExit;
        }
        Log(s);
    }

    public static void Tutorial()
    {
        EngineHost.LoadScene(1);
        Do("wait 6", "click Btn_Login", "wait 1", "click Btn_SignIn", "wait 1", "click Btn_ToDo", "until 剧情对话20",
            "click Btn_Skip", "wait 0.5", "click Btn_Skip", "wait 0.5", "click Btn_Close", "until 剧情对话1", "click Btn_Skip", "wait 0.5", "click Btn_Skip", "wait 0.5",
            "click Btn_Start", "until MarketViewUI", "wait 1", "click Btn_Get 0", "until 剧情对话2", "click Btn_Skip", "wait 0.5", "click Btn_Skip", "wait 0.5", "click Btn_Sure",
            "until GameSettlementUI", "wait 5", "click Btn_Normal 0", "wait 2", "click Btn_FullGet", "wait 2", "click Btn_FullGet", "until RewardViewUI", "wait 1",
            "click Btn_Step1", "click Btn_Step2", "click Btn_Step3", "wait 1");
    }

    static string Show() { return Harness.Do("show"); }

    /// plays the level from the map until a result screen
    static string Play(string tag, int max = 300)
    {
        for (int i = 0; i < max; i++)
        {
            Harness.Do(GameManager.instance != null && GameManager.instance.CornerRun ? "wait 0.3" : "wait 1"); if (i % 3 == 0) Dump(tag);
            string sh = Show();
            if (sh.Contains("Text \"剧情")) { Log("chat at " + i); Do("click Btn_Skip", "wait 0.3", "click Btn_Skip"); }
            if (GameManager.instance != null && GameManager.instance.CornerRun) { string f = string.Join(",", sh.Split('\n').Where(l => l.Contains("Finger") || l.Contains("Qte") || l.Contains("Corner")).Select(l => l.Trim())); Log("corner " + i + " ts=" + Time.timeScale + " " + f + " role=" + GameManager.gameBase.GetRole(0).thisT.position + " local=" + GameManager.gameBase.GetRole(0).thisT.localPosition + " type=" + GameManager.gameBase.GetRole(0).type + " hp=" + GameManager.gameBase.GetRole(0).characterInfo._hp);
                foreach (string d in new[] { "Up", "Down", "Left", "Right" }) if (f.Contains("Obj_Finger" + d)) { Log("swipe " + d); Harness.Do("swipe " + d.ToLower()); } }
            if (Time.timeScale == 0 && sh.Contains("WarnPageUI")) { Log("hint at " + i + sh.Substring(sh.IndexOf("WarnPageUI"), 80).Replace("\n", "|")); try { Harness.Do("click Btn_ToDo"); } catch { } }
            if (sh.Contains("Btn_ReliveView_Relive") ) { Log("RELIVE at " + i); return "relive"; }
            if (sh.Contains("RewardViewUI") && sh.Contains("首次三星")) { Log("3star at " + i); Do("click Btn_Step1", "click Btn_Step2"); }
            if (sh.Contains("GameSettlementUI")) { Log("SETTLE at " + i + " star=" + CoreDataManager.CurrBattleStar); return "settle"; }
            if (sh.Contains("GameFailUI")) { Log("FAIL at " + i); return "fail"; }
        }
        return "none";
    }

    [Fact]
    public void Probe()
    {
        if (Environment.GetEnvironmentVariable("RUNPROBE") == null) return;
        File.WriteAllText("/tmp/runw/probe.txt", "");
        Harness.Start();
        Tutorial();
        for (int lv = 0; lv < 2; lv++)
        {
            Do("click Btn_ToDo", "click Btn_Start", "until BattleMapUI", "wait 1", "click Btn_Select " + lv, "wait 1", "click Btn_Start", "until MarketViewUI", "wait 1", "click Btn_Sure", "until MainGameUI");
            string r = Play("lv" + (lv + 1));
            if (r == "settle") { Do("wait 5", "click Btn_Normal 0", "wait 3", "click Btn_Back", "wait 1", "click Btn_Back02", "wait 3"); }
            if (r == "relive") { Log(Show()); Do("wait 10"); Log(Show()); break; }
            Log("after lv" + (lv + 1) + ": " + Show().Replace("\n", "|").Substring(0, 600));
        }
    }
}
