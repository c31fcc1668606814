/*
 * Exchanges game-round messages with the server. Static Send methods wrap level, card, relive and
 * star-reward requests in C2S objects and run HttpManager.ConnectUrl as coroutines on
 * MessageHandlerManager. Instance methods marked with MessageHandler ids decode the matching
 * replies, store results in CoreDataManager and open the resulting UI. SendGetAllCards and
 * BuyRelive also record their request in HttpManager.lastMessageBase. The showGameSettle flag
 * links the 1806 and 1610 handlers: when the first-three-star reply comes before the settle reply,
 * the settle handler skips its window and the reward view's closing callback opens it instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameMessageHandler : MessageHandlerController
{

    public override void DeInitialize()
    {
        
    }

    public override void Initialize()
    {
   
    }

    /// <summary>
    /// Returns as soon as the coroutine starts; any reply is handled later by the MessageHandler
    /// methods below, not here.
    /// </summary>
    public static void SendGameStart(int _levelID)
    {
        C2S_GameStart c2sStart = new C2S_GameStart(_levelID);
       MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(c2sStart));
    }
	
    public static void SendGameSettle(int _levelID,int _ispass)
    {
        C2S_GameSettle c2sSet = new C2S_GameSettle(_levelID, _ispass);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(c2sSet));
    }

    public static void SendGetAllCards()
    {
        // The battle id is read from CoreDataManager.Instance.BattleData at send time, so
        // BattleData must already be set when this is called.
        C2S_GetGameAllCard c2sAllCard = new C2S_GetGameAllCard(CoreDataManager.Instance.BattleData.id);
        HttpManager.lastMessageBase = c2sAllCard;
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(c2sAllCard));
    }

    public static void BuyRelive(int _id)
    {
        C2S_BuyRelive c2sAllBuyRelive = new C2S_BuyRelive(_id);
        HttpManager.lastMessageBase = c2sAllBuyRelive;
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(c2sAllBuyRelive));
    }

	public static void SendGetStarReward(int _id)
	{
		C2S_GetStarReward c2sAllBuyRelive = new C2S_GetStarReward(_id);
		MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(c2sAllBuyRelive));
	}

    [MessageHandler((ushort)1805)]
    public void GetRewardCard(CustomMessageBase msg)
    {
        S2C_Cards msgCode = msg.DeSerialize<S2C_Cards>();
      
        // Entries 1 and 5 are swapped before the list is stored, so cards must hold at least six
        // entries or the indexing throws. For example, cards A to F at 0 to 5 are stored as A, F,
        // C, D, E, B.
        S2C_RewardCard temp = msgCode.cards[5];
        msgCode.cards[5] = msgCode.cards[1];
        msgCode.cards[1] = temp;
        CoreDataManager.RewardCards = msgCode;
    }

    [MessageHandler((ushort)1708)]
    public void GetStartGameSucces(CustomMessageBase msg)
    {
        UIManager.GetUI<MarketViewUI>().StartGameSucces();
    }

    /// <summary>
    /// Replies 1708 and 1808 are handled the same way: both call MarketViewUI.StartGameSucces.
    /// </summary>
    [MessageHandler((ushort)1808)]
    public void BattleGameStartSucces(CustomMessageBase msg)
    {
        UIManager.GetUI<MarketViewUI>().StartGameSucces();
    }

    [MessageHandler((ushort)1610)]
    public void GameSettleSucces(CustomMessageBase msg)
    {
        S2C_FinalScore msgCode = msg.DeSerialize<S2C_FinalScore>();

        CoreDataManager.FinalScore = msgCode;
        // Counted on every settle reply, passed or failed, and before the flag check below, so a
        // deferred window still counts.
        CoreDataManager.Instance.GamePlayTimes += 1;

        // The order matters: HistoryScore must take the stored LastHighScore before it is
        // overwritten with this round's score, or both would hold the new value.
        CoreDataManager.HistoryScore = PersistenceDataManager.Player.LastHighScore;
        PersistenceDataManager.Player.LastHighScore = CoreDataManager.FinalScore.score;

        // GetFirstThreeStarReward set this flag. It is cleared here, and the window is left to the
        // reward view's callback so that it opens once. This only works if the 1806 reply is
        // handled before this one.
        if (showGameSettle)
        {
            showGameSettle = false;
            
            return;
        }

        // The settlement window opens when at least one star was earned or the battle type is 2;
        // otherwise the fail window opens. For example, CurrBattleStar 0 with type 1 opens
        // GameFailUI. CurrBattleStar comes from the 1807 handler.
        if (CoreDataManager.CurrBattleStar > 0 || CoreDataManager.Instance.BattleData.type == 2)
            UIManager.GetUI<GameSettlementUI>().ShowUp();
        else
            UIManager.GetUI<GameFailUI>().ShowUp();
    }

    [MessageHandler((ushort)1810)]
    public void GameGetAllCard(CustomMessageBase msg)
    {
        S2C_ResultCode msgCode = msg.DeSerialize<S2C_ResultCode>();
        UIManager.GetUI<GameSettlementUI>().ShowAllCard();
    }

    [MessageHandler((ushort)1716)]
    public void BuyReliveSucced(CustomMessageBase msg)
    {
        S2C_ResultCode msgCode = msg.DeSerialize<S2C_ResultCode>();

        // A resultCode of 1 is the only success value; every other code takes the failure branch.
        if (msgCode.resultCode == 1)
        {
            UIManager.GetUI<MaskViewManager>().Hide();
            UIManager.GetUI<MainGameUI>().ReliceSucced();
        }
        else
        {
            UIManager.GetUI<MaskViewManager>().Hide();
            //判断购买复活确定回调是否关闭过
            if (SDKSwitch.Instance.ConfirmationWindowStyle == 0)
            {
                UIManager.GetUI<MainGameUI>().BuyReliveFail();
            }
            else
            {
                IAPController.instance.payFailureAction = UIManager.GetUI<MainGameUI>().BuyReliveFail;
            }
        }
    }

    [MessageHandler((ushort)1715)]
    public void GetReliveTimes(CustomMessageBase msg)
    {
        S2C_ResultCode msgCode = msg.DeSerialize<S2C_ResultCode>();

        // Here resultCode carries the relive count itself rather than a success flag.
        CoreDataManager.Instance.ReliveCount = msgCode.resultCode;
    }

	[MessageHandler((ushort) 1807)]
	public void UpdateBattleStar(CustomMessageBase msg)
	{
        BattleSceneStar msgCode = msg.DeSerialize<BattleSceneStar>();
        // The star count is kept in the static CurrBattleStar, which the settle and reward
        // handlers read, and is also passed whole to CoreDataManager's own update.
        CoreDataManager.CurrBattleStar = msgCode.star;
		CoreDataManager.Instance.UpdateBattleStar(msgCode);
	}

    /// <summary>
    /// GetFirstThreeStarReward sets this flag and GameSettleSucces reads and clears it. It is an
    /// instance field, so it links the two handlers only when both run on the same
    /// GameMessageHandler instance.
    /// </summary>
    private bool showGameSettle;
    [MessageHandler((ushort)1806)]
    public void GetFirstThreeStarReward(CustomMessageBase msg)
    {
        // The flag is set before the lookup. When no reward entry matches the id, the method
        // returns with the flag still set, and the next settle reply opens no window.
        showGameSettle = true;
        S2C_FirstThreeStar msgCode = msg.DeSerialize<S2C_FirstThreeStar>();

        StaticBattleRewardData rewardItemData = CoreStaticDataManager.instance.GetBattleRewardById(msgCode.id);

        if (rewardItemData == null)
            return;

        // The two lists are kept in parallel: position i of rewardItems is the icon name for the
        // amount at position i of rewardItemsCount.
        List<string> rewardItems = new List<string>();
        List<int> rewardItemsCount = new List<int>();

        //资源分别放入不同集合
        if (rewardItemData.reward1Type != 0)
        {
            // A type of 0 marks an empty slot. For example, types 3, 0, 1, 0, 0 add two entries,
            // from slots 1 and 3. Each type is cast to eMallType to pick the icon.
            rewardItems.Add(new UIIconData().IconSpriteName(rewardItemData.reward1Id, (eMallType)rewardItemData.reward1Type));
            rewardItemsCount.Add(rewardItemData.reward1Amount);
        }

        if (rewardItemData.reward2Type != 0)
        {
            rewardItems.Add(new UIIconData().IconSpriteName(rewardItemData.reward2Id, (eMallType)rewardItemData.reward2Type));
            rewardItemsCount.Add(rewardItemData.reward2Amount);
        }

        if (rewardItemData.reward3Type != 0)
        {
            rewardItems.Add(new UIIconData().IconSpriteName(rewardItemData.reward3Id, (eMallType)rewardItemData.reward3Type));
            rewardItemsCount.Add(rewardItemData.reward3Amount);

        }

        if (rewardItemData.reward4Type != 0)
        {
            rewardItems.Add(new UIIconData().IconSpriteName(rewardItemData.reward4Id, (eMallType)rewardItemData.reward4Type));
            rewardItemsCount.Add(rewardItemData.reward4Amount);
        }

        if (rewardItemData.reward5Type != 0)
        {
            rewardItems.Add(new UIIconData().IconSpriteName(rewardItemData.reward5Id, (eMallType)rewardItemData.reward5Type));
            rewardItemsCount.Add(rewardItemData.reward5Amount);
        }

        // Uses the same rule as GameSettleSucces, but it is evaluated when the reward view runs
        // the callback rather than now, so it sees whatever CurrBattleStar holds at that moment.
        Action _ac = () =>
        {
            if (CoreDataManager.CurrBattleStar > 0 || CoreDataManager.Instance.BattleData.type == 2)
                UIManager.GetUI<GameSettlementUI>().ShowUp();
            else
                UIManager.GetUI<GameFailUI>().ShowUp();
        };

        // The settlement or fail window opens only through this EventDelegate, which the reward
        // view holds until it runs it.
        UIManager.GetUI<RewardViewUI>().ShowOneByOne("首次三星通关奖励", rewardItems, rewardItemsCount, false, new EventDelegate(() =>
        {
            _ac();
        }));
    }

    [MessageHandler((ushort)1809)]
    public void GetNovicePack(CustomMessageBase msg)
    {
        S2C_ResultCode msgCode = msg.DeSerialize<S2C_ResultCode>();


    }

    [MessageHandler((ushort)1811)]
    public void UpdateStarRewardGet(CustomMessageBase msg)
    {
        S2C_ResultCode msgCode = msg.DeSerialize<S2C_ResultCode>();

        // resultCode is passed straight to CoreDataManager.UpdateStarRewardGet. BattleMapUI is
        // refreshed only from the notice's callback, not directly.
        CoreDataManager.Instance.UpdateStarRewardGet(msgCode.resultCode);

        UIManager.GetUI<WarnManager>().ShowUpNoClose("领取成功", new EventDelegate(() => UIManager.GetUI<BattleMapUI>().GetStarRewardSucced()));
    }
}
