/*
 * Sends store, buff, recharge, month-card, gift-package and activity requests to the server and
 * applies its replies. Each static sender builds a C2S message and starts
 * HttpManager.instance.ConnectUrl as a coroutine on MessageHandlerManager.Instance, so the call
 * returns before any reply arrives. Replies reach the instance methods tagged with MessageHandler
 * and a ResponseCommondId, which deserialize the payload and either store it in CoreDataManager or
 * update views through UIManager. The item, buff and random-buff purchases also leave their
 * message in HttpManager.lastMessageBase, which PlayerMessageHandler.ErrorMsg passes to
 * IAPController.Pay when the server answers with one of its payment error codes.
 */
using UnityEngine;

/// <summary>
/// Requests are static and need no instance; responses are instance methods picked by the id in
/// their MessageHandler attribute, cast from ResponseCommondId to ushort.
/// </summary>
public class MallMessageHandler : MessageHandlerController
{
    public MallMessageHandler() { }

    /// <summary>
    /// Both lifecycle overrides are empty because the class keeps no state of its own and only
    /// calls into shared managers.
    /// </summary>
    public override void DeInitialize()
    {

    }

    public override void Initialize()
    {

    }

    public static void SendGetStoreInfo()
    {
        // Store info needs no payload, so a generic empty message carries only the route
        // "mall/getMallInfo".
        var msg = new C2S_EmpytMessage("mall/getMallInfo");
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void SendBuyItem(int _id)
    {
        var msg = new C2S_BuyItem(_id);
        // Kept so that if the server rejects this purchase with one of ErrorMsg's payment codes,
        // the same request can be handed to IAPController.Pay; ErrorMsg sets it back to null once
        // used.
        HttpManager.lastMessageBase = msg;
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void SendRecharge(int itemId)
    {
        var msg = new C2S_Recharge(itemId);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void SendBuyBuff(int _id)
    {
        var msg = new C2S_BuyBuff(_id);
        // Same bookkeeping as SendBuyItem, so a fixed buff purchase can go on to payment from
        // ErrorMsg.
        HttpManager.lastMessageBase = msg;
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));

    }

    public static void SendBuyRandomBuff(int _id)
    {
        var msg = new C2S_BuyRandomBuf(_id);
        HttpManager.lastMessageBase = msg;
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    /// <summary>
    /// The month-card purchase and the info and reward requests below are fire and forget; their
    /// outcome is seen only through the response handlers further down.
    /// </summary>
    public static void BuyMounthCard(int _id)
    {
        var msg = new C2S_BuyMonthCard(_id);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void GetMonthCardInfo()
    {
        var msg = new C2S_GetMonthCardInfo();
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void BuyGiftRMB(int _id)
    {
        var msg = new C2S_BuyGiftRMB(_id);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void GetPowerACInfo()
    {
        var msg = new C2S_GetPowerAC();
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void GetECACInfo()
    {
        var msg = new C2S_GetECAC();
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void GetRMBACInfo()
    {
        var msg = new C2S_GetRMBAC();
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void GetPowerReward(int _id)
    {
        var msg = new C2S_GetPowerReward(_id);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void GetRMBACRward(int _id)
    {
        var msg = new C2S_GetRMBACReward(_id);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    public static void GetECACReward(int _id)
    {
        var msg = new C2S_GetECACReward(_id);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }

    [MessageHandler((ushort)ResponseCommondId.storeInfo)] 
    public void MallInfoInit(CustomMessageBase msg)
    {
        // Only the mall member of the reply is passed on to CoreDataManager.InitMallInfo.
        S2C_Mall _mamllData = msg.DeSerialize<S2C_Mall>();

        CoreDataManager.Instance.InitMallInfo(_mamllData.mall);
    }


    [MessageHandler((ushort)ResponseCommondId.buySucced)]
    public void BuyItemSucced(CustomMessageBase msg)
    {
        // The mask view is hidden before the confirmation, whose text is error-table entry 10001
        // from CoreStaticDataManager.
        UIManager.GetUI<MaskViewManager>().Hide();
        UIManager.GetUI<WarnManager>().ShowUp(CoreStaticDataManager.instance.GetErrorTextById(10001), null);
    }

    [MessageHandler((ushort)ResponseCommondId.fail)]
    public void BuyItemFAIL(CustomMessageBase msg)
    {
        // The server's resultCode is used directly as an error-text id; for example, resultCode 42
        // shows GetErrorTextById(42). This handler leaves the mask view as it is.
        S2C_ResultCode _data = msg.DeSerialize<S2C_ResultCode>();
        UIManager.GetUI<WarnManager>().ShowUp(CoreStaticDataManager.instance.GetErrorTextById(_data.resultCode), null);
    }

    [MessageHandler((ushort)ResponseCommondId.chargeFail)]
    public void RechargeFail(CustomMessageBase msg)
    {
        // Sets timeScale back to 1, ending the pause that ErrorMsg applies around
        // IAPController.Pay; the notice gets an empty callback.
        Time.timeScale = 1;
        UIManager.GetUI<WarnManager>().ShowUp("充值失败", new EventDelegate(()=> { }));
    }

    [MessageHandler((ushort)ResponseCommondId.first_recharge)]
    public void InitFirstRechargeInfo(CustomMessageBase msg)
    {
        // The initial and update replies share the S2C_FirstRecharge layout and differ only in
        // which CoreDataManager method receives it.
        S2C_FirstRecharge _data = msg.DeSerialize<S2C_FirstRecharge>();
        CoreDataManager.Instance.InitFirstRechargeInfo(_data);
    }

    [MessageHandler((ushort)ResponseCommondId.first_recharge_update)]
    public void FirstRecharge(CustomMessageBase msg)
    {
        S2C_FirstRecharge _data = msg.DeSerialize<S2C_FirstRecharge>();
        CoreDataManager.Instance.UpdateFirstRecharge(_data);
    }

    [MessageHandler((ushort)ResponseCommondId.buffLst)]
    public void GetBuffLst(CustomMessageBase msg)
    {
        S2C_BuffLst _data = msg.DeSerialize<S2C_BuffLst>();
        // A reply that deserializes to null is dropped instead of reaching InitBuffLst.
        if (_data != null) CoreDataManager.Instance.InitBuffLst(_data);
    }


    [MessageHandler((ushort)ResponseCommondId.buffLstUpdate)]
    public void UpdateBuffLst(CustomMessageBase msg)
    {
        S2C_BuffLst _data = msg.DeSerialize<S2C_BuffLst>();
        CoreDataManager.Instance.UpdateBuffLst(_data);
    }

    [MessageHandler((ushort)ResponseCommondId.fixedBuffSucced)]
    public void BuyBuffSucced(CustomMessageBase msg)
    {
        // Fixed and random buff purchases each have their own success id and their own
        // MarketViewUI callback, and both hide the mask first.
        UIManager.GetUI<MaskViewManager>().Hide();
        UIManager.GetUI<MarketViewUI>().BuyBuffSucced();
    }

    [MessageHandler((ushort)ResponseCommondId.randomInfo)]
    public void GetRandomBuff(CustomMessageBase msg)
    {
        BuffInfo _data = msg.DeSerialize<BuffInfo>();
        // The random buff offer is one static value, so each randomInfo reply overwrites the
        // previous one.
        CoreDataManager.RandomBuff = _data;
    }

    [MessageHandler((ushort)ResponseCommondId.randomSucced)]
    public void BuyRnadomBufSucced(CustomMessageBase msg)
    {
        UIManager.GetUI<MaskViewManager>().Hide();
        UIManager.GetUI<MarketViewUI>().BuyRandomBuffSucced();
    }

    [MessageHandler((ushort)ResponseCommondId.chargeSucced)]
    public void RechargeSucced(CustomMessageBase msg)
    {
        // Time resumes after the payment pause and the notice uses ShowUpNoClose. Each of the two
        // views is called only if UIManager contains it and it is currently shown, so a success
        // arriving while neither is open changes only the time scale, mask and notice.
        Time.timeScale = 1;
        UIManager.GetUI<MaskViewManager>().Hide();
        UIManager.GetUI<WarnManager>().ShowUpNoClose("充值成功!", null);
        if (UIManager.isContian<RechargeViewUI>() && UIManager.GetUI<RechargeViewUI>().IsInThisView)
            UIManager.GetUI<RechargeViewUI>().RechargeSucced();
        if (UIManager.isContian<RoleInfoUI>() && UIManager.GetUI<RoleInfoUI>().IsInThisView)
            UIManager.GetUI<RoleInfoUI>().RechargeSucced();
    }

    [MessageHandler((ushort)ResponseCommondId.monthCardInfoGetSucced)]
    public void GetMonthCardInfoSucced(CustomMessageBase msg)
    {
        S2C_MonthCardInfo _monthCardInfo = msg.DeSerialize<S2C_MonthCardInfo>();
        // A negative result stores the daily state only when leftReward and leftDay are both above
        // zero; leftReward 0 or leftDay 0 leaves it untouched. A result of 0 or more is reported
        // as the amount received and is always stored; for example, result 5 and leftReward 20 put
        // 5 and 20 into the message.
        if (_monthCardInfo.result < 0)
        {
            if ((_monthCardInfo.leftReward > 0) && _monthCardInfo.leftDay > 0)
            {
                CoreDataManager.Instance.UpdateMonthCardDailyGet(_monthCardInfo);
            }
        }
        else
        {
            UIManager.GetUI<WarnManager>().ShowUp("成功领取"+ _monthCardInfo.result + "能量罐,还剩下" + _monthCardInfo.leftReward+"未领取", null);
            CoreDataManager.Instance.UpdateMonthCardDailyGet(_monthCardInfo);
        }
    }

    [MessageHandler((ushort)ResponseCommondId.monthCardInfoSucced)]
    public void GetMonthExtraInfo(CustomMessageBase msg)
    {
        // The card info is stored before the notice is shown. The callback given to the notice
        // refreshes RechargeViewUI and hides PopPackGift, each only when it is contained and
        // currently shown.
        S2C_MonthCardInfo _monthCardInfo = msg.DeSerialize<S2C_MonthCardInfo>();
        UIManager.GetUI<MaskViewManager>().Hide();
        CoreDataManager.Instance.InitMonthCardInfo(_monthCardInfo);
        UIManager.GetUI<WarnManager>().ShowUp("购买成功!额外获得"+ _monthCardInfo.result+ "能量罐,还剩下" + _monthCardInfo.leftReward + "未领取", new EventDelegate(()=> {
            if (UIManager.isContian<RechargeViewUI>() && UIManager.GetUI<RechargeViewUI>().IsInThisView)
                UIManager.GetUI<RechargeViewUI>().BuyMonthCardSucced();
            if (UIManager.isContian<PopPackGift>() && UIManager.GetUI<PopPackGift>().IsInThisView)
                UIManager.GetUI<PopPackGift>().Hide();
        }));
    }


    /// <summary>
    /// Shares its name with the static request method above; the two are overloads told apart by
    /// the CustomMessageBase parameter. This handler and the EC and RMB ones each keep only
    /// resultCode, in their own static CoreDataManager field.
    /// </summary>
    [MessageHandler((ushort)ResponseCommondId.getPowerAC)]
    public void GetPowerACInfo(CustomMessageBase msg)
    {
        S2C_ResultCode _data = msg.DeSerialize<S2C_ResultCode>();
        CoreDataManager.PowerActivityInfo = _data.resultCode;
    }

    [MessageHandler((ushort)ResponseCommondId.getPowerSucced)]
    public void GetPowerSucced(CustomMessageBase msg)
    {
        UIManager.GetUI<WarnManager>().ShowUp("领取成功!", null);
        UIManager.GetUI<ActivityUI>().GetSucced();
    }

    [MessageHandler((ushort)ResponseCommondId.getEnergyAC)]
    public void GetECACInfo(CustomMessageBase msg)
    {
        S2C_ResultCode _data = msg.DeSerialize<S2C_ResultCode>();
        CoreDataManager.ECActivityInfo = _data.resultCode;
    }

    [MessageHandler((ushort)ResponseCommondId.getRmbcAC)]
    public void GetRMBACInfo(CustomMessageBase msg)
    {
        S2C_ResultCode _data = msg.DeSerialize<S2C_ResultCode>();
        CoreDataManager.RMBActivityInfo = _data.resultCode;
    }

    [MessageHandler((ushort)ResponseCommondId.initpackgfacitivity)]
    public void GetACInfo(CustomMessageBase msg)
    {
        S2C_PackgeGiftInfo _data = msg.DeSerialize<S2C_PackgeGiftInfo>();
        // The update reply uses the same S2C_PackgeGiftInfo type, but only its first mallInfos
        // entry is applied.
        CoreDataManager.Instance.InitActivityInfo(_data);
    }


    [MessageHandler((ushort)ResponseCommondId.updatepackgfacitivity)]
    public void UpdateACInfo(CustomMessageBase msg)
    {
        S2C_PackgeGiftInfo _data = msg.DeSerialize<S2C_PackgeGiftInfo>();
        CoreDataManager.Instance.UpdateActivityInfo(_data.mallInfos[0]);
    }


    [MessageHandler((ushort)ResponseCommondId.buyrmbSucced)]
    public void BuyRMBPackgeSucced(CustomMessageBase msg)
    {
        // The mask and notice come first, then each gift view that is contained and currently
        // shown gets its own success call; both run when both views are open.
        UIManager.GetUI<MaskViewManager>().Hide();
        UIManager.GetUI<WarnManager>().ShowUp("购买成功!", null);
        if (UIManager.isContian<PackGift>() && UIManager.GetUI<PackGift>().IsInThisView)
            UIManager.GetUI<PackGift>().BuyFGiftSucced();
        if (UIManager.isContian<PopPackGift>() && UIManager.GetUI<PopPackGift>().IsInThisView)
        {
            UIManager.GetUI<PopPackGift>().BuySuccess();
        }
    }
}
