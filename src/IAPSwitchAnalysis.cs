/*
 * Loads payment and pop-up switches. GetSwitchState requests them over HTTP with the device
 * identifiers, and Parse applies a comma-separated reply to SDKSwitch and to the IAPController
 * setters. GetUMengConfigs reads the same settings from Umeng online parameters when the request
 * errors or the reply's result field is not "0". Both paths apply nothing when the running version
 * matches a shield version. getSwitchOnce is static and set by Parse, so later calls to
 * GetSwitchState end at once.
 */
using UnityEngine;
using System.Collections;
using System;
using Umeng;

public class IAPSwitchAnalysis {

    /// <summary>
    /// A plain, lazily created singleton rather than a Unity component, so its coroutine runs on
    /// whichever MonoBehaviour starts it, here IAPController.
    /// </summary>
    private static IAPSwitchAnalysis _instance;

    private string url = "http://203.0.113.10/osdk/gi.do?t=7&p=";

    /// <summary>
    /// Set only by Parse, including when the reply is empty or malformed. The fallback path leaves
    /// it false, so a later call can request again.
    /// </summary>
    public static bool getSwitchOnce = false;

    public static IAPSwitchAnalysis Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new IAPSwitchAnalysis();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 协程方式获取开关状态
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetSwitchState()
    {
        if(getSwitchOnce)
        {
            yield break;
        }
        // The parameters are joined with '|' and the whole string is URL-escaped as UTF-8 before
        // being appended, so characters in the identifiers cannot break the query.
        string param = string.Format("{0}|{1}|{2}|{3}", IAPController.instance.gameId, IAPController.instance.channel, IAPController.instance.getImsi(), IAPController.instance.getIccid());
       string  RealUrl = url + WWW.EscapeURL(param, System.Text.Encoding.UTF8);
        WWW www = new WWW(RealUrl);
        yield return www;
	    
        // A request error sends control to the Umeng fallback instead. Parse is not called, so
        // getSwitchOnce stays false.
        if (www.error == null)
        {
            Parse(www.text);
        }
        else
        {
            GetUMengConfigs();
        }
    }

	
    public void Parse(string data)
    {
        // Set first, so one reply of any shape ends later requests.
        getSwitchOnce = true;

        try
        {
            // Data without a comma is ignored outright, with no fallback. With fewer than twelve
            // fields the indexing throws before anything is applied, and the catch below ends the
            // parse.
            if (!string.IsNullOrEmpty(data) && data.Contains(","))
            {
                // Field order is: result, pop style, hide price, show buy, noticed, show finger,
                // point rate, money amount, confirmation window style, in-game pop, shield version
                // and show diamonds. These are followed by the optional second pop, sms, in-game
                // pop and sms type.
                string[] cs=data.Split(',');
                int cssIndex = 0;
                string result=cs[cssIndex++];
                string giftPackgePopStyle = cs[cssIndex++];
                string hideGiftPackgePrice = cs[cssIndex++];
                string giftPackgeIsShowBuy=cs[cssIndex++];
                string giftPackgeNoticed= cs[cssIndex++];
                string giftPackgeShowFinger=cs[cssIndex++];
                string popPointRate=cs[cssIndex++];
                string popMoneyAmount=cs[cssIndex++];
                string confirmationWindowStyle=cs[cssIndex++];
                string inGamePop=cs[cssIndex++];
                string shieldVersion=cs[cssIndex++];
                string isShowDiamonds=cs[cssIndex++];
                // Each optional field starts at "0" and is taken from the array only when its
                // length check passes.
                string secondPop = "0";
                if (cs.Length > cssIndex + 1)
                {
                    secondPop = cs[cssIndex++];
                }
                string sms = "0";
                if (cs.Length > cssIndex + 1)
                {
                    sms = cs[cssIndex++];
                }
                inGamePop = "0";
                if (cs.Length > cssIndex + 1)
                {
                    inGamePop = cs[cssIndex++];
                }
                string smsType = "0";
                if (cs.Length > cssIndex + 1)
                {
                    smsType = cs[cssIndex++];
                }


                if (result == "0")  //请求数据成功
                {
                    // Switches are applied only when the reply's shield version differs from the
                    // running version. On a match, SDKSwitch keeps its current values and the
                    // fallback is not tried either.
                    if (shieldVersion != IAPController.instance.version)
                    {
                        
                        // int.TryParse writes 0 into the switch when a field is not a number, so a
                        // bad field sets that switch to 0 rather than keeping its old value.
                        int.TryParse(giftPackgePopStyle,out SDKSwitch.Instance.GiftPackgePopStyle);
                        int.TryParse(hideGiftPackgePrice,out SDKSwitch.Instance.HideGiftPackgePrice);
                        int.TryParse(giftPackgeIsShowBuy,out SDKSwitch.Instance.GiftPackgeIsShowBuy);
                        int.TryParse(giftPackgeNoticed,out SDKSwitch.Instance.GiftPackgeNoticed);
                        int.TryParse(giftPackgeShowFinger,out SDKSwitch.Instance.GiftPackgeShowFinger);
                        int.TryParse(popPointRate,out SDKSwitch.Instance.PopPointRate);
                        int.TryParse(popMoneyAmount,out SDKSwitch.Instance.PopMoneyAmount);
                        int.TryParse(confirmationWindowStyle,out SDKSwitch.Instance.ConfirmationWindowStyle);
                        int.TryParse(inGamePop, out SDKSwitch.Instance.InGamePop);
                        int.TryParse(isShowDiamonds, out SDKSwitch.Instance.IsShowDiamonds);
                        // The last three values go to the native layer through IAPController
                        // instead of SDKSwitch.
                        int doublePay = 0;
                        int.TryParse(secondPop, out doublePay);
                        IAPController.instance.SetDoublePay(doublePay);
                        int smsParam = 0;
                         int.TryParse(sms, out smsParam);
                         IAPController.instance.SetSms(smsParam);
                         int smsTypeParam = 0;
                         int.TryParse(smsType, out smsTypeParam);
                         IAPController.instance.SetSmsType(smsTypeParam);
                    }
                }
                else
                {
                    // A non-"0" result falls back to the Umeng parameters, while getSwitchOnce is
                    // already true.
                    GetUMengConfigs();
                }
            }
        }
        catch (System.Exception e)
        {
        }
    }

    public void GetUMengConfigs()
    {
        // ShieldVersion is a comma-separated version list. An empty value applies nothing, and so
        // does a list containing the running version, for example "3,5" when GetBundleVersion
        // returns 5.
        string shieldVersion = Umeng.Analytics.GetConfigParams("ShieldVersion");

        if (!string.IsNullOrEmpty(shieldVersion))
        {
            string[] versions = shieldVersion.Split(',');
            bool isContained = false;
            foreach (string item in versions)
            {
                if (item == IAPController.instance.version)
                {
                    isContained = true;
                    break;
                }
            }
            if (!isContained)
            {
                string giftPackgePopStyle = Umeng.Analytics.GetConfigParams("GiftPackgePopStyle");

                // Unparsable or absent parameters become 0 through int.TryParse.
                int.TryParse(giftPackgePopStyle, out SDKSwitch.Instance.GiftPackgePopStyle);

                string hideGiftPackgePrice = Umeng.Analytics.GetConfigParams("HideGiftPackgePrice");

                int.TryParse(hideGiftPackgePrice, out SDKSwitch.Instance.HideGiftPackgePrice);

                string giftPackgeIsShowBuy = Umeng.Analytics.GetConfigParams("GiftPackgeIsShowBuy");

                int.TryParse(giftPackgeIsShowBuy, out SDKSwitch.Instance.GiftPackgeIsShowBuy);

                string giftPackgeNoticed = Umeng.Analytics.GetConfigParams("GiftPackgeNoticed");

                int.TryParse(giftPackgeNoticed, out SDKSwitch.Instance.GiftPackgeNoticed);

                string giftPackgeShowFinger = Umeng.Analytics.GetConfigParams("GiftPackgeShowFinger");

                int.TryParse(giftPackgeShowFinger, out SDKSwitch.Instance.GiftPackgeShowFinger);

                string popPointRate = Umeng.Analytics.GetConfigParams("PopPointRate");

                int.TryParse(popPointRate, out SDKSwitch.Instance.PopPointRate);

                string confirmationWindowStyle = Umeng.Analytics.GetConfigParams("ConfirmationWindowStyle");

                int.TryParse(confirmationWindowStyle, out SDKSwitch.Instance.ConfirmationWindowStyle);

                string inGamePop = "0";

                string newInGamePop = Umeng.Analytics.GetConfigParams("NewInGamePop");

                // InGamePop is read from the NewInGamePop key, not from InGamePop.
                int.TryParse(newInGamePop, out SDKSwitch.Instance.InGamePop);

                string isShowDiamonds = Umeng.Analytics.GetConfigParams("IsShowDiamonds");

                int.TryParse(isShowDiamonds, out SDKSwitch.Instance.IsShowDiamonds);

                string popMoneyAmount = Umeng.Analytics.GetConfigParams("PopMoneyAmount");

                int.TryParse(popMoneyAmount, out SDKSwitch.Instance.PopMoneyAmount);

                string secondPop = Umeng.Analytics.GetConfigParams("SecondPop");

                string sms = Umeng.Analytics.GetConfigParams("Sms");
                
                string smsType = Umeng.Analytics.GetConfigParams("SmsType");

                // As in Parse, the second pop, sms and sms type values bypass SDKSwitch and go to
                // the native layer through IAPController.
                int doublePay = 0;

                int.TryParse(secondPop,out doublePay);

                IAPController.instance.SetDoublePay(doublePay);

                int smsParam = 0;

                int.TryParse(sms,out smsParam);

                IAPController.instance.SetSms(smsParam);

                int smsTypeParam = 0;

                int.TryParse(smsType, out smsTypeParam);

                IAPController.instance.SetSmsType(smsTypeParam);
            }
        }
    }

  

}
