/*
 * Builds the energy mall screen from the ManualViewUI prefab and lists
 * CoreDataManager.EnergyMallInfo in a recycling NGUI scroll list, sending a buy request for the
 * chosen item. ShowUp activates the object and runs Init, which resets the scroll and either hooks
 * ManualInitialize or refills the existing rows. Hide deactivates the object and calls ResetUI,
 * which clears the effect flag and hands the effect parents to DestoryEffObj.
 */
using UnityEngine;

public class EnergyViewUI
{
    private bool isCloseUIEff = false;
    private GameObject m_ThisObj;
    private UIItemManager m_UIItemManager;

    private GameObject MainViewObj;
    private GameObject GridObj;
    private GameObject[] CoinItemObj;
    private UIWrapContent WrapContent;

    private GameObject MainPageEffPa;
    private GameObject BackBtnObj;
    private GameObject BtnLObj;
    private GameObject GearEffPa;

    private Vector3 BtnLObjPos;
    private Vector3 BackBtnObjPos;

    /// <summary>
    /// The starting 7 is overwritten in the constructor with EnergyMallInfo.Length.
    /// </summary>
    private int count = 7;

    public EnergyViewUI()
    {
        GameObject ob = Resources.Load<GameObject>("UI/Mainscene/ManualViewUI");
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), ob);

        m_UIItemManager = m_ThisObj.GetComponent<UIItemManager>();

        MainViewObj = m_UIItemManager["Obj_MainView"] as GameObject;
        GridObj = m_UIItemManager["Obj_Grid"] as GameObject;
        MainPageEffPa = m_UIItemManager["Obj_MainPageEffPa"] as GameObject;
        BackBtnObj = m_UIItemManager["Obj_BackBtn"] as GameObject;
        BtnLObj = m_UIItemManager["Obj_BtnL"] as GameObject;
        GearEffPa = m_UIItemManager["Obj_GearEffPa"] as GameObject;

        WrapContent = GridObj.GetComponent<UIWrapContent>();

        // Back always returns to the main store, with no check for a recorded previous view.
        m_UIItemManager["Btn_Back"] = new EventDelegate(() => 
        {
            this.Hide();
            UIManager.GetUI<MainStoreUI>().ShowUp();
        });
        m_UIItemManager["Btn_Bag"] = new EventDelegate(() =>
        {
            this.Hide();
            UIManager.GetUI<BagUI>().ShowUp();
        });

        // count is read only here, so the list size is fixed when the view is first built and does
        // not follow later changes to EnergyMallInfo.
        count = CoreDataManager.EnergyMallInfo.Length;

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
        SpringPanel.Begin(MainViewObj, new Vector3(0, 0), 8);
        WrapContent.SortBasedOnScrollMovement();
        // There is no lower bound here: 7 items give MaxIndex 6, and no items give -1.
        WrapContent.MaxIndex = (count - 1);
        // ManualInitialize is subscribed only on the first show; later shows refill the existing
        // rows through WrapContent.
        if (WrapContent.onInitializeItem == null)
        {
            WrapContent.mFirstTime = true;
            WrapContent.onInitializeItem += ManualInitialize;
        }
        else
        {
            WrapContent.mFirstTime = true;
            WrapContent.WrapContent();
        }

        // The flag is set after the three effects start and is cleared only in ResetUI, so the
        // entrance effects run once per show and hide cycle.
        if (!isCloseUIEff)
        {
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700, -850, 0), new Vector3(700, -850, 0), 0.0f);
            UIAnimationManager.Instance.UIEffect_004(MainPageEffPa, "体 力");
            UIAnimationManager.Instance.UIEffect_005(GearEffPa, new Vector3(0, -1000, 0), 0.0f);
            isCloseUIEff = true;
        }
    }

    private void ResetUI()
    {
        isCloseUIEff = false;
        UIAnimationManager.Instance.DestoryEffObj(GearEffPa);
        UIAnimationManager.Instance.DestoryEffObj(MainPageEffPa);
    }

    /// <summary>
    /// 初始化商品显示
    /// </summary>
    private void ManualInitialize(GameObject obj, int wrapIndx, int realIndex)
    {
        // Rows with a negative index, or one at or beyond count, are hidden; with count 7 only
        // indexes 0 to 6 are filled.
        if (realIndex < 0 || realIndex >= count)
        {
            obj.SetActive(false);
        }
        else
        {
            obj.SetActive(true);
            UIItemManager ui = obj.GetComponent<UIItemManager>();
            ui["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.EnergyMallInfo[realIndex].id).iconId).str_ResourceName;

            ui["Label_Description"] = CoreDataManager.Instance.ReturnMallDescriptiong(CoreDataManager.EnergyMallInfo[realIndex].id);
            ui["Label_Title"] = CoreDataManager.Instance.ReturnMallTitle(CoreDataManager.EnergyMallInfo[realIndex].id);
            
            // An empty title moves the description to y 10; otherwise it sits at y -15, both at x
            // -250.
            if (CoreDataManager.Instance.ReturnMallTitle(CoreDataManager.EnergyMallInfo[realIndex].id) == string.Empty)
            {
                (ui["Obj_Description"] as GameObject).transform.localPosition = new Vector3(-250, 10);
            }
            else
            {
                (ui["Obj_Description"] as GameObject).transform.localPosition = new Vector3(-250, -15);
            }

            ui["Label_Price"] = CoreDataManager.EnergyMallInfo[realIndex].price;
            (ui["Obj_Get"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
            // onClick was cleared first because the row object is reused for other indexes. _id
            // captures this row's index for the click handler.
            int _id = realIndex;
            ui["Btn_Get"] = new EventDelegate(() => { GetManual(_id); });

            // Only priceType 1 or 2 sets an icon; other types keep the icon left from the row's
            // previous use.
            if (CoreDataManager.EnergyMallInfo[realIndex].priceType == 1)
            {
                ui["Icon_Price"] = "icon_common_gold";
            }
            if (CoreDataManager.EnergyMallInfo[realIndex].priceType == 2)
            {
                ui["Icon_Price"] = "icon_common_power";
            }
        }
    }

    /// <summary>
    /// 元宝兑换体力
    /// </summary>
    private void GetManual(int _index)
    {
        // The index is looked up at click time, so the id sent is the one EnergyMallInfo holds at
        // that moment.
        MallMessageHandler.SendBuyItem(CoreDataManager.EnergyMallInfo[_index].id);
    }
}
