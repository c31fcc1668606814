// The menu jobs, clicked through the running MainScene as the start builds it, reading the shown figures.
// A new player is first led into the tutorial; the menu is reached the plainest way the code offers: the developer
// console (ServerTest scene) sends game/getRookiePackage {"rookie":11}, the request the tutorial's last step sends.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test here shares the game's static state, which Harness resets in Start and which is why
/// Harness turns off parallel test runs; each test therefore begins by calling Login or
/// Harness.Start, never relying on what an earlier test left behind.
/// </summary>
public class MenuJobTests
{
    /// <summary>
    /// The order matters: Harness.Start must first make the fresh save folder, the rookie request
    /// must go through next, and only then does Harness.Login load MainScene, so the login finds
    /// the tutorial already completed.
    /// </summary>
    static void Login()
    {
        Harness.Start();
        // The scene is loaded by its index in the registered scene list, looked up by name, rather
        // than by a fixed number as Harness.Login does for MainScene.
        EngineHost.LoadScene(Scenes.IndexOf("ServerTest"));
        Do("type #0 game/getRookiePackage", "type #1 {\"rookie\":11}", "press Send");
        Harness.Login();
    }

    /// <summary>
    /// Runs the commands in the given order and drops whatever they print; the checks in this class
    /// read the scene through Commands.FindActive instead of the printed output.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string c in commands) Harness.Do(c);
    }

    /// <summary>Clicks each item, a second passing after each.</summary>
    static void Click(params string[] names)
    {
        // Each item costs two commands, so Click("A", "B") runs "click A", "wait 1", "click B",
        // "wait 1", giving the UI a second to settle between taps.
        foreach (string n in names) Do("click " + n, "wait 1");
    }

    /// <summary>The texts of the shown labels of that name, and the last one.</summary>
    static List<string> Texts(string name) { return Commands.FindActive(name).ConvertAll(l => l.GetComponent<UILabel>().text); }

    /// <summary>
    /// When several shown labels share the name, the last one FindActive returns is used; with none
    /// shown, the index is -1 and the List indexer throws.
    /// </summary>
    static string Label(string name) { List<string> t = Texts(name); return t[t.Count - 1]; }

    /// <summary>
    /// Keeps the order of the names, so a test can compare a whole row of figures with one
    /// Assert.Equal.
    /// </summary>
    static string[] Labels(params string[] names) { return Array.ConvertAll(names, Label); }

    /// <summary>
    /// Unlike Label, this takes the first match, and it throws when nothing of that name is shown.
    /// </summary>
    static string Sprite(string name) { return Commands.FindActive(name)[0].GetComponent<UISprite>().spriteName; }

    /// <summary>The message the shared dialog (WarnPageUI) shows.</summary>
    static string Said()
    {
        // The text of the first active WarnPageUI's Label_Description child; a test that expects a
        // message fails here if no dialog is open.
        return Commands.FindActive("WarnPageUI")[0].transform.Find("Label_Description").GetComponent<UILabel>().text;
    }

    /// <summary>
    /// True as soon as at least one active object has exactly that name.
    /// </summary>
    static bool Shown(string name) { return Commands.FindActive(name).Count > 0; }

    /// <summary>Back to the menu's bottom bar.</summary>
    static void Menu()
    {
        // At most four Back taps, stopping once Btn_Heros appears; if it never does, this returns
        // quietly and the caller's next checks fail instead.
        for (int i = 0; i < 4 && !Shown("Btn_Heros"); i++) Click("Btn_Back");
    }

    /// <summary>The story map, from the menu unless it is shown.</summary>
    static void Map()
    {
        // Btn_CurrentLevel is taken as the sign that the map is already open, so a second
        // Btn_Start tap is not made.
        if (!Shown("Btn_CurrentLevel")) Click("Btn_Start");
    }

    /// <summary>Plays a story level from the menu or the map, closing its hints and dialogues and answering its
    /// swipe prompts, picks a card and goes back (the scene reloads onto the map or the menu).</summary>
    static void Win(int level)
    {
        // Btn_Normal at the end is clicked with index 0, which picks the first card.
        Map();
        // The level number becomes the button's index, so Win(1) clicks "Btn_Select 1", then
        // starts it from the details and confirms on the next screen, the same three taps the
        // top-bar test makes by hand.
        Click("Btn_Select " + level, "Btn_Start", "Btn_Sure");
        // Gives the run up to 90 simulated seconds; if neither result screen appears, the loop
        // simply ends and the steps below click whatever is shown.
        for (int i = 0; i < 90 && !Shown("GameSettlementUI") && !Shown("RewardViewUI"); i++)
        {
            // Btn_ToDo closes hints and Btn_Skip skips dialogues; both are checked every second,
            // since they can appear at any point in the run.
            foreach (string b in new[] { "Btn_ToDo", "Btn_Skip" }) if (Shown(b)) Do("click " + b);
            // Each finger prompt is answered by a swipe in its own direction, e.g. Obj_FingerLeft
            // leads to "swipe left".
            foreach (string d in new[] { "Up", "Down", "Left", "Right" }) if (Shown("Obj_Finger" + d)) Do("swipe " + d.ToLower());
            Do("wait 1");
        }
        // a first three-star win shows its reward one item a step before the cards
        foreach (string n in "Btn_Step1 Btn_Step2 Btn_Step3 Btn_Normal Btn_Back Btn_Back02".Split(' '))
            if (Shown(n)) Do("click " + (n == "Btn_Normal" ? n + " 0" : n), "wait 2");
        // The last three seconds let the scene reload onto the map or the menu before the caller's
        // next tap.
        Do("wait 3");
    }

    /// <summary>Buys a recharge pack (row of RechargeViewUI) and answers the billing as paid, then closes the message.</summary>
    static void Recharge(int row, int product)
    {
        Click("Btn_EnergyRecharge");
        // The row matches the product in these calls: Recharge(1, 10002) clicks "Btn_Get 1", and
        // rows run 10001, 10002, 10003 and so on.
        Do("click Btn_Get " + row);
        AndroidJavaObject.ReportPayResult(product + "&&&1&ok");
        Do("wait 1");
        // Any other message, a failure or none, fails the calling test at this point.
        Assert.Equal("充值成功!", Said());
        Click("Btn_ToDo");
        Menu();
    }

    /// <summary>Buys coins in the store that many times, then back to the menu.</summary>
    static void BuyCoins(int times)
    {
        // One purchase costs 10 energy cans for 1000 coins, as BuyCoinsWithEnergyCans shows, so
        // BuyCoins(5) needs 50 cans from an earlier recharge.
        Click("Btn_Store", "Btn_Coin");
        // Every purchase is followed by its own one-second wait, and no success message is checked
        // here.
        for (int i = 0; i < times; i++) Click("Btn_Get");
        Click("Btn_Close");
        Menu();
    }

    [Fact]
    public void EmptyDeviceIdIsRefused()
    {
        // The empty string is passed as the --device argument, so the login has no account to use.
        Harness.Start(device: "");
        Harness.Login();
        Assert.Equal("请输入账号", Said());
        // The refusal leaves the static login flag false, so the menu was never reached.
        Assert.False(CoreDataManager.LoginSucces);
    }

    [Fact]
    public void AboutFromTheLoginScreen()
    {
        Harness.Start();
        // Only the login screen is needed, so the scene is loaded directly and the login button is
        // never pressed.
        EngineHost.LoadScene(1);
        Do("wait 3");
        Click("Btn_About");
        Assert.Contains("客服电话", Label("Label_About"));
        Click("Btn_Close");
        Assert.False(Shown("Label_About"));
        Assert.True(Shown("Btn_Login"));
    }

    [Fact]
    public void HeroCarouselPicksAnOwnedHero()
    {
        Login();
        // Before story level three is done, the endless mode refuses to start, and this message is
        // the one checked.
        Click("Btn_Battle");  // endless, with the owned hero
        Assert.Equal("剧情关卡第三关完成后开放", Said());
        Click("Btn_Right");
        Assert.True(Shown("Btn_Unlock"));
        // Moving the carousel onto a locked hero does not change the selected hero.
        Assert.Equal(10101, CoreDataManager.SelectedRoleData.roleId);
        Recharge(1, 10002);
        // After the recharge, unlocking the hero succeeds without moving the carousel again.
        Click("Btn_Unlock");  // the carousel kept its hero; the unlock button recruits at once
        Assert.Equal("招募成功", Said());
        Click("Btn_Back01", "Btn_Left");
        Assert.Equal(10101, CoreDataManager.SelectedRoleData.roleId);
        Click("Btn_Right");
        Assert.False(Shown("Btn_Unlock"));
        Assert.Equal(10301, CoreDataManager.SelectedRoleData.roleId);
        // The top bar's fighting force is checked against the hero now selected.
        Assert.Equal(CoreDataManager.SelectedRoleData.fightForce.ToString(), Label("Label_FightingForce"));
    }

    [Fact]
    public void RecruitFromTheCarouselShowsTheNewHero()
    {
        Login();
        // Row 2 is product 10003; its cans pay for the five coin purchases that follow.
        Recharge(2, 10003);
        BuyCoins(5);
        // The 5000 coins from BuyCoins(5) are exactly this hero's price.
        Click("Btn_Left", "Btn_Unlock", "Btn_ToDo");  // 浩克, last in the roster, for 5000 coins
        Assert.Equal(new[] { "浩克", "img_charactor_word_up" }, new[] { Label("Label_InfoView_CharacterName"), Sprite("Sprite_InfoView_Title") });
        Click("Btn_Back01");
        Assert.False(Shown("Btn_Unlock"));
        Assert.Equal(10401, CoreDataManager.SelectedRoleData.roleId);
    }

    [Fact]
    public void TopBarShowsThePlayerAndTheStaminaCountdown()
    {
        Login();
        // These are the figures of a new install: name, fighting force, coins, cans, stamina and
        // its maximum, and a count.
        Assert.Equal(new[] { "小玩家", "780", "500", "10", "50", "50", "4" },
            Labels("Label_Name", "Label_FightingForce", "Label_Coin", "Label_Energy", "Label_Manual", "Label_MaxManual", "Count"));
        Assert.False(Shown("Label_EnergyTimeDown"));
        // Starting a run costs stamina, and leaving through the pause menu does not give it back.
        Click("Btn_Start", "Btn_Select 0", "Btn_Start", "Btn_Sure");
        Do("wait 8");
        Click("Btn_Pause", "Btn_PasueView_Back");
        Do("wait 2");
        // 50 minus 5 leaves 45, so one run costs 5 stamina.
        Assert.Equal("45", Label("Label_Manual"));
        // The refill countdown only appears below full stamina; it reads m:ss between 2:50 and
        // 2:59 after the few seconds that passed.
        Assert.Matches("^2:5[0-9]$", Label("Label_EnergyTimeDown"));
    }

    [Fact]
    public void DailySignIn()
    {
        Login();
        Click("Btn_SignIn");
        Assert.Equal("本轮已签到0天,还可以补签0天", Label("Label_Title"));
        // Sunday counts as 7 and the other days as their DayOfWeek value, so on a Wednesday the
        // expected count is 3.
        Assert.Equal(DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Now.DayOfWeek, CoreDataManager.SignData.maxSigned);
        Click("Btn_SignIn");
        Assert.Equal("签到成功", Said());
        // 500 coins at the start plus this day's 500 gives 1000.
        Assert.Equal("1000", Label("Label_Coin"));
        Click("Btn_ToDo");
        Assert.Equal("本轮已签到1天,还可以补签0天", Label("Label_Title"));
        Assert.Equal("btn_signin_green_word_fill", Sprite("Sprite_SignInBtn"));
    }

    [Fact]
    public void SignInAfterTheFirstWeekTakesThisWeeksRound()
    {
        Login();
        // the first week's seven sign-ins done, the last a week ago
        POPlayerData player = PersistenceDataManager.Player;
        // The persisted data is set directly to stand for a finished first week, with the last
        // sign-in seven days ago.
        player.persistenceData[ServerSimulation.PersistenceDataKeyConstant.FIRST_ROUND_SIGN] = 7;
        player.SignIn.TotalSign = 7;
        player.SignIn.LastSign = DateTime.Now.AddDays(-7).ToString();
        Click("Btn_SignIn");
        // The first day of the round now in use must have a date range containing today; InRange
        // counts both ends as inside.
        StaticSignInData day = CoreStaticDataManager.instance.m_dicStaticSignInData[CoreDataManager.SignData.round][0];
        Assert.InRange(DateTime.Today, DateTime.Parse(day.startDate), DateTime.Parse(day.endDate));
        Click("Btn_SignIn");
        Assert.Equal("签到成功", Said());
        Assert.Equal("1000", Label("Label_Coin"));
    }

    [Fact]
    public void MakeUpSignInNeedsALaterRound()
    {
        Login();
        // The last tap signs in again on a day already signed.
        Click("Btn_SignIn", "Btn_SignIn", "Btn_ToDo", "Btn_SignIn");
        Assert.Equal("已签到", Said());
        // The repeat grants nothing: coins stay at the single sign-in's 1000.
        Assert.Equal("1000", Label("Label_Coin"));
    }

    [Fact]
    public void StoryMapAndLevelDetails()
    {
        Login();
        Click("Btn_Start");
        Assert.Equal("img_round_mark_01", Sprite("Sprite_Main"));
        Click("Btn_Select 0");
        Assert.Equal(new[] { "第1关", "得分达到0", "击败3个小怪", "击败Boss" },
            Labels("Label_Name", "Label_Star01", "Label_Star02", "Label_Star03"));
        Assert.Equal(new[] { "icon_common_gold", "icon_common_power", "icon_item_01" }, new[] { Sprite("Sprite_Reward01"), Sprite("Sprite_Reward02"), Sprite("Sprite_Reward03") });
        Click("Btn_Close", "Btn_Select 1");
        Assert.Equal("第2关", Label("Label_Name"));
        Click("Btn_Start");
        // Level 2 stays locked until level 1 is won.
        Assert.Equal("关卡未解锁", Said());
        // another level tapped while the details are open shows and starts that level
        Click("Btn_ToDo", "Btn_Select 0");
        Assert.Equal("第1关", Label("Label_Name"));
        Click("Btn_Start");
        // Starting from the details opens the pre-run shop, and the battle id is the level index
        // plus one, so "Btn_Select 0" gives id 1.
        Assert.True(Shown("MarketViewUI"));
        Assert.Equal(1, CoreDataManager.Instance.BattleData.id);
    }

    [Fact]
    public void StarTotalReward()
    {
        Login();
        Click("Btn_Start", "Btn_GetReward");
        Assert.Equal("累计星星奖励(0/3)", Label("Label_Description"));
        Click("Btn_ToDo", "Btn_Back");
        Win(0);
        Win(1);
        // Coins are read after the wins because the runs themselves pay coins; only the reward's
        // 1000 is measured.
        int coins = CoreDataManager.PlayerInfoData.coins;
        Map();
        Click("Btn_GetReward", "Btn_ToDo");
        Assert.Equal("领取成功", Said());
        // The claim succeeds only if the two wins reached the three stars the reward showed as its
        // target.
        Assert.Equal(coins + 1000, CoreDataManager.PlayerInfoData.coins);
    }

    [Fact]
    public void BuyBuffsBeforeARun()
    {
        Login();
        Click("Btn_Start", "Btn_Select 0", "Btn_Start", "Btn_Get 1", "Btn_Get 3");
        // Items 1 and 3 each show a count of one.
        Assert.Equal(new[] { "1", "1" }, Texts("Label_Count"));
        // The figures split as follows: item 1 costs 300 coins (500 to 200) and item 3 costs 5
        // cans (10 to 5).
        Assert.Equal("200", Label("Label_Coin"));
        Assert.Equal("5", Label("Label_Energy"));
        Click("Btn_Get 3", "Btn_Get 3");
        // The second extra item 3 needs 5 more cans than the 0 left, so it is refused.
        Assert.Equal("能量罐不足", Said());
        // Only the successful purchase counted, so item 3's count stops at 2.
        Assert.Equal("2", Label("Label_Count"));
    }

    [Fact]
    public void BuyTheRandomBuff()
    {
        Login();
        // The sign-in first raises the coins to 1000, enough for the random buff.
        Click("Btn_SignIn", "Btn_SignIn", "Btn_Close", "Btn_Close");
        Click("Btn_Start", "Btn_Select 0", "Btn_Start");
        Assert.Equal("", Label("Label_Random"));
        Click("Btn_Get 0");
        Do("wait 2");
        // The buff's name only appears after the two-second wait.
        Assert.NotEqual("", Label("Label_Random"));
        // The random buff costs 500 coins, from 1000 down to 500.
        Assert.Equal("500", Label("Label_Coin"));
    }

    [Fact]
    public void HeroRoster()
    {
        Login();
        Click("Btn_Heros");
        Assert.Equal(new[] { "英雄", "1", "780", "120/645", "1200/6450", "110" },
            Labels("Label_InfoView_CharacterName", "Label_InfoView_LV", "Label_InfoView_FightingForceValue", "Label_InfoView_AtkValue", "Label_InfoView_HPValue", "Label_Price"));
        Click("Btn_Right");
        Assert.Equal("猫女", Label("Label_InfoView_CharacterName"));
        // The second hero's price differs from the first hero's 110.
        Assert.Equal("200", Label("Label_Price"));
        Click("Btn_Back01");
        Assert.True(Shown("Btn_Heros"));
    }

    [Fact]
    public void RecruitAHero()
    {
        Login();
        Click("Btn_Heros", "Btn_Right", "Btn_Buy");
        // With no cans, the buy button opens the gift-pack offer instead of recruiting.
        Assert.True(Shown("PopPackGiftUI"));
        Click("Btn_Close", "Btn_Back01");
        Recharge(1, 10002);
        Click("Btn_Heros", "Btn_Buy");  // the page reopens on the hero it showed
        Assert.Equal("招募成功", Said());
        Assert.Equal("204", Label("Label_Energy"));
    }

    [Fact]
    public void LevelUpAndLevelAll()
    {
        Login();
        Click("Btn_Heros", "Btn_Buy");
        // Levelling the first hero is locked until story level two is done.
        Assert.Equal("剧情关卡第二关完成后开放", Said());
        Click("Btn_Back01");
        Win(0);
        Win(1);
        Menu();
        int coins = CoreDataManager.PlayerInfoData.coins;
        Click("Btn_Heros", "Btn_Buy");
        // One level: level 1 becomes 2, the price shown at level 1 (110) is paid, and the next
        // step costs 120.
        Assert.Equal(new[] { "2", "812", "120" }, Labels("Label_InfoView_LV", "Label_InfoView_FightingForceValue", "Label_Price"));
        Assert.Equal(coins - 110, CoreDataManager.PlayerInfoData.coins);
        Click("Btn_AllLevel");
        int level = int.Parse(Label("Label_InfoView_LV"));
        Assert.True(level > 2);
        // up to what the coins pay for
        Assert.True(CoreDataManager.PlayerInfoData.coins < CoreStaticDataManager.instance.m_dicStaticNeedMatieralData[level - 1].MaterialCount01);
    }

    [Fact]
    public void StarUp()
    {
        Login();
        // The cans of row 4 (10005) and six coin purchases fund levelling all the way to 20.
        Recharge(4, 10005);
        BuyCoins(6);
        Win(0);
        Win(1);
        Menu();
        Click("Btn_Heros", "Btn_AllLevel");
        Assert.Equal("20", Label("Label_InfoView_LV"));
        // At level 20 the page switches to its star-up face.
        Assert.Equal("img_charactor_word_rise", Sprite("Sprite_InfoView_Title"));
        Assert.False(Shown("Label_Price"));  // the star-up face shows its materials instead
        // the cards of the runs are random: short of materials, the code says so
        if (CoreDataManager.Instance.GetItemCount(10001) < 2 || CoreDataManager.Instance.GetItemCount(10002) < 1)
        {
            Click("Btn_Buy");
            Assert.Equal("升星材料不足,请购买材料", Said());
            Click("Btn_ToDo");
        }
        Click("Btn_Back01");
        // the materials: the gifts of VIP levels 1 and 2, the star-total reward
        Click("Btn_Store", "Btn_Recharge", "Btn_Privilege", "Btn_Get 0", "Btn_Close", "Btn_Get 1", "Btn_Close");
        Menu();
        Map();
        Click("Btn_GetReward", "Btn_ToDo", "Btn_Back", "Btn_Heros");
        int coins = CoreDataManager.PlayerInfoData.coins;
        int[] before = Figures();
        Click("Btn_Buy");
        // After the star-up, the first hero's role id moves from 10101 to 10102.
        Assert.Equal(10102, CoreDataManager.RoleBack.rolesBack[0].roleId);
        // The star-up costs 2000 coins.
        Assert.Equal(coins - 2000, CoreDataManager.PlayerInfoData.coins);
        Assert.Equal(new[] { "20", "img_charactor_word_up" }, new[] { Label("Label_InfoView_LV"), Sprite("Sprite_InfoView_Title") });
        // the star-up makes the hero stronger on his page, and in the menu's top bar
        int[] after = Figures();
        // Each of the three figures must strictly rise; the failure message shows both sets.
        for (int i = 0; i < before.Length; i++) Assert.True(after[i] > before[i], string.Join(",", before) + " -> " + string.Join(",", after));
        Click("Btn_Back01");
        // The top bar takes the new fighting force after returning to the menu.
        Assert.Equal(after[0].ToString(), Label("Label_FightingForce"));
    }

    /// <summary>The hero page's fighting force, attack and HP.</summary>
    static int[] Figures()
    {
        // Takes the part before the slash, so "120/645" gives 120; a figure with no slash is
        // parsed whole.
        return Array.ConvertAll(Labels("Label_InfoView_FightingForceValue", "Label_InfoView_AtkValue", "Label_InfoView_HPValue"),
            l => int.Parse(l.Split('/')[0]));
    }

    [Fact]
    public void BagAndSell()
    {
        Login();
        Click("Btn_Bag", "Btn_Item");
        Assert.Equal(new[] { "材料1", "1", "升星材料" }, Labels("Label_ItemName", "Label_ItemCount", "Label_ItemDescription"));
        Click("Btn_ItemSell", "Btn_ItemSell_Add");
        // no more than is held
        Assert.Equal(new[] { "1", "50" }, Labels("Label_ItemSell_CurrCount", "Label_ItemSell_Return"));
        Click("Btn_ItemSell_Sell");
        Assert.StartsWith("出售成功", Said());
        // 500 coins plus the 50 return gives 550; the sold-out item disappears from the bag.
        Assert.Equal("550", Label("Label_Coin"));
        Assert.False(Shown("Btn_Item"));
    }

    [Fact]
    public void BuyCoinsWithEnergyCans()
    {
        Login();
        Click("Btn_Store", "Btn_Coin");
        Assert.Equal("10", Label("Label_Price"));
        Click("Btn_Get");
        Assert.Equal("购买成功", Said());
        // 10 cans buy 1000 coins: coins 500 to 1500, cans 10 to 0.
        Assert.Equal(new[] { "1500", "0" }, Labels("Label_Coin", "Label_Energy"));
        Click("Btn_Get");
        Assert.Equal("能量罐不足", Said());
    }

    [Fact]
    public void BuyStamina()
    {
        Login();
        Click("Btn_Store", "Btn_Manual", "Btn_Get");
        Assert.Equal("购买成功", Said());
        // 10 cans buy 10 stamina: 50 to 60, cans 10 to 0.
        Assert.Equal(new[] { "60", "0" }, Labels("Label_Manual", "Label_Energy"));
    }

    [Fact]
    public void VipPrivilegesAndGifts()
    {
        Login();
        Click("Btn_Store", "Btn_Recharge", "Btn_Privilege");
        Assert.Equal(new[] { "0", "6", "VIP1特权" }, new[] { Texts("Label_VipProgres")[0], Texts("Label_VipMax")[0], Texts("Label_LabelTitle")[0] });
        // Before VIP1 the gift grants nothing: coins stay 500.
        Click("Btn_Get 0");  // greyed until reached
        Assert.Equal("500", Label("Label_Coin"));
        Menu();
        Recharge(1, 10002);
        Click("Btn_Store", "Btn_Recharge", "Btn_Privilege", "Btn_Get 0");
        Assert.Equal("领取礼包成功", Said());
        // The VIP1 gift adds 1000 coins on top of the recharge's cans.
        Assert.Equal(new[] { "1500", "414" }, Labels("Label_Coin", "Label_Energy"));
        Click("Btn_ToDo");
        Assert.Equal("已领取", Texts("Label_Btn")[0]);
    }

    [Fact]
    public void TopUpPromptThenTheRetriedPurchase()
    {
        Login();
        Click("Btn_Start", "Btn_Select 0", "Btn_Start", "Btn_Get 1", "Btn_Get 1");
        // After the first purchase only 200 coins are left, less than the 300 the item costs.
        Assert.Equal("金币不足，请前往充值金币", Said());
        Click("Btn_ToDo");
        Assert.True(Shown("CoinViewUI"));
        Click("Btn_Get", "Btn_Close", "Btn_Back");
        Assert.True(Shown("MarketViewUI"));
        Click("Btn_Get 1");
        Assert.Equal("2", Label("Label_Count"));
        // 200 plus 1000 bought, minus 300, gives 900.
        Assert.Equal("900", Label("Label_Coin"));
    }

    [Fact]
    public void TasksAndAchievements()
    {
        Login();
        Click("Btn_SignIn", "Btn_SignIn", "Btn_Close", "Btn_Close", "Btn_Task");
        // The sign-in's 500 coins complete task 1, while task 0 needs a level played.
        Assert.Equal(new[] { "完成1次关卡", "获得500金币" }, new[] { Texts("Label_Description")[0], Texts("Label_Description")[1] });
        Click("Btn_Get 0");  // greyed until done
        Assert.False(Shown("WarnPageUI"));
        Click("Btn_Get 1");
        Assert.Equal("领取成功", Said());
        // 1000 after the sign-in plus this task's reward gives 1200.
        Assert.Equal(1200, CoreDataManager.PlayerInfoData.coins);
        Click("Btn_Close", "Btn_Achievement");
        Assert.Equal("英雄升到10级", Texts("Label_Description")[0]);
    }

    [Fact]
    public void Activities()
    {
        Login();
        Click("Btn_Activity", "Btn_Get 1");
        Assert.Equal("尚未达到领取要求", Said());
        Click("Btn_Close", "Btn_Back");
        Recharge(4, 10005);
        Click("Btn_Activity");
        // Entry 7 reads as complete after the 10005 recharge.
        Assert.Equal("300/300", Texts("Label_Title")[7]);
        Click("Btn_Get 7");
        Assert.Equal("领取成功!", Said());
        Assert.Equal("750", Label("Label_Energy"));
    }

    [Fact]
    public void LeaderboardFromTheLoginData()
    {
        Login();
        // The ranking page is opened straight through UIManager.
        UIManager.GetUI<RankingUI>().ShowUp();  // no button opens it; its data comes with the login
        Do("wait 1");
        Assert.Equal("小玩家", Label("Label_NickName"));
        Assert.Subset(new HashSet<string>(Texts("Label_Description")), new HashSet<string> { "当前排名 : 1", "第1名得分 : 0" });
        Click("Btn_Back");
        Assert.False(Shown("RankingUI"));
    }

    [Fact]
    public void MusicAndSoundSwitchesAreKeptForTheNextStart()
    {
        Login();
        AudioSource music = GameObject.Find("BackGroundMusic").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.volume > 0);
        Click("Btn_Setting", "Btn_Music", "Btn_Sound");
        Assert.Equal(new[] { "img_setting_line_off", "img_setting_line_off" }, new[] { Sprite("Sprite_MusicBg"), Sprite("Sprite_SoundBg") });
        Assert.False(SoundManager.instance.OpenBGMusic || SoundManager.instance.OpenSoundEffect);
        Assert.Equal(0f, music.volume);
        Click("Btn_Close");
        Assert.False(Shown("SettingUI"));
        Do("quit");

        // The data path is read before Harness.Start resets the engine, so the new start reuses
        // the same save folder, while the music singleton is rebuilt from what was saved.
        Harness.Start(data: EngineHost.PersistentDataPath);
        EngineHost.LoadScene(1);
        Do("wait 1");
        Assert.Equal(0f, GameObject.Find("BackGroundMusic").GetComponent<AudioSource>().volume);
        Assert.False(SoundManager.instance.OpenSoundEffect);
    }

    [Fact]
    public void ComplaintHotline()
    {
        Login();
        Click("Btn_Complain", "Btn_Phone");
        // The phone button closes the complaint page just as Close does.
        Assert.False(Shown("Btn_Phone"));
        Click("Btn_Complain", "Btn_Close");
        Assert.False(Shown("Btn_Phone"));
    }

    [Fact]
    public void BackgroundOrEscapePausesARun()
    {
        Login();
        Click("Btn_Start", "Btn_Select 0", "Btn_Start", "Btn_Sure");
        Do("wait 8");
        Click("Btn_ToDo");  // the skill hint
        // "pause" stands for the app going to the background.
        Do("pause");
        Assert.True(Shown("Obj_PauseView"));
        Assert.Equal(0f, Time.timeScale);
        Click("Btn_PasueView_Continue");
        Assert.Equal(1f, Time.timeScale);
        Do("key Escape");
        Assert.True(Shown("Obj_PauseView"));
        Assert.True(MainGameBase.GamePause);
    }

    [Fact]
    public void TapOnTheMenuShowsTheTapEffect()
    {
        Login();
        // Uses Do rather than Click, so no wait passes and the short-lived tap effect is still
        // present to find.
        Do("click Btn_Setting");
        Assert.Contains(GameObject.Find("UI Root").GetComponentsInChildren<EffectCtrl>(), e => e.name.StartsWith("eff_click"));
    }
}
