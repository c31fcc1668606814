/*
 * Sends login, nickname, sign-in and tutorial-progress requests, handles the player-data replies,
 * and turns the server's shared error reply into dialogs. Requests are static and start
 * HttpManager.instance.ConnectUrl as a coroutine on MessageHandlerManager.Instance; replies reach
 * the MessageHandler-tagged methods, which store data in CoreDataManager and drive MainScene and
 * the UI views. A failed login keeps the returned code through SetUDID and opens the nickname
 * view. For its payment codes, ErrorMsg reads HttpManager.lastMessageBase, which the mall purchase
 * senders set, passes it to IAPController.Pay and then clears it.
 */
using UnityEngine;

public class PlayerMessageHandler : MessageHandlerController
{
    public PlayerMessageHandler()
    {
    }

    public override void DeInitialize()
    {

    }

    public override void Initialize()
    {

    }

    /// <summary>
    /// Like every sender here, this returns as soon as the coroutine is started; the outcome shows
    /// only in the response handlers.
    /// </summary>
    public static void SendLogin(string account,string password)
    {
      var msg = new C2S_LoginInfo(account, password);
      MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }
   
    public static void SendNickName(string nickName)
    {
      var msg = new C2S_CraetNickName(nickName);
      MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(msg));
    }
    public static void SendSignInTotalDays()
    {
        C2S_SignInTotleDays _msg = new C2S_SignInTotleDays();
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(_msg));
    }
    
    public static void SendSignIn()
    {
        C2S_SignIn _msg = new C2S_SignIn();
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(_msg));
    }


    public static void SendSignInAdd()
    {
        C2S_SignInAdd _msg = new C2S_SignInAdd();
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(_msg));
    }

    public static void SendGuidanceIndex(int _index)
    {
        // An Umeng analytics event named from the index is logged before the request; for example,
        // index 3 gives the event "tutorial3".
        Umeng.Analytics.Event("tutorial" + _index);
        C2S_GuidanceIndex _msg = new C2S_GuidanceIndex(_index);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(_msg));
    }

    [MessageHandler((ushort)ResponseCommondId.login)]
    public void ReceivePlayerInitInfo(CustomMessageBase msg)
    {
        Debug.Log("qqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqqq");
    }

    [MessageHandler((ushort)ResponseCommondId.logFail)]
    public void ReceivePlayerInitInfoFail(CustomMessageBase msg)
    {
        // The code sent back with the failure is stored as the UDID, and only then is the nickname
        // view opened.
        S2C_ResultCode _data = msg.DeSerialize<S2C_ResultCode>();
        CoreDataManager.Instance.SetUDID(_data.resultCode);
        UIManager.GetUI<LoginViewUI>().NickNameView();
    }

    [MessageHandler((ushort)ResponseCommondId.playerInfoUpdate)]
    public void UpdatePlayerInfo(CustomMessageBase msg)
    {
       S2C_PlayerSimpleInfo _data =  msg.DeSerialize<S2C_PlayerSimpleInfo>();
        CoreDataManager.Instance.UpdatePlayerInfo(_data);
    }

    [MessageHandler((ushort)ResponseCommondId.playerInfo)]
    public void InitPlayerInfo(CustomMessageBase msg)
    {
        S2C_PlayerInfoData _data = msg.DeSerialize<S2C_PlayerInfoData>();
        // Player data is stored before MainScene.GetInitInfo runs, so anything that call reads
        // from CoreDataManager already holds the new values.
        CoreDataManager.Instance.InitPlayerInfo(_data);
        MainScene.GetInitInfo();
    }

    [MessageHandler((ushort)ResponseCommondId.itemBack)]
    public void InitItemBack(CustomMessageBase msg)
    {
        S2C_ItemBack _data = msg.DeSerialize<S2C_ItemBack>();
        CoreDataManager.Instance.InitItemBack(_data);
    }

    [MessageHandler((ushort)ResponseCommondId.roleBack)]
    public void InitRoleBack(CustomMessageBase msg)
    {
        S2C_RoleBack _data = msg.DeSerialize<S2C_RoleBack>();
        CoreDataManager.Instance.InitRoleBack(_data);
    }

    [MessageHandler((ushort)ResponseCommondId.signInTotalDays)]
    public void GetSignInInfo(CustomMessageBase msg)
    {
        S2C_ResultCode _data = msg.DeSerialize<S2C_ResultCode>();
    }

    [MessageHandler((ushort)ResponseCommondId.signInGetSucced)]
    public void GetSignInData(CustomMessageBase msg)
    {
        S2C_SignData _data = msg.DeSerialize<S2C_SignData>();
        // The sign-in data is stored first. MainScene.LoginSuccess runs only while
        // CoreDataManager.LoginSucces is false; once that flag is true, later replies just update
        // the stored data.
        CoreDataManager.Instance.InitSignInDta(_data);

        if (!CoreDataManager.LoginSucces)
            MainScene.LoginSuccess();
    }

    [MessageHandler((ushort)ResponseCommondId.signInSucced)]
    public void GetSignInSucced(CustomMessageBase msg)
    {
        // The stored sign-in state is updated before the notice appears, and SignInUI.SignSucced
        // is handed to the notice as its callback instead of being called directly.
        S2C_ResultCode _data = msg.DeSerialize<S2C_ResultCode>();
        CoreDataManager.Instance.UpdateSignInInfo();
        UIManager.GetUI<MaskViewManager>().Hide();
        UIManager.GetUI<WarnManager>().ShowUp("签到成功", new EventDelegate(()=> {
            UIManager.GetUI<SignInUI>().SignSucced();
        }));
    }
    [MessageHandler((ushort)ResponseCommondId.signIn)]
    public void GetSignIn(CustomMessageBase msg)
    {
        UIManager.GetUI<MaskViewManager>().Hide();
        S2C_ResultCode _data = msg.DeSerialize<S2C_ResultCode>();
        // Codes 5600 and 5602 get fixed texts. Any other code falls to default, whose text ends
        // with the code; for example, resultCode 7 appends 7.
        switch (_data.resultCode)
        {
            case 5600:
                UIManager.GetUI<WarnManager>().ShowUp("已签到", new EventDelegate(() => { }));
                break;
            case 5602:
                UIManager.GetUI<WarnManager>().ShowUp("签到失败", new EventDelegate(() => { }));
                break;
            default:
                UIManager.GetUI<WarnManager>().ShowUp("签到失败,未知返回码"+ _data.resultCode, new EventDelegate(() => { }));
                break;
        }
      
        
    }

    [MessageHandler((ushort)ResponseCommondId.errorInfo)]
    public void ErrorMsg(CustomMessageBase msg)
    {
        // The mask is hidden before any check, so every branch leaves it down, including code
        // 7803, which then returns without showing anything.
        UIManager.GetUI<MaskViewManager>().Hide();
        S2C_ErrorInfo _errorInfo = msg.DeSerialize<S2C_ErrorInfo>();
        if (_errorInfo.errorCode == 7803)
            return;
        if (_errorInfo.errorCode == 7062)
        {
            // Shown with ShowUpNoClose; its callback opens PopPackGift with 50002 and a null
            // second argument.
            UIManager.GetUI<WarnManager>().ShowUpNoClose("升星材料不足,请购买材料", new EventDelegate(() => {
                UIManager.GetUI<PopPackGift>().ShowUp(50002, null);
            }));
            return;
        }
        if (_errorInfo.errorCode == 4 || _errorInfo.errorCode == 5004)
        {
            // Codes 4 and 5004 share this path. The callback resets the main camera, hides
            // everything with HideAllUI, then shows the top bar and EnergyViewUI.
            UIManager.GetUI<WarnManager>().ShowUpNoClose("体力不足，请前往充值体力", new EventDelegate(() => {
                GameManager.instance.mainCamera.ResetMainSenceCamera();
                UIManager.HideAllUI();
                UIManager.GetUI<MainSceneTopUI>().ShowUp();
                UIManager.GetUI<EnergyViewUI>().ShowUp();
            }));
            return;
        }
        // Codes 1, 5003 and 7057 share this path, which hides views with HideAllUINotClean instead
        // of HideAllUI.
        if (_errorInfo.errorCode == 1 || _errorInfo.errorCode == 5003 || _errorInfo.errorCode == 7057)
        {
            UIManager.GetUI<WarnManager>().ShowUpNoClose("金币不足，请前往充值金币", new EventDelegate(() => {
                // These IsInThisView checks run before HideAllUINotClean, while these views are
                // still the ones on screen; whichever is shown is passed to UpdateLastView.
                if (UIManager.isContian<RoleInfoUI>() && UIManager.GetUI<RoleInfoUI>().IsInThisView) {
                    UIManager.UpdateLastView<RoleInfoUI>();
                }
                if (UIManager.isContian<MarketViewUI>() && UIManager.GetUI<MarketViewUI>().IsInThisView) {
                    UIManager.UpdateLastView<MarketViewUI>();
                }
                GameManager.instance.mainCamera.ResetMainSenceCamera();
                UIManager.HideAllUINotClean();
                UIManager.GetUI<MainSceneTopUI>().ShowUp();
                UIManager.GetUI<CoinViewUI>().ShowUp();
            }));
            return;
        }
      
        // Codes 7054, 5500, 2 and 5 lead to payment. ConfirmationWindowStyle picks how payment is
        // offered, and PopMoneyAmount picks a description id and pay id as pairs: 1 gives 1201 and
        // 10004, 2 gives 1202 and 10002, 3 gives 1203 and 10005. Under styles 1 to 3, a
        // PopMoneyAmount outside 1 to 3 does nothing, and the method still returns without the
        // generic error text.
        if (_errorInfo.errorCode == 7054 || _errorInfo.errorCode == 5500
            || _errorInfo.errorCode == 2 || _errorInfo.errorCode == 5)
        {
            // Style 1 pauses the game and shows a two-button dialog. The first callback, for the
            // cancel button, resumes time and calls CancelPay. The second, for confirm, keeps time
            // paused, pays with the stored purchase message and clears lastMessageBase so the next
            // payment error does not pick up the same message.
            if (SDKSwitch.Instance.ConfirmationWindowStyle == 1)
            {
                if (SDKSwitch.Instance.PopMoneyAmount == 1)
                {
                    Time.timeScale = 0;
                    UIManager.GetUI<WarnManager>().ShowUpNoClose(CoreStaticDataManager.instance.GetDescriptionByID(1201).description, "取消", "确定", new EventDelegate(() => {
                        Time.timeScale = 1;
                        IAPController.instance.CancelPay();
                    }), new EventDelegate(() => {
                        Time.timeScale = 0;
                        IAPController.instance.Pay(10004, HttpManager.lastMessageBase);
                        HttpManager.lastMessageBase = null;
                    }));
                }
                else if (SDKSwitch.Instance.PopMoneyAmount == 2)
                {
                    Time.timeScale = 0;
                    UIManager.GetUI<WarnManager>().ShowUpNoClose(CoreStaticDataManager.instance.GetDescriptionByID(1202).description, "取消", "确定", new EventDelegate(() => {
                        Time.timeScale = 1;
                        IAPController.instance.CancelPay();
                    }), new EventDelegate(() => {
                        Time.timeScale = 0;
                        IAPController.instance.Pay(10002, HttpManager.lastMessageBase);
                        HttpManager.lastMessageBase = null;
                    }));
                }
                else if (SDKSwitch.Instance.PopMoneyAmount == 3)
                {
                    Time.timeScale = 0;
                    UIManager.GetUI<WarnManager>().ShowUpNoClose(CoreStaticDataManager.instance.GetDescriptionByID(1203).description, "取消", "确定", new EventDelegate(() => {
                        Time.timeScale = 1;
                        IAPController.instance.CancelPay();
                    }), new EventDelegate(() => {
                        Time.timeScale = 0;
                        IAPController.instance.Pay(10005, HttpManager.lastMessageBase);
                        HttpManager.lastMessageBase = null;
                    }));
                }
            }
            else if(SDKSwitch.Instance.ConfirmationWindowStyle == 2)
            {
                // Style 2 uses ShowUpConfirm, which takes the confirm callback first, then the
                // close-button sprite name and a plain Action that only calls CancelPay.
                if (SDKSwitch.Instance.PopMoneyAmount == 1)
                {
                    Time.timeScale = 0;
                    UIManager.GetUI<WarnManager>().ShowUpConfirm(CoreStaticDataManager.instance.GetDescriptionByID(1201).description, new EventDelegate(() => {
                        Time.timeScale = 0;
                        IAPController.instance.Pay(10004, HttpManager.lastMessageBase);
                        HttpManager.lastMessageBase = null;
                    }), "btn_cm_close", () => {
                        IAPController.instance.CancelPay();
                    });
                }
                else if (SDKSwitch.Instance.PopMoneyAmount == 2)
                {
                    Time.timeScale = 0;
                    UIManager.GetUI<WarnManager>().ShowUpConfirm(CoreStaticDataManager.instance.GetDescriptionByID(1202).description, new EventDelegate(() => {
                        Time.timeScale = 0;
                        IAPController.instance.Pay(10002, HttpManager.lastMessageBase);
                        HttpManager.lastMessageBase = null;
                    }), "btn_cm_close", () => { IAPController.instance.CancelPay(); });
                }
                else if (SDKSwitch.Instance.PopMoneyAmount == 3)
                {
                    Time.timeScale = 0;
                    UIManager.GetUI<WarnManager>().ShowUpConfirm(CoreStaticDataManager.instance.GetDescriptionByID(1203).description, new EventDelegate(() => {
                        Time.timeScale = 0;
                        IAPController.instance.Pay(10005, HttpManager.lastMessageBase);
                        HttpManager.lastMessageBase = null;
                    }), "btn_cm_close", () => { IAPController.instance.CancelPay(); });
                }
            }
            else if(SDKSwitch.Instance.ConfirmationWindowStyle == 3)
            {
                // Style 3 shows no dialog; it pauses and pays at once with the stored message,
                // then clears it.
                if (SDKSwitch.Instance.PopMoneyAmount == 1)
                {
                    Time.timeScale = 0;
                    IAPController.instance.Pay(10004, HttpManager.lastMessageBase);
                    HttpManager.lastMessageBase = null;
                }
                else if (SDKSwitch.Instance.PopMoneyAmount == 2)
                {
                    Time.timeScale = 0;
                    IAPController.instance.Pay(10002, HttpManager.lastMessageBase);
                    HttpManager.lastMessageBase = null;
                }
                else if (SDKSwitch.Instance.PopMoneyAmount == 3)
                {
                    Time.timeScale = 0;
                    IAPController.instance.Pay(10005, HttpManager.lastMessageBase);
                    HttpManager.lastMessageBase = null;
                }
            }
            else
            {
                // Any other style shows the code's error text. Its callback acts only when
                // MainSceneTopUI is shown: it records RoleInfoUI or MarketViewUI as the last view
                // before HideAllUINotClean, then opens the top bar and RechargeViewUI.
                UIManager.GetUI<WarnManager>().ShowUpNoClose(CoreStaticDataManager.instance.GetErrorTextById((ushort)_errorInfo.errorCode), new EventDelegate(() => {
                    if (UIManager.isContian<MainSceneTopUI>() && UIManager.GetUI<MainSceneTopUI>().IsInThisView)
                    {
                        if (UIManager.isContian<RoleInfoUI>() && UIManager.GetUI<RoleInfoUI>().IsInThisView)
                        {
                            UIManager.UpdateLastView<RoleInfoUI>();
                        }
                        if (UIManager.isContian<MarketViewUI>() && UIManager.GetUI<MarketViewUI>().IsInThisView)
                        {
                            UIManager.UpdateLastView<MarketViewUI>();
                        }
                        UIManager.HideAllUINotClean();
                        UIManager.GetUI<MainSceneTopUI>().ShowUp();
                        UIManager.GetUI<RechargeViewUI>().ShowUp();
                    }
                }));
            }
            return;
        }
        // Every code not matched above shows its error-table text through the closable ShowUp with
        // no callback. The cast to ushort wraps in the default unchecked context, so 65537 looks
        // up entry 1.
        UIManager.GetUI<WarnManager>().ShowUp(CoreStaticDataManager.instance.GetErrorTextById((ushort)_errorInfo.errorCode), null);
    }


}
