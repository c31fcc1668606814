/*
 * Builds the main scene's bottom panel from a prefab under "UI Root", wires its buttons and drag
 * events to handlers, and shows the current hero as a 3D model under RoleModPa. The constructor
 * picks CurrRole from CoreDataManager.SelectedRoleData or the first OwnedRoles entry. ShowUp may
 * pop a gift offer and requests mall info, then calls Init, which rebuilds OwnedRoles, redraws the
 * model through ShowRoleMod and plays the button entry animations once per visit. Hide runs
 * ReSetUI, which clears isInThisView and destroys the button effects so the next ShowUp replays
 * them. roleIndex is shared by the arrow buttons, swipes and Buy; it indexes OwnedRoles, where
 * owned heroes (nonzero id) come before locked ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainSceneBottomUI
{
    /// <summary>
    /// Set by Init when the entry animations start and cleared by ReSetUI; while true, ShowUp
    /// returns after its first two steps.
    /// </summary>
    public bool isInThisView = false;
    private bool needShowMod = false;
    /// <summary>
    /// When true, the next Init moves roleIndex to the last owned hero through CheckIndex and then
    /// clears this flag.
    /// </summary>
    public bool CheckRole = false;
    private GameObject m_ThisObj;
    private UIItemManager m_UIItemManager;
    //待解锁提示页
    private GameObject noticeObj;
    //左上商店
    private GameObject StoreBtnObj;
    //右上英雄
    private GameObject heroBtnObj;
    //开始按钮
    private GameObject StartBtnObj;
    //闯关
    private GameObject BattleBtnObj;
    private GameObject BattleBtnEffPa;
    //无尽
    private GameObject StartBtnEffPa;
    //当前角色
    public RoleData CurrRole;
    //当前角色MOD
    RoleCtrl CurrRoleCtrl;
    AudioSource audioSource;
    //当前拥有角色
    int roleIndex;
    /// <summary>
    /// Swipe threshold in screen pixels, fixed when the object is built; the division is on
    /// integers, so a 1000-pixel-wide screen gives 83, not 83.33.
    /// </summary>
    float m_Distance = Screen.width / 12;
    float StartPos_X;
    float OverPos_X;
    /// <summary>
    /// roleIndex of the last model whose intro was played; starting at -1 makes the first
    /// ShowRoleMod always play the intro animation and sound.
    /// </summary>
    int lastIndex = -1;
    public List<S2C_RoleBagData> OwnedRoles;
    public GameObject RoleModPa;
    /// <summary>
    /// Rest positions of the four buttons, captured in the constructor and passed to the entry
    /// animations as their end points.
    /// </summary>
    Vector3 BtnLObjPos;
    Vector3 BackBtnObjPos;
    Vector3 BattleBtnObjPos;
    Vector3 StartBtnObjPos;
    public GameObject StartBtn;
    public GameObject EndlessFinger;
    IEnumerator ie01 = null;
    /// <summary>
    /// Lets a single drag change the hero at most once; StartDrag resets it.
    /// </summary>
    bool isSlide = false;
    /// <summary>
    /// CurrRole falls back to OwnedRoles[0] when no role is selected or the selected one has id 0,
    /// so RoleBack.rolesBack must hold at least one entry.
    /// </summary>
    public MainSceneBottomUI()
    {
        OwnedRoles = ReturnOwnedRole();
        if (CoreDataManager.SelectedRoleData != null)
        {
            if (CoreDataManager.SelectedRoleData.id != 0)
            {
                CurrRole = CoreDataManager.SelectedRoleData; 
            }
            else
                CurrRole = new RoleData(OwnedRoles[0]);
        }
        else
            CurrRole = new RoleData(OwnedRoles[0]);
        // Matches CurrRole by roleId; if nothing matches the index stays 0.
        roleIndex = ReturnIndex();
        RoleModPa = GameObject.Find("RoleModPa");
        GameObject uiroot = GameObject.Find("UI Root");
        m_ThisObj = NGUITools.AddChild(uiroot, Resources.Load<GameObject>("UI/Mainscene/MainSceneBottomUI"));
        m_UIItemManager = m_ThisObj.GetComponent<UIItemManager>();
        StoreBtnObj = m_UIItemManager["Obj_StoreBtn"] as GameObject;
        heroBtnObj = m_UIItemManager["Obj_HeroBtn"] as GameObject;
        StartBtnObj = m_UIItemManager["Obj_StartBtn"] as GameObject;
        BattleBtnObj = m_UIItemManager["Obj_BattleBtn"] as GameObject;
        BattleBtnEffPa = m_UIItemManager["Obj_BattlePa"] as GameObject;
        StartBtnEffPa = m_UIItemManager["Obj_StartPa"] as GameObject;
        StartBtn = m_UIItemManager["Obj_Start"] as GameObject;
        noticeObj = m_UIItemManager["Obj_Notice"] as GameObject;
        EndlessFinger = m_UIItemManager["Obj_EndlessFinger"] as GameObject;

        m_UIItemManager["Btn_Store"] = new EventDelegate( () =>
        {
            Store();
        });

        // Btn_Battle runs Start() and Btn_Start runs Battle(), so the handler names do not match
        // the button keys.
        m_UIItemManager["Btn_Battle"] = new EventDelegate(() =>
        {
            Start();
        });

        m_UIItemManager["Btn_Heros"] = new EventDelegate(() =>
        {
            Heros();
        });

        m_UIItemManager["Btn_Start"] = new EventDelegate(() =>
        {
            // Stops every coroutine running on the main camera component before Battle switches
            // views.
            GameManager.instance.mainCamera.StopAllCoroutines();
            Battle();
        });

        // StartDrag records where the drag began; OnDrag fires while dragging and compares the
        // current x against that start.
        m_UIItemManager["StartDrag"] = new EventDelegate(() =>
        {
            StartDrag();
        });

        m_UIItemManager["OnDrag"] = new EventDelegate(() =>
        {
            OverDrag();
        });

        m_UIItemManager["Btn_ClickHero"] = new EventDelegate(() =>
        {
            ClickRole();
        });

        m_UIItemManager["Btn_Left"] = new EventDelegate(() =>
        {
            LastCharacter();
        });

        m_UIItemManager["Btn_Right"] = new EventDelegate(() =>
        {
            NextCharacter();
        });

        m_UIItemManager["Btn_Unlock"] = new EventDelegate(() =>
        {
            Buy();
        });

        // Scene object created only to host the AudioSource that ShowRoleMod plays hero intro
        // sounds through.
        GameObject soundObj = new GameObject("Sound_" + "Hero");
        audioSource = soundObj.AddComponent<AudioSource>();

        BtnLObjPos = StoreBtnObj.transform.localPosition;
        BackBtnObjPos = heroBtnObj.transform.localPosition;
        BattleBtnObjPos = BattleBtnObj.transform.localPosition;
        StartBtnObjPos = StartBtnObj.transform.localPosition;
    }

    public void ShowUp()
    {
        UIManager.UpdateLastView<MainSceneBottomUI>();
        needShowMod = true;
        if (isInThisView)
            return;

        GameManager.instance.mainCamera.ResetMainSenceCamera();

        // The gift popup is considered only when fewer popups than plays have been shown, this is
        // the first login of the session and the package list is not empty.
        if (CoreDataManager.Instance.PopPackShowCount < CoreDataManager.Instance.GamePlayTimes 
            && CoreDataManager.Instance.IsFirstLogin == 1 //当前登录是这次启动后第一次登录游戏
            && CoreDataManager.Instance.PackgeIdRandomLst.Count > 0)
        {
            // Integer Range excludes its maximum, so r is 1 to 99 and InGamePop works as a
            // percentage; with InGamePop 30, 30 of the 99 values show the popup.
            int r = UnityEngine.Random.Range(1, 100);
            if (r <= SDKSwitch.Instance.InGamePop && CoreDataManager.Instance.PackgeIdRandomLst.Count > 0)
            {
                int rIndex = UnityEngine.Random.Range(0, CoreDataManager.Instance.PackgeIdRandomLst.Count);
                UIManager.GetUI<PopPackGift>().ShowUp(CoreDataManager.Instance.PackgeIdRandomLst[rIndex],null);   //弹出礼包
            }
        }
        // These mall info requests go out on every fresh ShowUp.
        MallMessageHandler.GetMonthCardInfo();
        MallMessageHandler.GetPowerACInfo();
        MallMessageHandler.GetRMBACInfo();
        MallMessageHandler.GetECACInfo();

        m_ThisObj.SetActive(true);
        UIManager.GetUI<MainSceneTopUI>().CtrlFloatBtsShow(true);
        Init();
    }

    /// <summary>
    /// Hiding always resets state, so the next ShowUp plays the entry animations again.
    /// </summary>
    public void Hide()
    {
        UIManager.GetUI<MainSceneTopUI>().CtrlFloatBtsShow(false);
        m_ThisObj.SetActive(false);
        ReSetUI();
    }

    public void Init()
    {
        EndlessFinger.SetActive(false);
        // The level-up guide needs stars on starGet[1] and the endless guide stars on starGet[2];
        // each runs only while its guide flag is false.
        if (!Guidance.instance.LevelUpGuide && CoreDataManager.PlayerInfoData.starGet[1] != null && CoreDataManager.PlayerInfoData.starGet[1].star > 0)
        {
            Guidance.instance.GuideToLevelUp();
        }

        if (!Guidance.instance.EndlessBattleGuide && CoreDataManager.PlayerInfoData.starGet[2] != null && CoreDataManager.PlayerInfoData.starGet[2].star > 0)
        {
            Guidance.instance.GuideToEndless();
            EndlessFinger.SetActive(true);
        }

        noticeObj.SetActive(false);
        // Rebuilt each time because roles may have been bought since the last call; roleIndex must
        // still be below OwnedRoles.Count when used below.
        OwnedRoles = ReturnOwnedRole();
        if (CheckRole)
        {
            roleIndex = CheckIndex();
            CheckRole = false;
        }
        CurrRole = new RoleData( OwnedRoles[roleIndex]);
        
        ShowRoleMod();
        // Lets the top bar animate any counters that changed, including fighting force after
        // SelectedRoleData was updated in ShowRoleMod.
        UIManager.GetUI<MainSceneTopUI>().ReInitLabel();
        // The button slide-ins and pipe effects run once per visit; hero switches call Init again
        // but skip this block.
        if (!isInThisView)
        {
            isInThisView = true;
            UIAnimationManager.Instance.UIEffect_001(StoreBtnObj, heroBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700,-850,0), new Vector3(700, -850, 0),0);
            UIAnimationManager.Instance.UIEffect_002(BattleBtnObj, BattleBtnObjPos, BattleBtnEffPa, new Vector3(0, -1000, 0),0.0f);
            UIAnimationManager.Instance.UIEffect_003(StartBtnObj, StartBtnObjPos, StartBtnEffPa, new Vector3(0, -1000, 0), 0.2f);
            //两个按钮特效
            m_UIItemManager.StartCoroutine(UIAnimationManager.Instance.UIEffect_006(BattleBtnEffPa, new Vector3(-220, -60, 0), new Vector3(220, -60, 0), UIAnimationManager.PipeType._01, 10, 0.4f));
            m_UIItemManager.StartCoroutine(UIAnimationManager.Instance.UIEffect_006(StartBtnEffPa, new Vector3(-270, -130, 0), new Vector3(270, -130, 0), UIAnimationManager.PipeType._03, 0.7f));
            m_UIItemManager.StartCoroutine(UIAnimationManager.Instance.UIEffect_006(StartBtnEffPa, new Vector3(-300, -140, 0), new Vector3(300, -140, 0), UIAnimationManager.PipeType._02, 0.8f));
        }
    }

    public void ReSetUI()
    {
        isInThisView = false;
        CheckRole = false;
        UIAnimationManager.Instance.DestoryEffObj(BattleBtnEffPa);
        UIAnimationManager.Instance.DestoryEffObj(StartBtnEffPa);
    }

    public void Store()
    {
        Hide();

        UIManager.GetUI<MainStoreUI>().ShowUp();
    }

    /// <summary>
    /// During guidance this goes straight to MarketViewUI; otherwise a locked hero (id 0) is sent
    /// to the unlock screen instead of the stage map.
    /// </summary>
    public void Battle()
    {
        if (Guidance.instance.IsInGuidance)
        {
            Hide();
            UIManager.GetUI<MarketViewUI>().ShowUp(); 
        }
        else
        {
            if (CurrRole.id == 0)
            {
                Buy();
            }
            else
            {
                UIManager.HideAllUI();
                UIManager.GetUI<BattleMapUI>().ShowUp(); 
            }
        }
    }

    public void Heros()
    {
        Hide();
        UIManager.GetUI<RoleInfoUI>().ShowUp();
    }

    /// <summary>
    /// Needs an owned hero and at least one star on starGet[2]; otherwise it sends the player to
    /// unlock or shows a warning that cannot be closed.
    /// </summary>
    public void Start()
    {
        if (CurrRole.id == 0)
        {
            Buy();
            return;
        }

        if (CoreDataManager.PlayerInfoData.starGet[2] == null || CoreDataManager.PlayerInfoData.starGet[2].star == 0)
        {
            UIManager.GetUI<WarnManager>().ShowUpNoClose("剧情关卡第三关完成后开放", (EventDelegate)null);
            return;
        }

        ChatManager.instance.ShowChat(15, null);

        if (Guidance.instance.IsInGuidance)
        {
            // Entry 0 of the guidance or endless battle table becomes the pending BattleData
            // before the market view opens.
            CoreDataManager.Instance.BattleData = CoreStaticDataManager.instance.m_dicStaticGuidanceBattleData[0];
        }
        else
        {
            CoreDataManager.Instance.BattleData = CoreStaticDataManager.instance.m_dicStaticEndlessBattleData[0];
        }
         
        Hide();
        UIManager.GetUI<MarketViewUI>().ShowUp();
    }

    /// <summary>
    /// The last match wins, though roleIds are expected to be distinct.
    /// </summary>
    int ReturnIndex()
    {
        int index = 0;
        for (int i = 0; i < OwnedRoles.Count; i++)
        {
            if (CurrRole.roleId == OwnedRoles[i].roleId)
                index = i;
        }

        return index;
    }

    void CurrRoleNotBuy()
    {
        // The notice starts at y 480 and slides to 640 over 0.4 seconds, then hides; clearing
        // onFinished first keeps repeated calls from stacking hide handlers.
        noticeObj.transform.localPosition = new Vector3(0, 480, 0);
        noticeObj.SetActive(true);
        TweenPosition tp = TweenPosition.Begin(noticeObj, 0.4f, new Vector3(0, 640, 0));
        tp.onFinished.Clear();
        tp.AddOnFinished(() =>
            {
                noticeObj.SetActive(false);
            });
    }

    //解锁角色
    void Buy()
    {
        // roleIndex is an OwnedRoles index and is handed to RoleInfoUI as the hero to open.
        Hide();
        UIManager.GetUI<RoleInfoUI>().ShowUpById(roleIndex);
    }

    void StartDrag()
    {
        StartPos_X = UICamera.lastEventPosition.x;
        isSlide = false;
    }

    /// <summary>
    /// Example with m_Distance 90: a drag from x 100 to x 195 moves 95 pixels right, so the
    /// previous hero is shown; dragging left by 90 or more shows the next one.
    /// </summary>
    void OverDrag()
    {
        if(isSlide)
        {
            return;
        }
        OverPos_X = UICamera.lastEventPosition.x;
        if(OverPos_X-StartPos_X>= m_Distance)
        {
            isSlide = true;
            StartPos_X = OverPos_X;
            LastCharacter();
            return;
        }
        if(StartPos_X - OverPos_X >= m_Distance)
        {
            isSlide = true;
            StartPos_X = OverPos_X;
            NextCharacter();
            return;
        }
    }

    /// <summary>
    /// Wraps with rolesBack.Length, which equals OwnedRoles.Count because ReturnOwnedRole copies
    /// every entry; with 4 roles, index 3 goes to 0. Init then redraws the model.
    /// </summary>
    void NextCharacter()
    {
        if (OwnedRoles.Count == 1)
        {
            return;
        }

        if (roleIndex == CoreDataManager.RoleBack.rolesBack.Length - 1)
            roleIndex = 0;
        else
            roleIndex++;
        
        CurrRole = new RoleData(OwnedRoles[roleIndex]);
        Init();
    }

    /// <summary>
    /// Mirrors NextCharacter; with 4 roles, index 0 wraps to 3.
    /// </summary>
    void LastCharacter()
    {
        if (OwnedRoles.Count == 1)
        {
            return;
        }
        if (roleIndex == 0)
            roleIndex = CoreDataManager.RoleBack.rolesBack.Length - 1;
        else
            roleIndex--;
        
        CurrRole = new RoleData(OwnedRoles[roleIndex]);
        Init();
    }

    /// <summary>
    /// Clears effects under RoleModPa and moves it to z -13; an owned hero becomes the selected
    /// role and hides the unlock object, while a locked one shows it.
    /// </summary>
    void ShowRoleMod()
    {
        UIAnimationManager.Instance.DestoryEffObj(RoleModPa);
        
        RoleModPa.transform.position = new Vector3(0, 0, -13);
        if(CurrRole.id != 0)
        {
            CoreDataManager.SelectedRoleData = CurrRole;
            (m_UIItemManager["Obj_Unlock"]as GameObject).SetActive(false);
        }
        else
        {
            (m_UIItemManager["Obj_Unlock"] as GameObject).SetActive(true);
        }
        RoleModPa.SetActive(true);
        // The model prefab name comes from the resource entry for the hero's modId.
        string strRoleModName = CoreStaticDataManager.instance.GetResourceById(CurrRole.staticData.modId).str_ResourceName;

        // The old model is destroyed before the new one is added, so RoleModPa holds one hero
        // model.
        if (CurrRoleCtrl != null)
        {
            UnityEngine.Object.Destroy(CurrRoleCtrl.gameObject);
        }

        CurrRoleCtrl = NGUITools.AddChild(RoleModPa, ( ResourcesManager.GetResoure<RoleCtrl>(ResourcesType.Role, strRoleModName) as RoleCtrl).gameObject).GetComponent<RoleCtrl>();
        CurrRoleCtrl.dustEffect.Stop();
        // Returning to the same hero just loops the idle animation; a new roleIndex plays the
        // intro sound and intro animation once, then falls back to idle.
        if (lastIndex == roleIndex)
        {
            CurrRoleCtrl.animCtrl.AnimPlay(CoreStaticDataManager.instance.GetRoleByID(CurrRole.roleId).idleActId, 1.0f, WrapMode.Loop);
        }
        else
        {
            needShowMod = false;
            lastIndex = roleIndex;
            SoundManager.instance.PlaySound(CoreStaticDataManager.instance.GetRoleByID(CurrRole.roleId).intoAudioID, audioSource);
            CurrRoleCtrl.animCtrl.AnimPlayOnce(CoreStaticDataManager.instance.GetRoleByID(CurrRole.roleId).sceneIntoACTID, () =>
                {
                    CurrRoleCtrl.animCtrl.AnimPlay(CoreStaticDataManager.instance.GetRoleByID(CurrRole.roleId).idleActId, 1.0f, WrapMode.Loop);
                });
        }
    }

    /// <summary>
    /// Raycasts from the main camera at the last UI touch and reacts only to hits on RoleModPa's
    /// layer.
    /// </summary>
    void ClickRole()
    {
        RaycastHit hit;
        if( Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(UICamera.lastEventPosition.x, UICamera.lastEventPosition.y, 20)), out hit))
        {
            if (hit.collider.gameObject.layer != RoleModPa.layer)
            {
                return;
            }
            // Stops the model's running animation coroutines before the click animation, which
            // then returns to the idle loop.
            CurrRoleCtrl.animCtrl.StopAllCoroutines();
            CurrRoleCtrl.animCtrl.AnimPlayOnce(CoreStaticDataManager.instance.GetRoleByID(CurrRole.roleId).clickACTID, () =>
            {
                CurrRoleCtrl.animCtrl.AnimPlay(CoreStaticDataManager.instance.GetRoleByID(CurrRole.roleId).idleActId, 1.0f, WrapMode.Loop);
            });
        }
    }

    /// <summary>
    /// Two passes keep source order within each group; ids [0,5,0,7] give [5,7,0,0], and the result
    /// always has rolesBack.Length entries.
    /// </summary>
    List<S2C_RoleBagData> ReturnOwnedRole()
    {
        List<S2C_RoleBagData> roles = new List<S2C_RoleBagData>();
        foreach (var item in CoreDataManager.RoleBack.rolesBack)
        {
            if (item.id != 0)
            {
                roles.Add(item);
            }
        }

        foreach (var item in CoreDataManager.RoleBack.rolesBack)
        {
            if (item.id == 0)
            {
                roles.Add(item);
            }
		}

        return roles;
    }

    /// <summary>
    /// Points roleIndex and CurrRole at the bought role without redrawing; SelectedRoleData is
    /// updated unless BattleData.id is 4, and no match leaves them unchanged.
    /// </summary>
    public void BuyPackRole(int _roleId)
    {
        OwnedRoles = ReturnOwnedRole();
        for (int i = 0; i < OwnedRoles.Count; i++)
        {
            if (OwnedRoles[i].roleId == _roleId)
            {
                roleIndex = i;
                CurrRole = new RoleData(OwnedRoles[roleIndex]);
                if (CoreDataManager.Instance.BattleData.id != 4)
                {
                    CoreDataManager.SelectedRoleData = CurrRole; 
                }
                return;
            }
        }
    }

    /// <summary>
    /// Returns the OwnedRoles position of the last owned hero; with none owned it keeps roleIndex.
    /// </summary>
    int CheckIndex()
    {
        // Example: OwnedRoles ids [5,7,0] give 1; with ids [0,0] roleIndex is returned unchanged.
        int index = roleIndex;
        int j = 0;
        foreach (var item in OwnedRoles)
        {
            if (item.id != 0)
            {
                index = j;
            }
            j++;
        }

        return index;
    }
}
