/*
 * Shows a purchase popup for one mall id, built from a prefab under the UI Root. ShowUp or
 * ShowUpAction stores the id and callbacks, activates the view and runs Init, which sets sprites
 * from SDKSwitch flags and loads the pack icon and price image. The buy button shows a mask and
 * starts payment through IAPController. BuySuccess runs the buy callback, refreshes the bottom bar
 * and role info views if they are showing, then hides the popup. Hide runs the close callback
 * once, unless a purchase path has cleared it.
 */
using UnityEngine;
using System;

public class PopPackGift
{
    GameObject m_ThisObj;
    UIItemManager m_uiItemManager;
    /// <summary>
    /// 礼包的mallInfo
    /// </summary>
    public int MallInfo;

    public bool IsInThisView;

    /// <summary>
    /// Hide runs this once and then clears it; the purchase paths null it so that a buy does not
    /// also trigger it.
    /// </summary>
    System.Action onHideAction;

    /// <summary>
    /// BuySuccess runs buyAction. notBuyAction runs from the first callback BuyKitty passes to Pay.
    /// Every show and every Hide clears both.
    /// </summary>
    System.Action buyAction;
    System.Action notBuyAction;
    public PopPackGift()
    {
        GameObject childUI = Resources.Load<GameObject>("UI/Other/PopPackGiftUI");
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), childUI);
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();

        m_uiItemManager["Btn_Close"] = new EventDelegate(() =>
        {
            Hide();
        });
        m_uiItemManager["Btn_Buy"] = new EventDelegate(() =>
        {
            BuyKitty();
        });

        if(MainScene.instance.isGetKitty)
        {
            Hide();
        }
    }

    // 设置关闭页面时的回调
    public void ShowUp(int _mallId, System.Action _action = null)
    {
        IsInThisView = true;
        // All three callbacks are cleared first so none carry over from an earlier showing;
        // through ShowUp, buyAction and notBuyAction stay null.
        onHideAction = null;
        buyAction = null;
        notBuyAction = null;
        if (_action != null)
            onHideAction = _action;
        // Set before Init, which loads the icon for this id.
        MallInfo = _mallId;
        m_ThisObj.SetActive(true);
        Init();
    }

    public void ShowUpAction(int _mallId, System.Action _action = null, System.Action _buyAction = null, System.Action _notBuyAction = null)
    {
        IsInThisView = true;
        onHideAction = null;
        buyAction = null;
        notBuyAction = null;
        if (_action != null)
            onHideAction = _action;

        if (_buyAction != null)
            buyAction = _buyAction;

        if (_notBuyAction != null)
            notBuyAction = _notBuyAction;

        MallInfo = _mallId;
        m_ThisObj.SetActive(true);
        Init();
    }

    public void Hide()
    {
        // The guard makes repeated calls no-ops, so the close callback fires at most once per
        // showing.
        if (!IsInThisView)
        {
            return;
        }
        IsInThisView = false;
        m_ThisObj.SetActive(false);
        buyAction = null;
        notBuyAction = null;
        // The close callback runs after the view is hidden and the buy callbacks are cleared.
        if (onHideAction != null)
        {
            onHideAction();
            onHideAction = null;
        }
    }


    private void Init()
    {
        (m_uiItemManager["Obj_Finger"] as GameObject).SetActive(false);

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

        // Values other than 1 and 2 use the same close sprite as value 1; MakePixelPerfect then
        // fits the sprite to its native size.
        if (SDKSwitch.Instance.GiftPackgeNoticed == 2)
        {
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

        // Same lookup chain as PackGift's cells: mall info to packIcon resource to name, here for
        // MallInfo.
        string giftSpriteName = "UI/2DSprite/" + CoreStaticDataManager.instance.GetResourceById
            (CoreStaticDataManager.instance.GetMallInfoByID(MallInfo).packIcon).str_ResourceName;

        m_uiItemManager["Sprite_Icon"] = Resources.Load<Sprite>(giftSpriteName);

        // Only value 2 hides the price object; the price sprite is loaded in every case.
        if (SDKSwitch.Instance.HideGiftPackgePrice == 1)
        {
            (m_uiItemManager["Obj_Price"] as GameObject).SetActive(true);
            m_uiItemManager["Sprite_Price"] = Resources.Load<Sprite>(giftSpriteName + "_price");
        }
        else if (SDKSwitch.Instance.HideGiftPackgePrice == 2)
        {
            (m_uiItemManager["Obj_Price"] as GameObject).SetActive(false);
            m_uiItemManager["Sprite_Price"] = Resources.Load<Sprite>(giftSpriteName + "_price");
        }
        else
        {
            (m_uiItemManager["Obj_Price"] as GameObject).SetActive(true);
            m_uiItemManager["Sprite_Price"] = Resources.Load<Sprite>(giftSpriteName + "_price");
        }
    }

    void BuyKitty()
    {
        UIManager.GetUI<MaskViewManager>().ShowUp();
        // With a notBuyAction, the first callback clears onHideAction before running notBuyAction,
        // so a later Hide will not also run the close callback.
        if (notBuyAction != null)
        {
            IAPController.instance.Pay(MallInfo, () =>
            {
                onHideAction = null;
                notBuyAction();
                notBuyAction = null;
            }, null);
        }
        else
            IAPController.instance.Pay(MallInfo, null, null);
    }
    public void BuySuccess()
    {
        // onHideAction is cleared before buyAction runs, so the Hide at the end skips the close
        // callback. With no buyAction, the close callback still runs from that Hide.
        if (buyAction != null)
        {
            onHideAction = null;
            buyAction();
            buyAction = null;
        }

        if(UIManager.isContian<MainSceneBottomUI>() && UIManager.GetUI<MainSceneBottomUI>().isInThisView)
        {
            UIManager.GetUI<MainSceneBottomUI>().Init();
        }
        if (UIManager.isContian<RoleInfoUI>() && UIManager.GetUI<RoleInfoUI>().IsInThisView)
        {
            UIManager.GetUI<RoleInfoUI>().Init();
        }
        // Hide runs after the refreshes and also clears any notBuyAction left by BuyKitty.
        Hide();
    }
}
