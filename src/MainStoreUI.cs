/*
 * Instantiates the store page from a prefab under the UI Root and runs its show and hide cycle.
 * The constructor caches child objects through UIItemManager, binds each button to a delegate that
 * hides this page and shows another UI from UIManager, and records the two button positions.
 * ShowUp activates the page and lets Init play the entrance effects once per showing. Hide
 * deactivates it, and ResetUI clears the flag and the spawned effect children so the next ShowUp
 * replays them.
 */
using UnityEngine;

public class MainStoreUI
{
    bool isCloseUIEff;

    GameObject m_ThisObj;

    UIItemManager m_uiItemManager;
    GameObject BackBtnObj;
    GameObject BtnLObj;
    GameObject MainPageEffPa;
    GameObject GearEffPa;

    Vector3 BtnLObjPos;
    Vector3 BackBtnObjPos;

    public MainStoreUI()
    {
        GameObject t_GameObject = Resources.Load<GameObject>("UI/Mainscene/MainStoreUI");
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), t_GameObject);
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();

        BackBtnObj = m_uiItemManager["Obj_BackBtn"] as GameObject;
        BtnLObj = m_uiItemManager["Obj_LBtn"] as GameObject;
        MainPageEffPa = m_uiItemManager["Obj_MainPageEffPa"] as GameObject;
        GearEffPa = m_uiItemManager["Obj_GearEffPa"] as GameObject;

        m_uiItemManager["Btn_Back"] = new EventDelegate(delegate
        {
            Hide();
            UIManager.GetUI<MainSceneBottomUI>().ShowUp();
        });
        m_uiItemManager["Btn_Bag"] = new EventDelegate(delegate
        {
            UIManager.GetUI<BagUI>().ShowUp();
            Hide();
        });
        m_uiItemManager["Btn_Recharge"] = new EventDelegate(delegate
        {
            RechargeView();
        });
        m_uiItemManager["Btn_Manual"] = new EventDelegate(delegate
        {
            ManualView();
        });
        m_uiItemManager["Btn_Coin"] = new EventDelegate(delegate
        {
            CoinView();
        });

        // Read before any effect has moved the buttons, then passed to UIEffect_001 on every Init.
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

    void Init()
    {
        if (!isCloseUIEff)
        {
            isCloseUIEff = true;
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700f, -850, 0f), new Vector3(700f, -850, 0), 0f);
            UIAnimationManager.Instance.UIEffect_004(MainPageEffPa, "商 城");
            UIAnimationManager.Instance.UIEffect_005(GearEffPa,new Vector3(0f, -1000f, 0f), 0.2f);
        }
    }

    void ResetUI()
    {
        isCloseUIEff = false;

        // Unity defers destruction to the end of the frame, so DetachChildren also unparents the
        // children at once and both parents are empty if the page is shown again in the same
        // frame.
        NGUITools.DestroyChildren(MainPageEffPa.transform);
        MainPageEffPa.transform.DetachChildren();

        NGUITools.DestroyChildren(GearEffPa.transform);
        GearEffPa.transform.DetachChildren();
    }

    void RechargeView()
    {
        Hide();
        UIManager.GetUI<RechargeViewUI>().ShowUp();  
    }
    void ManualView()
    {
        Hide();
        UIManager.GetUI<EnergyViewUI>().ShowUp();   
    }
    void CoinView()
    {
        Hide();
        UIManager.GetUI<CoinViewUI>().ShowUp();
    }
}
