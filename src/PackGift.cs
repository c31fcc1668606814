/*
 * Builds a gift-pack shop panel under the UI Root that pages through the packs in
 * CoreDataManager.Instance.PackgeInfoCanBuy. ShowUp activates the panel and runs Init. Init picks
 * the buy, close and finger visuals from SDKSwitch flags, springs the view back to x = 0 and
 * refreshes the UIWrapContent, whose GiftInit callback fills each cell. The left and right buttons
 * move the spring target by 1000 units and store its absolute x in currPage. BuyGift turns
 * currPage into a list index with ReturnCurrIndex and starts payment, and BuyFGiftSucced re-runs
 * Init and refreshes the main bottom bar when it is showing.
 */
using UnityEngine;

public class PackGift
{
    GameObject m_ThisObj;
    UIItemManager m_uiItemManager;

    /// <summary>
    /// Item manager of the cell most recently filled by GiftInit; each call overwrites it.
    /// </summary>
    UIItemManager manager;

    UIWrapContent wrapContent;

    public bool IsInThisView;

    public UIScrollView packGiftScroll;

    /// <summary>
    /// Holds the absolute x of the spring target, not a page number: after two right clicks from 0
    /// it holds 2000. ReturnCurrIndex converts it to a list index.
    /// </summary>
    int currPage;



    public PackGift()
    {
        GameObject childUI = Resources.Load<GameObject>("UI/Mainscene/PackGiftUI");
        // NGUITools.AddChild instantiates the prefab under the scene's UI Root, so each
        // construction creates a separate panel.
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), childUI);
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();

        m_uiItemManager["Btn_Close"] = new EventDelegate(() =>
        {
            Hide();
        });
        m_uiItemManager["Btn_Buy"] = new EventDelegate(() =>
        {
            BuyGift();
        });

        // The grid and scroll view are looked up once here; Init relies on wrapContent being set.
        wrapContent = (m_uiItemManager["Obj_Grid"] as GameObject).GetComponent<UIWrapContent>();
        packGiftScroll = (m_uiItemManager["Obj_ScrollView"] as GameObject).GetComponent<UIScrollView>();

        // Left adds 1000 to the spring target x and right subtracts 1000; see ChangeGift.
        m_uiItemManager["Btn_Left"] = new EventDelegate(() =>
        {
            ChangeGift(false);
        });
        m_uiItemManager["Btn_Right"] = new EventDelegate(() =>
        {
            ChangeGift(true);
        });
    }

    public void ShowUp()
    {
        IsInThisView = true;
        m_ThisObj.SetActive(true);
        // Init runs on every show, so the panel reopens at x = 0 with visuals matching the current
        // SDKSwitch values.
        Init();
    }

    public void Hide()
    {
        IsInThisView = false;
        m_ThisObj.SetActive(false);
    }


    private void Init()
    {
        (m_uiItemManager["Obj_Finger"] as GameObject).SetActive(false);

        // Any flag value other than the ones listed falls back to the same look as value 1: the
        // buy label, the common close sprite and a hidden finger.
        if (SDKSwitch.Instance.GiftPackgeIsShowBuy == 1)
        {
            m_uiItemManager["Sprite_BuyBtn"] = "btn_cm_green_xl_word_buy";
        }
        else if (SDKSwitch.Instance.GiftPackgeIsShowBuy == 2)
        {
            m_uiItemManager["Sprite_BuyBtn"] = "btn_cm_green_xl_word_receive";
        }
        else
        {
            m_uiItemManager["Sprite_BuyBtn"] = "btn_cm_green_xl_word_buy";
        }

        if (SDKSwitch.Instance.GiftPackgeNoticed == 2)
        {
            // MakePixelPerfect resizes the close sprite to the native size of the sprite just
            // assigned.
            m_uiItemManager["Sprite_CloseBtn"] = "btn_cm_close";
            (m_uiItemManager["Obj_CloseBtn"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();
        }
        else if (SDKSwitch.Instance.GiftPackgeNoticed == 1)
        {
            m_uiItemManager["Sprite_CloseBtn"] = "btn_common_close";
            (m_uiItemManager["Obj_CloseBtn"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();
        }
        else
        {
            m_uiItemManager["Sprite_CloseBtn"] = "btn_common_close";
            (m_uiItemManager["Obj_CloseBtn"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();
        }


        if (SDKSwitch.Instance.GiftPackgeShowFinger == 1)
        {
            (m_uiItemManager["Obj_Finger"] as GameObject).SetActive(false);
        }
        else if (SDKSwitch.Instance.GiftPackgeShowFinger == 2)
        {
            (m_uiItemManager["Obj_Finger"] as GameObject).SetActive(true);
        }
        else
        {
            (m_uiItemManager["Obj_Finger"] as GameObject).SetActive(false);
        }

        // Springs the gift view back to the origin with strength 8. ChangeGift and GiftInit read
        // the target x back from this SpringPanel, so afterwards they derive page 0.
        SpringPanel.Begin(m_uiItemManager["Obj_GiftView"] as GameObject, new Vector3(0, 0), 8);

        wrapContent.SortBasedOnScrollMovement();
        wrapContent.MaxIndex = CoreDataManager.Instance.PackgeInfoCanBuy.Count - 1;
        wrapContent.MaxIndex = 0;
        // The handler is attached only while onInitializeItem is still null. Later Inits call
        // WrapContent to refill the existing cells instead, because adding it on every Init would
        // run GiftInit several times per cell.
        if (wrapContent.onInitializeItem == null)
        {
            wrapContent.mFirstTime = true;
            wrapContent.onInitializeItem += GiftInit;
        }
        else
        {
            wrapContent.mFirstTime = true;
            wrapContent.WrapContent();
        }
    }

    private void ChangeGift(bool _flag)
    {
        // Reads the spring target rather than the live position, so quick repeated clicks still
        // land on multiples of 1000: from 0, right then right gives -2000.
        float targetx = (m_uiItemManager["Obj_GiftView"] as GameObject).GetComponent<SpringPanel>().target.x + (_flag ? -1000 : 1000);
        SpringPanel.Begin(m_uiItemManager["Obj_GiftView"] as GameObject, new Vector3(targetx, 0), 8);
        // The sign is dropped, so -2000 and 2000 both give currPage 2000 and map to the same
        // index.
        currPage = (int)Mathf.Abs((m_uiItemManager["Obj_GiftView"] as GameObject).GetComponent<SpringPanel>().target.x);
    }

    /// <summary>
    /// Called by UIWrapContent for each cell it fills. realIndex is folded into the list by
    /// magnitude, because the sign is dropped before the modulo. With 3 packs, realIndex 4 gives 1
    /// and -5 gives 2. PackgeInfoCanBuy must not be empty, or the modulo throws.
    /// </summary>
    void GiftInit(GameObject obj, int wrapIndx, int realIndex)
    {
        // 计算realIndex在几轮中的序号
        int indx = realIndex < 0 ? -realIndex % CoreDataManager.Instance.PackgeInfoCanBuy.Count : realIndex % CoreDataManager.Instance.PackgeInfoCanBuy.Count;
        obj.SetActive(true);
        manager = obj.GetComponent<UIItemManager>();

        // The icon path is built from pack id to mall info, then to its packIcon resource id and
        // that resource's name, under UI/2DSprite/. The price image uses the same path plus
        // _price.
        string giftSpriteName = "UI/2DSprite/" + CoreStaticDataManager.instance.GetResourceById
            (CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.Instance.PackgeInfoCanBuy[indx].id).packIcon).str_ResourceName;

        manager["Sprite_Icon"] = Resources.Load<Sprite>(giftSpriteName);

        // Every branch loads the price sprite; only flag value 2 hides the price object.
        if (SDKSwitch.Instance.HideGiftPackgePrice == 1)
        {
            (manager["Obj_Price"] as GameObject).SetActive(true);
            manager["Sprite_Price"] = Resources.Load<Sprite>(giftSpriteName + "_price");
        }
        else if (SDKSwitch.Instance.HideGiftPackgePrice == 2)
        {
            (manager["Obj_Price"] as GameObject).SetActive(false);
            manager["Sprite_Price"] = Resources.Load<Sprite>(giftSpriteName + "_price");
        }
        else
        {
            (manager["Obj_Price"] as GameObject).SetActive(true);
            manager["Sprite_Price"] = Resources.Load<Sprite>(giftSpriteName + "_price");
        }

        int giftIndex = CoreDataManager.Instance.PackgeInfoCanBuy[indx].id;

        // Recomputed from the spring target as in ChangeGift, so currPage also matches after a
        // refill.
        currPage = (int)Mathf.Abs((m_uiItemManager["Obj_GiftView"] as GameObject).GetComponent<SpringPanel>().target.x);
    }

    void BuyGift()
    {
        UIManager.GetUI<MaskViewManager>().ShowUp();
        // Pays for the pack at the index ReturnCurrIndex derives from currPage.
        IAPController.instance.Pay(CoreDataManager.Instance.PackgeInfoCanBuy[(ReturnCurrIndex(currPage))].id, null, null);
    }

    /// <summary>
    /// Converts an absolute x offset into a list index at 1000 units per page, snapping to the
    /// nearer page within 50 units. With 3 packs: 1960 gives 2, 2030 gives 2, 1500 truncates to 1,
    /// and 2980 rounds up to 3, which wraps to 0. A remainder of exactly 950 or 50 truncates. The
    /// last two branches compute the same value.
    /// </summary>
    public int ReturnCurrIndex(int _num)
    {
        int count = CoreDataManager.Instance.PackgeInfoCanBuy.Count;

        if (_num % 1000 > 950)
        {
            int i1 = (int)(_num * 0.001) + 1;
            return i1 % count;
        }
        else if (_num % 1000 < 50)
        {
            int i2 = (int)(_num * 0.001);
            return i2 % count;
        }
        else
        {
            return (int)(_num * 0.001) % count;
        }
    }

    public void BuyFGiftSucced()
    {
        // Init springs back to x = 0 and, since the handler is already attached, refills the cells
        // through WrapContent.
        Init();
        if (UIManager.isContian<MainSceneBottomUI>() && UIManager.GetUI<MainSceneBottomUI>().isInThisView)
        {
            UIManager.GetUI<MainSceneBottomUI>().Init();
        }
    }
}
