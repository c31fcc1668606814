// Runs from the level screen, as a new player plays them through the start's commands: the tutorial, story levels
// to their settlement, and a death that ends in the relive view and a give-up.
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>Waits (at most two minutes of game time) until `show` prints the text, doing what dialogues and hints ask.</summary>
    static string Until(string text)
    {
        string shown = Harness.Do("show");
        for (int i = 0; i < 240 && !shown.Contains(text); i++)
        {
            if (shown.Contains("Text \"剧情")) Harness.Do("click Btn_Skip");
            if (Time.timeScale == 0 && shown.Contains("必杀系统已经开放")) Harness.Do("click Btn_ToDo");
            foreach (string way in new[] { "Up", "Down", "Left", "Right" }) // the corner path's first swipes are taught
                if (shown.Contains("Obj_Finger" + way)) Harness.Do("swipe " + way.ToLower());
            Harness.Do("wait 0.5");
            shown = Harness.Do("show");
        }
        Assert.Contains(text, shown);
        return shown;
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands) Harness.Do(command);
    }

    /// <summary>Login, then the tutorial: sign-in, the shop, its battle, a card and all cards, the novice reward.</summary>
    static void Tutorial()
    {
        Harness.Start();
        Harness.Login();
        Do("click Btn_SignIn", "wait 1", "click Btn_ToDo");
        Until("剧情对话20");
        Do("click Btn_Skip", "wait 1", "click Btn_Close");
        Until("剧情对话1");
        Do("click Btn_Skip", "wait 1", "click Btn_Start");
        Until("MarketViewUI");
        Do("wait 1", "click Btn_Get 0");
        Until("剧情对话2");
        // a second tap on the random buff leaves its step behind: Sure keeps one finger
        Do("click Btn_Skip", "wait 1", "click Btn_Get 0", "wait 1");
        Assert.Single(UIManager.GetUI<MarketViewUI>().SureObj.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Finger"));
        Do("click Btn_Sure");
        Until("剧情对话3"); // the boss's skills bring the shield lesson, then the skill lesson
        Do("click Btn_Skip", "wait 1", "click Btn_Shield");
        Until("剧情对话4");
        Do("click Btn_Skip", "wait 1", "click Btn_Skill");
        Until("GameSettlementUI");
        Do("wait 5", "click Btn_Normal 0", "wait 2", "click Btn_FullGet", "wait 2", "click Btn_FullGet");
        Until("RewardViewUI");
        Do("click Btn_Step1", "click Btn_Step2", "click Btn_Step3", "wait 1");
    }

    /// <summary>From the main menu or the story map: the level's detail, Start, the shop's Sure; the run goes on alone.</summary>
    static void StartLevel(int index)
    {
        if (!Harness.Do("show").Contains("BattleMapUI")) Do("click Btn_Start");
        Until("BattleMapUI");
        Do("wait 1", "click Btn_Select " + index, "wait 1", "click Btn_Start");
        Until("MarketViewUI");
        Do("wait 1", "click Btn_Sure");
        Until("MainGameUI");
    }

    /// <summary>A level won: the first three-star reward, its settlement, a card, back to the map (or menu).</summary>
    static string ClearLevel(int index)
    {
        StartLevel(index);
        Until("首次三星通关奖励");
        Do("click Btn_Step1", "click Btn_Step2");
        Until("GameSettlementUI");
        string shown = Harness.Do("wait 5") + Harness.Do("show");
        Do("click Btn_Normal 0", "wait 3", "click Btn_Back", "wait 1", "click Btn_Back02", "wait 2");
        return shown;
    }

    [Fact]
    public void StoryLevelRunsToItsSettlementAndTheSavedPlayerGainsStarsAndReward()
    {
        Tutorial();
        int coins = CoreDataManager.PlayerInfoData.coins;
        string settlement = ClearLevel(0);
        Assert.Contains("BattleMapUI", Harness.Do("show")); // back to the map
        Assert.Contains("Obj_Star_3 [on]", settlement);
        Assert.Matches("Label_Score \"[1-9][0-9]*\"", settlement);

        Harness.Do("pause");
        POPlayerData saved = PersistenceDataManager.Load();
        Assert.Equal(3, saved.starGet[0].star);
        Assert.Equal(1, saved.scene[0]);
        Assert.Equal(2, saved.battleScene);
        Assert.True(saved.coins >= coins + 1000, "three-star reward and base coins");
    }

    [Fact]
    public void RoleWithNoHpOpensTheReliveViewAndGivingUpSettlesAsFailed()
    {
        Tutorial();
        for (int i = 0; i < 3; i++) ClearLevel(i);
        StartLevel(3); // its boss strikes harder than the hero's health
        Until("Btn_ReliveView_Relive");
        Assert.True(GameManager.gameBase.GetRole(0).characterInfo._hp <= 0);
        Until("是否确定不复活");
        Do("click Btn_01");
        Until("GameFailUI");

        Harness.Do("pause");
        POPlayerData saved = PersistenceDataManager.Load();
        Assert.Equal(0, saved.starGet[3].star);
        Assert.Equal(4, saved.battleScene);
    }
}
