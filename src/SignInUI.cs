/*
 * Shows the daily sign-in calendar. The constructor creates the panel, wires the sign-in and close
 * buttons, and adds one SignInItem child under each object UIItemManager returns for "Day". ShowUp
 * activates the panel, and Init takes a fresh SignInData snapshot from CoreDataManager.SignData.
 * From that snapshot it fills the title, the button sprite and each day slot, and it starts the
 * title effect once until Hide resets it. ToSignIn chooses between a normal sign-in request, a
 * make-up sign-in request and a warning, and SignSucced re-runs Init after a successful sign-in.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignInUI
{
    bool isCloseUIEff;
    GameObject m_ThisObj;
    UIItemManager m_uiItemManager;
    GameObject[] DayObjs;
    public GameObject SignBtn;
    public GameObject CloseBtn;

    SignInData m_signData;

    public SignInUI()
    {
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/SignInUI"));
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();

        m_uiItemManager["Btn_SignIn"] = new EventDelegate(() => { ToSignIn(); });
        m_uiItemManager["Btn_Close"] = new EventDelegate(() => { Hide(); });

        SignBtn = m_uiItemManager["Obj_SignBtn"] as GameObject;
        CloseBtn = m_uiItemManager["Obj_CloseBtn"] as GameObject;

        DayObjs = new GameObject[m_uiItemManager.GetObjects("Day").Length];

        for (int i = 0; i < m_uiItemManager.GetObjects("Day").Length; i++)
        {
            DayObjs[i] = NGUITools.AddChild((GameObject)m_uiItemManager.GetObjects("Day")[i], Resources.Load<GameObject>("UI/Items/SignInItem"));
        }
    }

    /// <summary>
    /// Remaining make-up sign-ins: the smaller of the unused VIP additions (MaxVipSignAdd -
    /// VipSignTimes) and the days left in the round (MaxSignTimes - HaveSignInDays), or 0 when
    /// either is zero or negative. Example: 3 additions with 1 used and 7 days with 5 signed gives
    /// min(2, 2) = 2; with 6 signed it gives min(2, 1) = 1. It reads m_signData, so it only has a
    /// value after Init has run.
    /// </summary>
    int VipSignDay
    {
        get
        {
            if (m_signData.MaxVipSignAdd - m_signData.VipSignTimes <= 0) return 0;
            else if (m_signData.MaxSignTimes - m_signData.HaveSignInDays <= 0) return 0;
            else
            {
                return m_signData.MaxVipSignAdd - m_signData.VipSignTimes < m_signData.MaxSignTimes - m_signData.HaveSignInDays ? m_signData.MaxVipSignAdd - m_signData.VipSignTimes: m_signData.MaxSignTimes - m_signData.HaveSignInDays;
            }
        }
    }

    public void ShowUp()
    {
        m_ThisObj.SetActive(true);

        Init();
    }

    public void Hide()
    {
        // The gift pop-up is tried only when IsFirstLogin is 0. Random.Range with ints excludes
        // the maximum, so rate falls in 1 to 99. A pack id is chosen uniformly from the list when
        // rate is at most InGamePop and the list is not empty.
        if (CoreDataManager.Instance.IsFirstLogin == 0)
        {
            int rate = UnityEngine.Random.Range(1, 100);

            if (rate <= SDKSwitch.Instance.InGamePop && CoreDataManager.Instance.PackgeIdRandomLst.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, CoreDataManager.Instance.PackgeIdRandomLst.Count);
                UIManager.GetUI<PopPackGift>().ShowUp(CoreDataManager.Instance.PackgeIdRandomLst[index]);
            }
        }

        m_ThisObj.SetActive(false);
        // ResetUI destroys the title effect and clears isCloseUIEff, so the next Init plays the
        // effect again.
        ResetUI();
    }

    void ResetUI()
    {
        UIAnimationManager.Instance.DestoryEffObj(m_uiItemManager["Obj_MainEffPa"] as GameObject);

        isCloseUIEff = false;
    }

    void Init()
    {
        // A new snapshot is taken on every call, so IsSigned and VipSignDay reflect the latest
        // SignData after a sign-in response triggers SignSucced.
        m_signData = new SignInData(CoreDataManager.SignData);

        // When round is 0 the make-up count is shown as 0 whatever VipSignDay returns; this
        // matches ToSignIn, which sends no make-up request in round 0.
        m_uiItemManager["Label_Title"] = "本轮已签到" + m_signData.HaveSignInDays + "天," + "还可以补签" + (CoreDataManager.SignData.round == 0 ? 0 : VipSignDay) + "天";
        m_uiItemManager["Sprite_SignInBtn"] = m_signData.IsSigned ? "btn_signin_green_word_fill" : "btn_signin_green_word_signin";

        List<StaticSignInData> signData = m_signData.StaticNpcDataLst;

        // Slots beyond the static reward list are hidden. Slot i is marked signed once
        // HaveSignInDays exceeds i, so 3 signed days mark slots 0, 1 and 2.
        for (int i = 0; i < DayObjs.Length; i++)
        {
            if (i < signData.Count)
            {
                DayObjs[i].SetActive(true);
                UIItemManager uiItemDay = DayObjs[i].GetComponent<UIItemManager>();
                uiItemDay["Sprite_Icon"] = ReturnSignIcon(signData[i]);
                uiItemDay["Label_Day"] = "第" + (i + 1) + "天";
                uiItemDay["Label_Count"] = signData[i].count;
                (uiItemDay["Obj_Double"] as GameObject).SetActive(DounleReward(signData[i]));
                (uiItemDay["Obj_Signed"] as GameObject).SetActive(m_signData.HaveSignInDays > i ? true : false);

                (uiItemDay["Obj_Icon"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();
            }
            else
            {
                DayObjs[i].SetActive(false);
            }
        }

        if (!isCloseUIEff)
        {
            UIAnimationManager.Instance.UIEffect_008(m_uiItemManager["Obj_MainEffPa"] as GameObject, "签 到");
            isCloseUIEff = true;
        }
    }

    /// <summary>
    /// Any multiplier other than 1 shows the double-reward badge.
    /// </summary>
    bool DounleReward(StaticSignInData _data)
    {
        if (_data.vipMultipe == 1)
        {
            return false;
        }
        return true;
    }

    void ToSignIn()
    {
        // The branch order matters. A signed-in player in a non-zero round gets a warning when no
        // make-ups are left, and a make-up request otherwise. An unsigned player sends a normal
        // sign-in in any round. The final branch covers a signed-in player in round 0. Both
        // requests show the mask view before sending.
        if (m_signData.IsSigned && VipSignDay == 0 && CoreDataManager.SignData.round != 0)
        {
            UIManager.GetUI<WarnManager>().ShowUp("没有可用补签次数", null);
        }
        else if (m_signData.IsSigned && VipSignDay > 0 && CoreDataManager.SignData.round != 0)
        {
            UIManager.GetUI<MaskViewManager>().ShowUp();
            PlayerMessageHandler.SendSignInAdd();
        }
        else if (!m_signData.IsSigned)
        {
            UIManager.GetUI<MaskViewManager>().ShowUp();
            PlayerMessageHandler.SendSignIn();
        }
        else
        {
            UIManager.GetUI<WarnManager>().ShowUp("已签到", null);
        }
    }

    public void SignSucced()
    {
        Init();
    }

    /// <summary>
    /// Any type not listed returns an empty icon name; the Item and Npc types look up the icon
    /// resource by itemId through the item or role table.
    /// </summary>
    string ReturnSignIcon(StaticSignInData _data)
    {
        string icon = string.Empty;
        if (_data.type == (int)SignInData.ItemType.Gold)
        {
            icon = "icon_common_gold";
        }
        else if (_data.type == (int)SignInData.ItemType.Cost)
        {
            icon = "icon_common_power";
        }
        else if (_data.type == (int)SignInData.ItemType.Dragon)
        {
            icon = "icon_common_strength";
        }
        else if (_data.type == (int)SignInData.ItemType.Item)
        {
            icon = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetItemByID(_data.itemId).iconID).str_ResourceName;
        }
        else if (_data.type == (int)SignInData.ItemType.Npc)
        {
            icon = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetRoleByID(_data.itemId).SignIcon).str_ResourceName;
        }

        return icon;
    }
}
