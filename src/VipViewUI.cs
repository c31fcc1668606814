/*
 * Builds the VIP screen once from its prefab and wires the back, bag and recharge buttons to close
 * it and open another screen. ShowUp activates it, and Init fills the progress bar, the next-level
 * text and a scrolling list with one card per VIP level above 0. VipInfoInitialize fills each card
 * as the list wraps. Claiming a card sends a request, and GetVipPackageSucces re-runs the list
 * pass so cards pick up the new claim state. Hide deactivates the screen and clears the spawned
 * effects.
 */
using UnityEngine;

public class VipViewUI
{
    /// <summary>
    /// vip最大等级
    /// </summary>
    private const int maxVip = 5;

    /// <summary>
    /// Set once the entrance effects have played; ResetUI clears it so they play again on the next
    /// ShowUp.
    /// </summary>
    private bool isCloseUIEff = false;

    private GameObject m_ThisObj;

    private UIItemManager m_uiItemManager;

    private GameObject BackBtnObj;

    //领取按钮
    private GameObject BtnLObj;

    private GameObject MainPageEffPa;

    private GameObject GearEffPa;

    private Vector3 BtnLObjPos;

    private Vector3 BackBtnObjPos;

    private UIWrapContent WrapContent;

    private GameObject DetailViewObj;

    public VipViewUI()
    {
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/VipInfoUI"));
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();
        BackBtnObj = m_uiItemManager["Obj_BackBtn"] as GameObject;
        BtnLObj = m_uiItemManager["Obj_LBtn"] as GameObject;
        MainPageEffPa = m_uiItemManager["Obj_MainPageEffPa"] as GameObject;
        GearEffPa = m_uiItemManager["Obj_GearEffPa"] as GameObject;
        DetailViewObj = m_uiItemManager["Obj_DetailView"] as GameObject;
        WrapContent = (m_uiItemManager["Obj_Grid"] as GameObject).GetComponent<UIWrapContent>();

        m_uiItemManager["Btn_Back"] = new EventDelegate(() => 
        {
            Hide();
            UIManager.GetUI<RechargeViewUI>().ShowUp();
        });

        m_uiItemManager["Btn_Bag"] = new EventDelegate(() =>
        {
            Hide();
            UIManager.GetUI<BagUI>().ShowUp();
        });

        m_uiItemManager["Btn_Recharge"] = new EventDelegate(() =>
        {
            Hide();
            UIManager.GetUI<RechargeViewUI>().ShowUp();
        });

        // Resting positions of the two buttons, saved before any effect moves them and passed to
        // the entrance effect.
        BtnLObjPos = BtnLObj.transform.localPosition;
        BackBtnObjPos = BackBtnObj.transform.localPosition;
    }

    public void ShowUp()
    {
        m_ThisObj.SetActive(true);
        Init();
    }

    public void Hide()
    {
        m_ThisObj.SetActive(false);
        ResetUI();
    }

    private void Init()
    {
        int currLevel = CoreDataManager.PlayerInfoData.vipLevel;
        // Each value is divided by 10 separately: next-level experience 1000 and money 350 give
        // 100 − 35 = 65. At maxVip it is 0, and a negative result is shown as 0 below.
        int needRecharge = CoreDataManager.PlayerInfoData.vipLevel == maxVip ? 0 : CoreDataManager.VIPInfo[currLevel + 1].experience / 10 - CoreDataManager.PlayerInfoData.money / 10;

        string vipDescription = currLevel == CoreDataManager.VIPInfo.Count - 1 ? "vip已满级！再也无法升级了!" : "再充值" + (needRecharge < 0 ? 0 : needRecharge) + "元\n即可升级vip等级至vip " + (currLevel + 1);
        // Fraction of the way from the current level's experience to the next: 500 and 1000 with
        // money 750 give 0.5. At the last level in VIPInfo it is full.
        float vipProgres = currLevel == CoreDataManager.VIPInfo.Count - 1 ? 1.0f :
                            (float)(CoreDataManager.PlayerInfoData.money - CoreDataManager.VIPInfo[currLevel].experience) / (float)(CoreDataManager.VIPInfo[currLevel + 1].experience - CoreDataManager.VIPInfo[currLevel].experience);

        m_uiItemManager["Label_VipDescription"] = vipDescription;
        m_uiItemManager["FillAmt_VipProgres"] = vipProgres;

        if (CoreDataManager.PlayerInfoData.vipLevel < CoreDataManager.VIPInfo.Count - 1)
        {
            // Both labels count from the current level and are divided by 10; with the numbers
            // above they read 25 and 50.
            m_uiItemManager["Label_VipProgres"] = (CoreDataManager.PlayerInfoData.money - CoreDataManager.VIPInfo[currLevel].experience) / 10;
            m_uiItemManager["Label_VipMax"] = (CoreDataManager.VIPInfo[currLevel + 1].experience - CoreDataManager.VIPInfo[currLevel].experience) / 10;
        }
        else
        {
            // At the top level both labels show the same value, so the counter reads full.
            m_uiItemManager["Label_VipProgres"] = CoreDataManager.VIPInfo[currLevel].experience / 10;
            m_uiItemManager["Label_VipMax"] = CoreDataManager.VIPInfo[currLevel].experience / 10;
        }
        //回到零点位置
        SpringPanel.Begin(DetailViewObj, new Vector3(0, 0), 8);
        WrapContent.SortBasedOnScrollMovement();
        // realIndex 0 to MaxIndex maps to levels 1 to Count − 1 in VipInfoInitialize; 6 entries
        // give MaxIndex 4 and levels 1 to 5.
        WrapContent.MaxIndex = CoreDataManager.VIPInfo.Count - 2;

        // The callback is registered only on the first ShowUp; later calls force a fresh
        // WrapContent pass instead, so cards are refilled with current data.
        if (WrapContent.onInitializeItem == null)
        {
            WrapContent.mFirstTime = true;
            WrapContent.onInitializeItem += VipInfoInitialize;
        }
        else
        {
            WrapContent.mFirstTime = true;
            WrapContent.WrapContent();
        }

        if (!isCloseUIEff)
        {
            isCloseUIEff = true;
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700, -850, 0), new Vector3(700, -850, 0), 0);
            UIAnimationManager.Instance.UIEffect_004(MainPageEffPa, "能量瓶");
            UIAnimationManager.Instance.UIEffect_005(GearEffPa, new Vector3(0, -1000, 0), 0.2f);
        }
    }

    /// <summary>
    /// DestroyChildren is deferred until the end of the frame, so the children are also detached at
    /// once to empty the effect parents immediately.
    /// </summary>
    private void ResetUI()
    {
        isCloseUIEff = false;
        NGUITools.DestroyChildren(MainPageEffPa.transform);
        MainPageEffPa.transform.DetachChildren();
        NGUITools.DestroyChildren(GearEffPa.transform);
        GearEffPa.transform.DetachChildren();
    }

    /// <summary>
    /// wrapContent初始化时调用
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="wrapIndex"></param>
    /// <param name="realIndex"></param>
    private void VipInfoInitialize(GameObject obj, int wrapIndex, int realIndex)
    {
        // Indexes at or beyond the last level leave the card untouched.
        if (realIndex >= CoreDataManager.VIPInfo.Count - 1)
        {//最大vip为5个等级
            return;
        }

        // Level 0 has no card, so index 0 shows level 1.
        int currLevel = realIndex + 1;

        //初始化键中参数
        VipInfoData vipInfoData = new VipInfoData(CoreDataManager.VIPInfo[currLevel]);

        UIItemManager uiManager = obj.GetComponent<UIItemManager>();

        //如果充值的钱大于vip对应的值就能够领取
        (uiManager["Obj_GetBtn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        if (currLevel <= CoreDataManager.PlayerInfoData.vipLevel)
        {
            // Claimed packages are bits in VipPackageInfo, bit n for level n. Level 3 tests mask
            // 8, and VipPackageInfo 10 (binary 1010) has that bit set, so the card shows as
            // claimed.
            if (((1 << currLevel) & CoreDataManager.VipPackageInfo) == (1 << currLevel)) //整数的二进制有指定位置的1
            {//是否已领取
                (uiManager["Obj_GetBtn"] as GameObject).GetComponent<BoxCollider2D>().enabled = false;
                uiManager["Label_Btn"] = "已领取";
                uiManager["Sprite_Btn"] = "btn_common_list_grey_m";
            }
            else
            {//是否能领取
                (uiManager["Obj_GetBtn"] as GameObject).GetComponent<BoxCollider2D>().enabled = true;
                uiManager["Label_Btn"] = "领取";
                uiManager["Sprite_Btn"] = "btn_common_list_yellow_m";
                // The lambda captures this call's currLevel, so each card claims its own level.
                uiManager["Btn_Get"] = new EventDelegate(() =>
                {
                    GetVipPackage(currLevel);
                });
            }
        }
        else
        {//如果充值的钱小于vip的钱则，不能领取
            (uiManager["Obj_GetBtn"] as GameObject).GetComponent<BoxCollider2D>().enabled = false;
            uiManager["Label_Btn"] = "领取";
            uiManager["Sprite_Btn"] = "btn_common_list_grey_m";
        }

        uiManager["Label_ViewTitle"] = "VIP" + currLevel + "礼包大赠送";
        uiManager["Label_LabelTitle"] = "VIP" + currLevel + "特权";
        uiManager["Label_Content"] = vipInfoData.privilegeLabel;

        // All three reward slots are hidden first, then at most the first three rewards are shown;
        // further entries are ignored.
        for (int i = 0; i < 3; i++)
        {
            GameObject itemObj = uiManager["Obj_Reward0" + (i + 1)] as GameObject;
            itemObj.SetActive(false);
        }

        for (int i = 0; i < vipInfoData.rolesAndItemDic.Count; i++)
        {
            if (i < 3)
            {
                GameObject itemObj = uiManager["Obj_Reward0" + (i + 1)] as GameObject;
                itemObj.SetActive(true);
                UIItemManager itemUiManager = itemObj.GetComponent<UIItemManager>();
                string spriteName = string.Empty;
                spriteName = vipInfoData.rolesAndItemDic[i].IconName;
                itemUiManager["Sprite_Icon"] = spriteName;
                itemUiManager["Label_Count"] = vipInfoData.rolesAndItemDic[i].count;
            }
        }
    }

    private void ShowReward(UIWrapContent _wp,int _count)
    {
    }

    private void GetVipPackage(int _level)
    {
        // Checked again here even though the button is enabled only for levels already reached.
        if (CoreDataManager.PlayerInfoData.vipLevel < _level)
        {//如果vip等级小于领取vip等级
            UIManager.GetUI<WarnManager>().ShowUp("尚未达到领取要求");
            return;
        }

        //领取物品
        VIPMessageHandler.SendGetVipPackage(_level);
    }

    /// <summary>
    /// 领取成功后刷新界面
    /// </summary>
    public void GetVipPackageSucces()
    {
        // Re-running the pass makes every visible card re-read vipLevel and VipPackageInfo.
        WrapContent.mFirstTime = true;
        WrapContent.WrapContent();
    }

}
