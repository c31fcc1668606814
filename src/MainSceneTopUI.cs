/*
 * Builds the main scene's top bar under "UI Root", wires its recharge and feature buttons, and
 * keeps the level, name, fighting force, power, coin and energy labels. Init writes the labels
 * straight from CoreDataManager and caches those values through InitData. ReInitLabel later
 * compares the cache with current data, animates each changed label through its NumberChangeEff
 * and re-caches. IsInThisView together with the object's active state gates these animations and
 * RecoveryEnergy. EnergyFlyEff is a coroutine that flies an icon off screen and then starts the
 * game.
 */
using UnityEngine;
using System.Collections;

public class MainSceneTopUI
{
    /// <summary>
    /// Public alias of m_UIItemManager for other views.
    /// </summary>
    public UIItemManager ItemManager;
    public bool IsInThisView = false;
    public GameObject TaskFingerObj;
    GameObject m_ThisObj;
    UIItemManager m_UIItemManager;
    GameObject m_folatBtns;//右侧三个按钮
    public GameObject TaskBtnObj;
    /// <summary>
    /// Each effect is bound to one label key and animates it from orginNum to tarNum.
    /// </summary>
    NumberChangeEff m_coinNumEff;
    NumberChangeEff m_powerNumEff;
    NumberChangeEff m_maxPowerRumEff;
    NumberChangeEff m_energyCanNumEff;
    NumberChangeEff m_fightForceNumEff;
    public GameObject ClickEffPa;
    /// <summary>
    /// Values last written by InitData; ReInitLabel uses them as the baseline to detect changes.
    /// m_Level is always 0.
    /// </summary>
    int m_Level;
    int m_FightingForce;
    int m_Manual;
    int m_MaxManual;
    int m_Coin;
    int m_Energy;
    public MainSceneTopUI()
    {
        GameObject uiroot = GameObject.Find("UI Root");
        GameObject template = Resources.Load<GameObject>("UI/Mainscene/MainSceneTopUI");
        m_ThisObj = NGUITools.AddChild(uiroot, template);
        m_UIItemManager = m_ThisObj.GetComponent<UIItemManager>();
        ItemManager = m_UIItemManager;

        m_folatBtns = m_UIItemManager["Obj_FloatBtns"] as GameObject;
        ClickEffPa = m_UIItemManager["Obj_ClickEffPa"] as GameObject;
        TaskFingerObj = m_UIItemManager["Obj_TaskFinger"] as GameObject;
        TaskBtnObj = m_UIItemManager["Obj_TaskBtn"] as GameObject;

        m_UIItemManager["Btn_ManualRecharge"] = new EventDelegate(() =>
        {
            RechargeManual();
        });
        m_UIItemManager["Btn_CoinRecharge"] = new EventDelegate(() =>
        {
            RechargeCoin();
        });
        m_UIItemManager["Btn_EnergyRecharge"] = new EventDelegate(() =>
        {
            RechargeEnergy();
        });

        m_UIItemManager["Btn_SignIn"] = new EventDelegate(() =>
        {
            BtnSignIn();
        });
        m_UIItemManager["Btn_Gift"] = new EventDelegate(() =>
        {
            BtnGift();
        });
        m_UIItemManager["Btn_Task"] = new EventDelegate(() =>
        {
            // Task info is requested from the server before the task view opens.
            TaskMessageHandler.SendGetTaskInfo();
            BtnTask();
        });
        m_UIItemManager["Btn_Activity"] = new EventDelegate(() =>
        {
            BtnActivity();
        });
        
        m_UIItemManager["Btn_Setting"] = new EventDelegate(() =>
        {
            BtnSetting();
        });
        m_UIItemManager["Btn_MoreGame"] = new EventDelegate(() =>
        {
            IAPController.instance.ShowMoreGame();
        });
        m_UIItemManager["Btn_Bag"] = new EventDelegate(() =>
        {
            BtnBag();
        });
        m_UIItemManager["Btn_Complain"] = new EventDelegate(() =>
        {
            BtnComplain();
        });

        m_coinNumEff = new NumberChangeEff(m_UIItemManager, "Label_Coin");
        m_powerNumEff = new NumberChangeEff(m_UIItemManager, "Label_Manual");
        m_maxPowerRumEff = new NumberChangeEff(m_UIItemManager, "Label_MaxManual");
        m_energyCanNumEff = new NumberChangeEff(m_UIItemManager, "Label_Energy");
        m_fightForceNumEff = new NumberChangeEff(m_UIItemManager, "Label_FightingForce");
    }

    /// <summary>
    /// The flag keeps repeated calls from running Init again while the bar is shown.
    /// </summary>
    public void ShowUp()
    {
        if (IsInThisView)
            return;

        IsInThisView = true;
        m_ThisObj.SetActive(true);
        Init();
    }

    public void Hide()
    {
        if (!IsInThisView)
            return;

        IsInThisView = false;
        m_ThisObj.SetActive(false);
    }

    public void Init()
    {
        // Level is always written as 0 and the experience fill as 0.8; SelectedRoleData must not
        // be null here.
        m_UIItemManager["Label_Level"] = 0;
        m_UIItemManager["Label_Name"] = CoreDataManager.PlayerInfoData.nickName;
        m_UIItemManager["Label_FightingForce"] = CoreDataManager.SelectedRoleData.fightForce;
        m_UIItemManager["Label_Manual"] = CoreDataManager.PlayerInfoData.power; 
        m_UIItemManager["Label_MaxManual"] = CoreDataManager.PlayerInfoData.maxPower; 
        m_UIItemManager["Label_Coin"] = CoreDataManager.PlayerInfoData.coins; 
        m_UIItemManager["Label_Energy"] = CoreDataManager.PlayerInfoData.energyCan; 
        m_UIItemManager["FillAmt_Exp"] = 0.8f;

        TaskFingerObj.SetActive(false);
        // Caching after writing the labels keeps the baseline equal to what is on screen.
        InitData();

        // The gift count is refreshed only when package info has been received.
        if (CoreDataManager.m_packgeInfo != null)
            this.UpdateGiftCount(CoreDataManager.Instance.PackgeInfoCanBuy.Count);
    }

    void InitData()
    {
        m_Level = 0;
        m_FightingForce = CoreDataManager.SelectedRoleData.fightForce;
        m_Manual = CoreDataManager.PlayerInfoData.power;
        m_MaxManual = CoreDataManager.PlayerInfoData.maxPower;
        m_Coin = CoreDataManager.PlayerInfoData.coins;
        m_Energy = CoreDataManager.PlayerInfoData.energyCan;
    }

    void RechargeManual()
    {
        UIManager.HideSomeUI(new System.Type[] { this.GetType() });
        UIManager.GetUI<EnergyViewUI>().ShowUp();
        // Each recharge button opens its view and then resets the main scene camera.
        GameManager.instance.mainCamera.ResetMainSenceCamera();
    }

    void RechargeCoin()
    {
        UIManager.HideSomeUI(new System.Type[] { this.GetType() });
        UIManager.GetUI<CoinViewUI>().ShowUp();
        GameManager.instance.mainCamera.ResetMainSenceCamera();
    }

    void RechargeEnergy()
    {
        UIManager.HideSomeUI(new System.Type[] { this.GetType() });
        UIManager.GetUI<RechargeViewUI>().ShowUp();
        GameManager.instance.mainCamera.ResetMainSenceCamera();
    }

    /// <summary>
    /// Runs 0.6 seconds: for the first 0.3 the icon moves right 550 and up 40 linearly, then it
    /// drops 1200 per 0.3 seconds; at time 0.15 it is at start +275, +20, at 0.45 at start +550,
    /// -560.
    /// </summary>
    public IEnumerator EnergyFlyEff()
    {
        float time = 0;
        float maxTime = 0.6f;
        GameObject energyObj = m_UIItemManager["Obj_EnergyObj"] as GameObject;
        Vector3 startPos = energyObj.transform.localPosition;
        float x = startPos.x;
        float y = startPos.y;
        energyObj.SetActive(true);
        while (time < maxTime)
        {
            time += Time.deltaTime;
            if (time <= 0.3f)
            {
                x = startPos.x + time / 0.3f * 550;
                y = startPos.y + time / 0.3f * 40;
            }
            else
            {
                y = startPos.y + 40 - (time - 0.3f) / 0.3f * 1200;
            }
            energyObj.transform.localPosition = new Vector3(x, y, 0);
            yield return new WaitForFixedUpdate();
        }
        // Restoring the start position lets the next run begin from the same place.
        energyObj.SetActive(false);
        energyObj.transform.localPosition = startPos;
        UIManager.GetUI<MaskViewManager>().Hide();//屏蔽界面
        //特效控制
        UIAnimationManager.Instance.DestoryEffObj(UIManager.GetUI<MainSceneBottomUI>().RoleModPa);
        UIManager.HideAllUI();
        GameManager.instance.GameStart();

        if (Guidance.instance.IsInGuidance)
        {
            UIManager.GetUI<MaskViewManager>().ShowUp();
        }
        else
        {
            UIManager.GetUI<MaskViewManager>().Hide();
        }
    }

    /// <summary>
    /// A counter animates only while the bar is shown and active and its cached value differs; e.g.
    /// cached coins 100 and current 150 animate from 100 to 150.
    /// </summary>
    public void ReInitLabel()
    {
        if(IsInThisView&&m_Manual != CoreDataManager.PlayerInfoData.power && m_ThisObj.activeSelf)
        {
            m_powerNumEff.orginNum = m_Manual;
            m_powerNumEff.tarNum = CoreDataManager.PlayerInfoData.power;
            m_UIItemManager.StopCoroutine(NumberChangeEff.UIEffect_NumChange(m_powerNumEff));
            m_UIItemManager.StartCoroutine(NumberChangeEff.UIEffect_NumChange(m_powerNumEff));
        }
        if(IsInThisView && m_MaxManual != CoreDataManager.PlayerInfoData.maxPower && m_ThisObj.activeSelf)
        {
            m_maxPowerRumEff.orginNum = m_MaxManual;
            m_maxPowerRumEff.tarNum = CoreDataManager.PlayerInfoData.maxPower;
            m_UIItemManager.StopCoroutine(NumberChangeEff.UIEffect_NumChange(m_maxPowerRumEff));
            m_UIItemManager.StartCoroutine(NumberChangeEff.UIEffect_NumChange(m_maxPowerRumEff));
        }
        if (IsInThisView && m_Coin != CoreDataManager.PlayerInfoData.coins && m_ThisObj.activeSelf)
        {
            m_coinNumEff.orginNum = m_Coin;
            m_coinNumEff.tarNum = CoreDataManager.PlayerInfoData.coins;
            m_UIItemManager.StopCoroutine(NumberChangeEff.UIEffect_NumChange(m_coinNumEff));
            m_UIItemManager.StartCoroutine(NumberChangeEff.UIEffect_NumChange(m_coinNumEff));
        }
        if (IsInThisView && m_Energy != CoreDataManager.PlayerInfoData.energyCan && m_ThisObj.activeSelf)
        {
            m_energyCanNumEff.orginNum = m_Energy;
            m_energyCanNumEff.tarNum = CoreDataManager.PlayerInfoData.energyCan;
            m_UIItemManager.StopCoroutine(NumberChangeEff.UIEffect_NumChange(m_energyCanNumEff));
            m_UIItemManager.StartCoroutine(NumberChangeEff.UIEffect_NumChange(m_energyCanNumEff));
        }
        if (IsInThisView && m_FightingForce != CoreDataManager.SelectedRoleData.fightForce && m_ThisObj.activeSelf)
        {
            m_fightForceNumEff.orginNum = m_FightingForce;
            m_fightForceNumEff.tarNum = CoreDataManager.SelectedRoleData.fightForce;
            m_UIItemManager.StopCoroutine(NumberChangeEff.UIEffect_NumChange(m_fightForceNumEff));
            m_UIItemManager.StartCoroutine(NumberChangeEff.UIEffect_NumChange(m_fightForceNumEff));
        }

        // The cache is refreshed even when nothing was animated, so changes made while hidden skip
        // the animation; the next ShowUp's Init writes those labels directly.
        InitData();
    }

    void BtnGift()
    {
        UIManager.GetUI<PackGift>().ShowUp();
    }

    void BtnSignIn()
    {
        // The sign-in total is requested from the server before the sign-in view opens.
        PlayerMessageHandler.SendSignInTotalDays();
        UIManager.GetUI<SignInUI>().ShowUp();
    }

    /// <summary>
    /// Opening tasks, activity or the bag also hides the bottom panel; sign-in, settings, gift and
    /// complaint views open over it.
    /// </summary>
    void BtnTask()
    {
        UIManager.GetUI<TaskAndAchievementUI>().ShowUp();
        UIManager.GetUI<MainSceneBottomUI>().Hide();
    }

    void BtnActivity()
    {
        UIManager.GetUI<ActivityUI>().ShowUp();
        UIManager.GetUI<MainSceneBottomUI>().Hide();
    }

    void BtnSetting()
    {
        UIManager.GetUI<SettingUI>().ShowUp();
    }

    void BtnBag()
    {
        UIManager.GetUI<BagUI>().ShowUp();
        UIManager.GetUI<MainSceneBottomUI>().Hide();
    }

    void BtnComplain()
    {
        UIManager.GetUI<ComplainViewUI>().ShowUp();
    }

    /// <summary>
    /// Shows or hides the three right-side buttons; MainSceneBottomUI calls this from its ShowUp
    /// and Hide.
    /// </summary>
    public void CtrlFloatBtsShow(bool _flag)
    {
        m_folatBtns.SetActive(_flag);
    }

    /// <summary>
    /// Writes the number straight to the power label without animation; m_Manual is not changed, so
    /// the next ReInitLabel still compares against the earlier cached value.
    /// </summary>
    public void RecoveryEnergy(int _num)
    {
        if(IsInThisView && m_ThisObj.activeSelf)
        {
            m_UIItemManager["Label_Manual"] = _num;
        }
    }

    public void UpdateGiftCount(int _count)
    {
        // Writes the count into the package count item; Init calls this only when package info
        // exists.
        m_UIItemManager["Sprite_PackCount"] = _count;
    }
}
