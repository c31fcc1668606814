/*
 * Builds and drives a recharge screen: it creates a prefab under the UI Root, wires the back, bag
 * and privilege buttons, fills a recycled scroll list from CoreDataManager.PowerMallInfo and shows
 * the player's VIP progress. ShowUp activates the root and runs Init, which refreshes the VIP
 * panel, resets the scroll view, registers or reruns the row callback and plays entry effects once
 * per visit. Hide deactivates the root, and ResetUI clears the visit flag and the effects. A row's
 * buy button stores that row's manager in monthCardManager and starts a payment, so
 * BuyMonthCardSucced can later update the same row.
 */
using System;
using UnityEngine;

public class RechargeViewUI
{
    private const int maxVIp = 5;
    /// <summary>
    /// Set by Init when the entry effects play and cleared by ResetUI, so the effects run once
    /// between a ShowUp and the next Hide.
    /// </summary>
    public bool IsInThisView = false;
    private GameObject m_ThisObj;
    private UIItemManager m_UIItemManager;
    private GameObject GridObj;//充值列表
    private GameObject TitleRechargeItemObj;//玩家能量容器
    private GameObject RechargeItemsViewObj;
    private UIWrapContent WrapContent;
    private GameObject MainPageEffPa;
    private GameObject BackBtnObj;
    private GameObject BtnLObj;
    private GameObject GearEffPa;//齿轮特效
    private GameObject[] RechargeItemObjs;//充值表的List
    private Vector3 BtnLObjPos;
    private Vector3 BackBtnObjPos;

    /// <summary>
    /// Number of mall entries, read once in the constructor; WrapContent.MaxIndex and
    /// RechargeInitialize both bound rows by this value as it was at construction.
    /// </summary>
    private int count;


    public RechargeViewUI()
    {
        GameObject obj = Resources.Load<GameObject>("UI/Mainscene/RechargeViewUI");
        this.m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), obj);

        this.m_UIItemManager = this.m_ThisObj.GetComponent<UIItemManager>();
        this. RechargeItemsViewObj = this.m_UIItemManager["Obj_RechargeItemsView"] as GameObject;
        this.GridObj = this.m_UIItemManager["Obj_RechargeGrid"] as GameObject;


        this.MainPageEffPa = this.m_UIItemManager["Obj_MainPageEffPa"] as GameObject;
        this.BackBtnObj = this.m_UIItemManager["Obj_BackBtn"] as GameObject;

        this.BtnLObj = this.m_UIItemManager["Obj_BtnL"] as GameObject;
        this.GearEffPa = this.m_UIItemManager["Obj_GearEffPa"] as GameObject;

        this.WrapContent = this.GridObj.GetComponent<UIWrapContent>();

        // Back closes this view, then returns to the recorded previous view if UIManager has one;
        // otherwise it clears that record and opens MainStoreUI.
        this.m_UIItemManager["Btn_Back"] = new EventDelegate(delegate ()
        {
            this.Hide();
            if (UIManager.Instance.isLastView)
            {
                UIManager.ShowLastView();
            }
            else
            {
                UIManager.ClearLastView();
                UIManager.GetUI<MainStoreUI>().ShowUp();
            }
        });
        this.m_UIItemManager["Btn_Bag"] = new EventDelegate(delegate ()
        {
            this.Hide();
            UIManager.GetUI<BagUI>().ShowUp();
        });
        this.m_UIItemManager["Btn_Privilege"] = new EventDelegate(delegate ()
        {
            Privilege();
        });
        this.count = CoreDataManager.PowerMallInfo.Length;

        // Recorded in the constructor, before any entry animation moves the buttons, and passed to
        // UIEffect_001 on every visit.
        BtnLObjPos = BtnLObj.transform.localPosition;
        BackBtnObjPos = BackBtnObj.transform.localPosition;
    }

    public void ShowUp()
    {
        this.m_ThisObj.SetActive(true);
        this.Init();
    }

    public void Hide()
    {
        this.m_ThisObj.SetActive(false);
        ResetUI();
    }

    private void Init()
    {
        InitVipInfo();

        SpringPanel.Begin(this.RechargeItemsViewObj, new Vector3(0, 0), 8f);

        this.WrapContent.SortBasedOnScrollMovement();
        this.WrapContent.MaxIndex = count - 1;

        // The row callback is registered only on the first show; later shows keep it and call
        // WrapContent() to redraw the rows, because combining it again would run
        // RechargeInitialize twice per row.
        if (this.WrapContent.onInitializeItem == null)
        {
            this.WrapContent.mFirstTime = true;
            this.WrapContent.onInitializeItem = (UIWrapContent.OnInitializeItem)Delegate.Combine(this.WrapContent.onInitializeItem, new UIWrapContent.OnInitializeItem(this.RechargeInitialize));
        }
        else
        {
            this.WrapContent.mFirstTime = true;
            this.WrapContent.WrapContent();
        }

        if (!IsInThisView)
        {
            IsInThisView = true;
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700, -850, 0), new Vector3(700, -850, 0));
            UIAnimationManager.Instance.UIEffect_004(MainPageEffPa, "能量罐");
            UIAnimationManager.Instance.UIEffect_005(GearEffPa, new Vector3(0, -1000, 0));
        }
    }

    private void ResetUI()
    {
        IsInThisView = false;
        UIAnimationManager.Instance.DestoryEffObj(GearEffPa);
        UIAnimationManager.Instance.DestoryEffObj(MainPageEffPa);
    }

    /// <summary>
    /// UIWrapContent calls this for each pooled item, and realIndex picks the PowerMallInfo entry.
    /// Indices outside 0..count-1 hide the item. For a valid row the description sits at y 10 when
    /// the title is empty and at y -15 when a title is present.
    /// </summary>
    private void RechargeInitialize(GameObject obj, int wrapIndx, int realIndex)
    {
        if (realIndex < 0 || realIndex >= count)
        {
            obj.SetActive(false);
        }
        else
        {
            obj.SetActive(true);
            UIItemManager manager = obj.GetComponent<UIItemManager>();
            manager["Label_Description"] = CoreDataManager.Instance.ReturnMallDescriptiong(CoreDataManager.PowerMallInfo[realIndex].id);
            manager["Label_Title"] = CoreDataManager.Instance.ReturnMallTitle(CoreDataManager.PowerMallInfo[realIndex].id);
            if (CoreDataManager.Instance.ReturnMallTitle(CoreDataManager.PowerMallInfo[realIndex].id) == string.Empty)
                (manager["Obj_Description"] as GameObject).transform.localPosition = new Vector3(-250, 10, 0);
            else
                (manager["Obj_Description"] as GameObject).transform.localPosition = new Vector3(-250, -15, 0);
            // The label is blanked first so that recycled items showing other entries keep it
            // empty; only id 10001 fills it, from DailyMonthCardGet.leftDay.
            manager["Label_Days"] = string.Empty;
            if (CoreDataManager.PowerMallInfo[realIndex].id == 10001)
            {
                manager["Label_Days"] = CoreDataManager.DailyMonthCardGet == null ? string.Empty : ("剩余:" + CoreDataManager.DailyMonthCardGet.leftDay + "天");
            }
            // Integer division of price by 10: a price of 60 shows as "6元", and 65 also shows as
            // "6元".
            manager["Label_Price"] = CoreDataManager.PowerMallInfo[realIndex].price / 10 + "元";
            
            manager["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.PowerMallInfo[realIndex].id).iconId).str_ResourceName;

            (manager["Obj_Get"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

            // The new Btn_Get handler binds this row's index and manager, so a press pays for the
            // entry that the item shows now.
            int _index = realIndex;
            var _manager = manager;
            manager["Btn_Get"] = new EventDelegate(delegate()
            {
                GetRecharge(_index, _manager);
            });
        }
    }

    private void Privilege()
    {
        Hide();
        UIManager.GetUI<VipViewUI>().ShowUp();
    }

    private void GetRecharge(int _index, UIItemManager _manager)
    {
        // Remembers the pressed row so that BuyMonthCardSucced can rewrite its days label; the
        // mask is shown before Pay is called with the entry id.
        monthCardManager = _manager;
        UIManager.GetUI<MaskViewManager>().ShowUp();
        IAPController.instance.Pay(CoreDataManager.PowerMallInfo[_index].id);
    }

    /// <summary>
    /// Amounts shown are raw values divided by 10. For example, at level 1 with thresholds of 1000
    /// and 3000 and money of 1500, the screen shows 150 still to pay, progress
    /// (1500-1000)/(3000-1000)=0.25 and labels of 50 of 200. A negative remainder shows as 0.
    /// </summary>
    private void InitVipInfo()
    {
        int vipLevel = CoreDataManager.PlayerInfoData.vipLevel;
        int nextLevelMoney = (CoreDataManager.PlayerInfoData.vipLevel == 5 ? 0 : CoreDataManager.VIPInfo[vipLevel + 1].experience / 10 - CoreDataManager.PlayerInfoData.money / 10);
        string description = (vipLevel == CoreDataManager.VIPInfo.Count - 1 ? "vip已满级！再也无法升级了!" : "再充值" + (nextLevelMoney < 0 ? 0 : nextLevelMoney).ToString() + "元\n即可升级vip等级至vip " + (vipLevel + 1));
        float progress = vipLevel == CoreDataManager.VIPInfo.Count - 1 ? 1 : (float)(CoreDataManager.PlayerInfoData.money - CoreDataManager.VIPInfo[vipLevel].experience) / (float)(CoreDataManager.VIPInfo[vipLevel + 1].experience - CoreDataManager.VIPInfo[vipLevel].experience);
        this.m_UIItemManager["Label_VipDescription"] = description;
        this.m_UIItemManager["FillAmt_VipProgres"] = progress;
        if (CoreDataManager.PlayerInfoData.vipLevel < CoreDataManager.VIPInfo.Count - 1)
        {
            this.m_UIItemManager["Label_VipProgres"] = (CoreDataManager.PlayerInfoData.money - CoreDataManager.VIPInfo[vipLevel].experience) / 10;
            this.m_UIItemManager["Label_VipMax"] = (CoreDataManager.VIPInfo[vipLevel + 1].experience - CoreDataManager.VIPInfo[vipLevel].experience) / 10;
        }
        else
        {
            // At the last VIPInfo level, progress is 1 and both labels show that level's threshold
            // divided by 10.
            this.m_UIItemManager["Label_VipProgres"] = (CoreDataManager.VIPInfo[vipLevel].experience) / 10;
            this.m_UIItemManager["Label_VipMax"] = (CoreDataManager.VIPInfo[vipLevel].experience) / 10;
        }
    }

    public void RechargeSucced()
    {
        InitVipInfo();
    }
    private UIItemManager monthCardManager;
    public void BuyMonthCardSucced()
    {
        InitVipInfo();
        monthCardManager["Label_Days"] = CoreDataManager.DailyMonthCardGet == null ? string.Empty : ("剩余:" + CoreDataManager.DailyMonthCardGet.leftDay + "天");
    }
}
