/*
 * Builds the coin mall screen from a prefab under the NGUI UI Root, fills a recycling scroll list
 * from CoreDataManager.CoinMallInfo and sends a buy request when an item's button is pressed. The
 * constructor caches child objects and wires the Back and Bag buttons. ShowUp activates the object
 * and runs Init, which resets the scroll, sets the list's last index and either registers
 * CoinInitialize or forces a refill. Hide deactivates the object and calls ResetUI, which clears
 * isCloseUIEff so the next ShowUp replays the entry animations.
 */
using UnityEngine;

public class CoinViewUI
{
    private GameObject m_ThisObj;
    private UIItemManager m_UIItemManager;

    private GameObject MainViewObj;
    private GameObject GridObj;
    private GameObject MainPageEffPa;
    private GameObject BackBtnObj;
    private GameObject BtnLObj;
    private GameObject GearEffPa;
    private UIWrapContent WrapContent;
    //==int
    private int count = 0;
    //==bool
    private bool isCloseUIEff = false;
    //==Vector
    private Vector3 BtnLObjPos = Vector3.zero;
    /// <summary>
    /// This and BtnLObjPos hold the two bottom buttons' original local positions, captured at the
    /// end of the constructor and passed to the entry animation as the positions to return to.
    /// </summary>
    private Vector3 BackBtnObjPos = Vector3.zero;

    public CoinViewUI()
    {
        GameObject ob = Resources.Load<GameObject>("UI/Mainscene/CoinViewUI");
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), ob);

        m_UIItemManager = m_ThisObj.GetComponent<UIItemManager>();

        MainViewObj = m_UIItemManager["Obj_MainView"] as GameObject;
        GridObj = m_UIItemManager["Obj_Grid"] as GameObject;
        MainPageEffPa = m_UIItemManager["Obj_MainPageEffPa"] as GameObject;
        BackBtnObj = m_UIItemManager["Obj_BackBtn"] as GameObject;
        BtnLObj = m_UIItemManager["Obj_BtnL"] as GameObject;
        GearEffPa = m_UIItemManager["Obj_GearEffPa"] as GameObject;

        WrapContent = GridObj.GetComponent<UIWrapContent>();

        // Back hides this view first, then returns to the previously recorded view if UIManager
        // marks one; otherwise it clears that record and opens the main store.
        m_UIItemManager["Btn_Back"] = new EventDelegate(() =>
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

        m_UIItemManager["Btn_Bag"] = new EventDelegate(() =>
        {
            UIManager.GetUI<BagUI>().ShowUp();
            this.Hide();
        });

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
        count = CoreDataManager.CoinMallInfo.Length;
        WrapContent.SortBasedOnScrollMovement();
        // MaxIndex is never below 1: with 0 or 1 mall entries it is 1, and with 5 it is 4.
        // CoinInitialize hides any row whose index is past count - 1, so an empty list shows no
        // rows.
        WrapContent.MaxIndex = count <= 1 ? 1: (count - 1);
        // The handler is added only while onInitializeItem is null, which is the first show. Later
        // shows call WrapContent to refill the rows with the current CoinMallInfo, so
        // CoinInitialize is not subscribed twice.
        if (WrapContent.onInitializeItem == null)
        {
            WrapContent.mFirstTime = true;
            WrapContent.onInitializeItem += CoinInitialize;
        }
        else
        {
            WrapContent.mFirstTime = true;
            WrapContent.WrapContent();
        }

        // isCloseUIEff stays true until Hide resets it, so calling ShowUp again while open does
        // not replay the button slide, title and gear effects.
        if (!isCloseUIEff)
        {
            isCloseUIEff = true;
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700, -850, 0), new Vector3(700, -850, 0), 0.0f);
            UIAnimationManager.Instance.UIEffect_004(MainPageEffPa, "金 币");
            UIAnimationManager.Instance.UIEffect_005(GearEffPa, new Vector3(0, -1000, 0), 0.0f);
        }
    }

    /// <summary>
    /// Hands both effect parents to DestoryEffObj and lowers the flag, so Init starts the effects
    /// again on the next show.
    /// </summary>
    private void ResetUI()
    {
        isCloseUIEff = false;
        UIAnimationManager.Instance.DestoryEffObj(GearEffPa);
        UIAnimationManager.Instance.DestoryEffObj(MainPageEffPa);
    }

    /// <summary>
    /// 初始化商品显示
    /// </summary>
    private void CoinInitialize(GameObject obj, int wrapIndx, int realIndex)
    {
        // realIndex is the data index behind the recycled row obj. Rows past the end of
        // CoinMallInfo are hidden rather than filled.
        if (realIndex > count - 1)
        {
            obj.SetActive(false);
            return;
        }
        obj.SetActive(true);
        UIItemManager ui = obj.GetComponent<UIItemManager>();
        ui["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.CoinMallInfo[realIndex].id).iconId).str_ResourceName;

        ui["Label_Description"] = CoreDataManager.Instance.ReturnMallDescriptiong(CoreDataManager.CoinMallInfo[realIndex].id);
        ui["Label_Title"] = CoreDataManager.Instance.ReturnMallTitle(CoreDataManager.CoinMallInfo[realIndex].id);

        // The description block sits at y 10 when the item's title is empty and at y -15 when it
        // has one, both at x -250.
        if (CoreDataManager.Instance.ReturnMallTitle(CoreDataManager.CoinMallInfo[realIndex].id) == string.Empty)
        {
            (ui["Obj_Description"] as GameObject).transform.localPosition = new Vector3(-250, 10);
        }
        else
        {
            (ui["Obj_Description"] as GameObject).transform.localPosition = new Vector3(-250, -15);
        }

        (ui["Obj_Get"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        // The old onClick list was just cleared because rows are recycled; without that a row
        // would keep the previous item's buy handler. _index copies realIndex so the closure keeps
        // this row's value.
        int _index = realIndex;
        ui["Btn_Get"] = new EventDelegate(() => { GetCoin(_index); });

        ui["Label_Price"] = CoreDataManager.CoinMallInfo[realIndex].price;
        // Only priceType 1 or 2 sets the price icon; any other value leaves whatever icon the
        // recycled row showed before.
        if (CoreDataManager.CoinMallInfo[realIndex].priceType == 1)
        {
            ui["Icon_Price"] = "icon_common_gold";
        }
        if (CoreDataManager.CoinMallInfo[realIndex].priceType == 2)
        {
            ui["Icon_Price"] = "icon_common_power";
        }
    }

    /// <summary>
    /// 钻石兑换金币
    /// </summary>
    private void GetCoin(int _index)
    {
        // Only the mall item id is sent, read at click time, so _index must still be valid in
        // CoinMallInfo when the button is pressed.
        MallMessageHandler.SendBuyItem(CoreDataManager.CoinMallInfo[_index].id);
    }
}
