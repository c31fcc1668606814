/*
 * Runs the pre-battle buff shop: a scrolling list of entries from CoreDataManager.BuffMallInfo, a
 * random-buff slot, and a confirm button that starts the battle. IsInThisView guards ShowUp and
 * Hide. Init fills the list through UIWrapContent, which calls MarketInitialize for each visible
 * slot, and plays the entrance effects. Buy buttons call GetBuff, which sends a purchase message;
 * BuyBuffSucced and BuyRandomBuffSucced then refresh held counts through SetItemCount. ReadyGame
 * checks power, may show a gift pack first, and ends in StartGame, which snapshots the held buffs
 * and sends the game start request.
 */
using System.Collections.Generic;
using UnityEngine;

public class MarketViewUI
{   
    /// <summary>
    /// Set in Init and cleared in ResetUI; ShowUp returns early while it is true and Hide returns
    /// early while it is false, so each takes effect only once per cycle.
    /// </summary>
    public bool IsInThisView;

    GameObject m_ThisObj;
    UIItemManager m_UIItemManager;

    GameObject MainViewObj;
    GameObject GridObj;
    UIWrapContent WrapContent;
    public StaticBattleSceneData BattleData;

    GameObject MainPageEffPa;
    GameObject BackBtnObj;
    GameObject BtnLObj;
    GameObject SureBtnObj;
    GameObject SureBtnEffPa;
    List<string> BuffLst = new List<string>();
    /// <summary>
    /// Taken from BuffMallInfo's length once in the constructor and used as the list length
    /// afterwards, so a later change in that length is not reflected.
    /// </summary>
    int count;

    Vector3 BtnLObjPos;
    Vector3 BackBtnObjPos;
    Vector3 SureBtnObjPos;

    Vector3 RandomObjPos;
    public GameObject RandomBufObj;

    public GameObject SureObj;

    /// <summary>
    /// When true, the next initialization of entry 40001 keeps the click handlers on its Obj_Get
    /// and then clears this flag; otherwise those handlers are removed.
    /// </summary>
    public bool IsInGuidance;

    public MarketViewUI()
    {
        GameObject t_GameObject = Resources.Load<GameObject>("UI/Mainscene/MarketViewUI");
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), t_GameObject);
        m_UIItemManager = m_ThisObj.GetComponent<UIItemManager>();

        MainViewObj = m_UIItemManager["Obj_MainView"] as GameObject;
        GridObj = m_UIItemManager["Obj_Grid"] as GameObject;

        MainPageEffPa = m_UIItemManager["Obj_MainPageEff"] as GameObject;
        BackBtnObj = m_UIItemManager["Obj_BackBtn"] as GameObject;
        BtnLObj = m_UIItemManager["Obj_BtnL"] as GameObject;

        SureBtnObj = m_UIItemManager["Obj_SureBtn"] as GameObject;
        SureBtnEffPa = m_UIItemManager["Obj_SureBtnEffPa"] as GameObject;

        SureObj = m_UIItemManager["Obj_Sure"] as GameObject;

        WrapContent = GridObj.GetComponent<UIWrapContent>();
        m_UIItemManager["Btn_Back"] = new EventDelegate(delegate
        {
            // A battle data type of 1 returns to BattleDetailInfoUI; anything else, including no
            // battle data, clears the last view record and returns to the main bottom UI. This
            // page hides afterwards in both cases.
            if (CoreDataManager.Instance.BattleData != null && CoreDataManager.Instance.BattleData.type == 1)
            {
                UIManager.GetUI<BattleDetailInfoUI>().ShowUp();
            }
            else
            {
                UIManager.ClearLastView();
                UIManager.GetUI<MainSceneBottomUI>().ShowUp();
            }
            Hide();
        });
        m_UIItemManager["Btn_Bag"] = new EventDelegate(delegate
        {
            Hide();
            GameManager.instance.mainCamera.ResetMainSenceCamera();
            UIManager.GetUI<BagUI>().ShowUp();
        });
        m_UIItemManager["Btn_Sure"] = new EventDelegate(delegate
        {
            ReadyGame();
        });
        count = CoreDataManager.BuffMallInfo.Length;


        BtnLObjPos = BtnLObj.transform.localPosition;
        BackBtnObjPos = BackBtnObj.transform.localPosition;
        SureBtnObjPos = SureBtnObj.transform.localPosition;
    }

    public void ShowUp()
    {
        if (IsInThisView)
        {
            return;
        }

        UIManager.GetUI<MainSceneTopUI>().ShowUp();
        m_ThisObj.SetActive(true);
        Init();
    }

    public void Hide()
    {
        if (!IsInThisView)
        {
            return;
        }

        m_ThisObj.SetActive(false);
        ResetUI();
    }

    void Init()
    {
        BuffLst = new List<string>();
        m_UIItemManager["Label_Random"] = (CoreDataManager.RandomBuff == null) ? string.Empty : CoreStaticDataManager.instance.GetSkillInfoByID(CoreDataManager.RandomBuff.buffId).str_skillIntroduce;
        WrapContent.SortBasedOnScrollMovement();
        // Highest slot index the wrap content may fill, e.g. 6 mall entries give indices 0 to 5.
        WrapContent.MaxIndex = count - 1;
        // MarketInitialize is subscribed only on the first Init; later calls re-run the wrap over
        // the existing slots, and mFirstTime is set beforehand in both paths.
        if (WrapContent.onInitializeItem == null)
        {
            WrapContent.mFirstTime = true;
            WrapContent.onInitializeItem += MarketInitialize;
        }
        else
        {
            WrapContent.mFirstTime = true;
            WrapContent.WrapContent();
        }


        if (!IsInThisView)
        {
            IsInThisView = true;
            SpringPanel.Begin(MainViewObj, new Vector3(0f, 0f), 8f);
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700f, -850, 0f), new Vector3(700f, -850, 0), 0f);
            UIAnimationManager.Instance.UIEffect_004(MainPageEffPa, "战前商店");
            UIAnimationManager.Instance.UIEffect_003(SureBtnObj, SureBtnObjPos,SureBtnEffPa, new Vector3(0,-1000f,0),0f);
            m_UIItemManager.StartCoroutine(UIAnimationManager.Instance.UIEffect_006(SureBtnEffPa,new Vector3(-160f,-190f,0),new Vector3(160f,-190f,0),new Vector3(-160f,-1000f,0),new Vector3(160f,-1000f,0),UIAnimationManager.PipeType._01, 0.3f));
        }
    }

    void ResetUI()
    {
        IsInThisView = false;
        UIAnimationManager.Instance.DestoryEffObj(MainPageEffPa);
        UIAnimationManager.Instance.DestoryEffObj(SureBtnEffPa);
    }

    void MarketInitialize(GameObject obj, int wrapIndx, int realIndex)
    {
        // Slots past the last entry are destroyed, not just hidden; with 6 entries a realIndex of
        // 6 or more removes that slot object.
        if (realIndex > count - 1)
        {
            UnityEngine.Object.Destroy(obj);
            return;
        }

        obj.SetActive(true);
        UIItemManager t_UIItemManager = obj.GetComponent<UIItemManager>();
        t_UIItemManager["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.BuffMallInfo[realIndex].id).iconId).str_ResourceName;
        t_UIItemManager["Label_Description"] = CoreDataManager.Instance.ReturnMallDescriptiong(CoreDataManager.BuffMallInfo[realIndex].id);
        t_UIItemManager["Label_Title"] = CoreDataManager.Instance.ReturnMallTitle(CoreDataManager.BuffMallInfo[realIndex].id);
        // Shows the held-count badge when the player owns at least one of the buff named by the
        // entry's parameter1; ReturnBufCount yields 0 when none is held.
        if (ReturnBufCount(CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.BuffMallInfo[realIndex].id).parameter1) > 0)
        {
            (t_UIItemManager["Obj_Mark"] as GameObject).SetActive(true);
            t_UIItemManager["Label_Count"] = ReturnBufCount(CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.BuffMallInfo[realIndex].id).parameter1);
        }
        else
        {
            (t_UIItemManager["Obj_Mark"] as GameObject).SetActive(false);
        }

        // With an empty title the description sits at y 10, otherwise at y -15.
        if (CoreDataManager.Instance.ReturnMallTitle(CoreDataManager.BuffMallInfo[realIndex].id) == string.Empty)
        {
            (t_UIItemManager["Obj_Description"] as GameObject).transform.localPosition = new Vector3(-250f, 10, 0f);
        }
        else
        {
            (t_UIItemManager["Obj_Description"] as GameObject).transform.localPosition = new Vector3(-250f, -15f, 0f);
        }

        t_UIItemManager["Label_Price"] = CoreDataManager.BuffMallInfo[realIndex].price;
      
        // Only price types 1 and 2 set the price icon; any other type leaves whatever sprite the
        // recycled slot last showed.
        if (CoreDataManager.BuffMallInfo[realIndex].priceType == 1)
        {
            t_UIItemManager["Icon_Price"] = "icon_common_gold";
        }
        if (CoreDataManager.BuffMallInfo[realIndex].priceType == 2)
        {
            t_UIItemManager["Icon_Price"] = "icon_common_power";
        }

        int _id = CoreDataManager.BuffMallInfo[realIndex].id;
        // Entry 40001 stores its Obj_Get as RandomBufObj and keeps its click handlers only while
        // IsInGuidance is set; every other entry has them cleared.
        if (_id == 40001)
        {
            RandomBufObj = t_UIItemManager["Obj_Get"] as GameObject;
            if (IsInGuidance)
            {
                IsInGuidance = false;
            }
            else
            {
                (t_UIItemManager["Obj_Get"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
            }
        }
        else
        {
            (t_UIItemManager["Obj_Get"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        }
        t_UIItemManager["Btn_Get"] = new EventDelegate(delegate { GetBuff(obj, _id); });
    }

    public void GetBuff(GameObject obj, int _id)
    {

        // During guidance no message is sent; the random-buff success flow runs directly for
        // whichever entry was pressed.
        if (Guidance.instance.IsInGuidance)
        {
            BuyRandomBuffSucced();
            return;
        }
        UIItemManager t_UIItemManager = obj.GetComponent<UIItemManager>();
        if (_id == 40001)
        {
            // World position of the pressed button, used by BuyRandomBuffSucced as the start point
            // of the flying effect.
            RandomObjPos = (t_UIItemManager["Obj_Get"] as GameObject).transform.position;
            MallMessageHandler.SendBuyRandomBuff(_id);
        }
        else
        {
            MallMessageHandler.SendBuyBuff(_id);
        }
    }

    public void ReadyGame()
    {
        // Guidance battles use the first static guidance battle data and skip the power check, the
        // gift pack and the start request, going straight to the energy effect.
        if (Guidance.instance.IsInGuidance)
        {
            CoreDataManager.Instance.BattleData = CoreStaticDataManager.instance.m_dicStaticGuidanceBattleData[0];
            StartGameSucces();
        }
        else
        {
            // Below 5 power the game does not start; the warning's action hides every UI, reopens
            // the top bar and the energy view, and resets the main scene camera.
            if (CoreDataManager.PlayerInfoData.power < 5)
            {
                UIManager.GetUI<WarnManager>().ShowUpNoClose("体力不足，请前往充值体力",new EventDelegate(
                    delegate
                    {
                        UIManager.HideAllUI();
                        UIManager.GetUI<MainSceneTopUI>().ShowUp();
                        UIManager.GetUI<EnergyViewUI>().ShowUp();
                        GameManager.instance.mainCamera.ResetMainSenceCamera();
                    })
                );
                return;
            }

            // Unity's integer Random.Range excludes the maximum, so the roll is 1 to 99; with
            // InGamePop at 30, rolls 1 to 30 show a pack, provided PackgeIdRandomLst holds any
            // ids.
            int t_PopRate = UnityEngine.Random.Range(1, 100);
            if (t_PopRate <= SDKSwitch.Instance.InGamePop && CoreDataManager.Instance.PackgeIdRandomLst.Count > 0)
            {

                int t_Ran = UnityEngine.Random.Range(0, CoreDataManager.Instance.PackgeIdRandomLst.Count);
                int t_PackageGiftID = CoreDataManager.Instance.PackgeIdRandomLst[t_Ran];

                // All three callbacks end in StartGame; the second first buys a role for package
                // ids 50004 and 50003, so the game starts whichever callback PopPackGift invokes.
                UIManager.GetUI<PopPackGift>().ShowUpAction(t_PackageGiftID, () =>
                {
                    StartGame();
                },
                () =>
                {
                    //购买角色
                    if (t_PackageGiftID == 50004)
                    {
                        UIManager.GetUI<MainSceneBottomUI>().BuyPackRole(10301);
                    }
                    else if (t_PackageGiftID == 50003)
                    {
                        UIManager.GetUI<MainSceneBottomUI>().BuyPackRole(10401);
                    }

                    StartGame();
                },
                () =>
                {
                    StartGame();
                });
            }
            else
            {
                StartGame();
            }
        }
    }

    private void StartGame()
    {
        SoundManager.instance.PlaySound(120009);
        UIManager.GetUI<MaskViewManager>().ShowUp();

        //传递给游戏中的buff信息
        CoreDataManager.InGameBufLst = new BuffInfo[CoreDataManager.BuffLst.buffs.Count];
        // Copies the held buffs into a new array sized to their count, so InGameBufLst keeps the
        // current list of entries even if the list itself later changes.
        CoreDataManager.BuffLst.buffs.CopyTo(CoreDataManager.InGameBufLst);

        BattleData = CoreDataManager.Instance.BattleData;
        GameMessageHandler.SendGameStart(BattleData.id);
    }

    public void StartGameSucces()
    {
        // The coroutine is hosted on this page's UIItemManager, so Unity stops it if this page's
        // object is deactivated before it finishes.
        m_UIItemManager.StartCoroutine(UIManager.GetUI<MainSceneTopUI>().EnergyFlyEff());
    }

    /// <summary>
    /// Linear scan of the held buffs; returns the number of the first entry whose buffId matches,
    /// or 0 when the list is null or has no match.
    /// </summary>
    private int ReturnBufCount(int _id)
    {
        if (CoreDataManager.BuffLst.buffs == null)
        {
            return 0;
        }
        for (int i = 0; i < CoreDataManager.BuffLst.buffs.Count; i++)
        {
            if (_id == CoreDataManager.BuffLst.buffs[i].buffId)
            {
                return CoreDataManager.BuffLst.buffs[i].number;
            }
        }
        return 0;
    }

    public void BuyBuffSucced()
    {
        // Re-initializes the list slots with SetItemCount, which refreshes only the held-count
        // badges and leaves icons, prices and buttons as they are.
        UIWrapContentExtension.ReInitDelegate(WrapContent, SetItemCount);
    }

    /// <summary>
    /// Updates only Obj_Mark and Label_Count, using the same parameter1 lookup as MarketInitialize.
    /// </summary>
    public void SetItemCount(GameObject obj, int wrapIndx, int realIndex)
    {
        UIItemManager t_UIItemManager = obj.GetComponent<UIItemManager>();
        if (ReturnBufCount(CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.BuffMallInfo[realIndex].id).parameter1) > 0)
        {
            (t_UIItemManager["Obj_Mark"] as GameObject).SetActive(true);
            t_UIItemManager["Label_Count"] = ReturnBufCount(CoreStaticDataManager.instance.GetMallInfoByID(CoreDataManager.BuffMallInfo[realIndex].id).parameter1);
        }
        else
        {
            (t_UIItemManager["Obj_Mark"] as GameObject).SetActive(false);
        }
    }

    //购买随机buff成功
    public void BuyRandomBuffSucced()
    {
        // Both branches fly effect 59006 from the stored button position to Obj_Random over 0.35
        // seconds, then replace it with effect 59007 there and show Obj_RandomBg.
        if (Guidance.instance.IsInGuidance)
        {
            EffectCtrl flyEffect = EffectManager.instance.GetEffect(59006).gameObject.GetComponent<EffectCtrl>();
            flyEffect.transform.parent = GameObject.Find("UI Root").transform;
            flyEffect.transform.position = RandomObjPos;
            flyEffect.PlayEffect();
            m_UIItemManager.StartCoroutine(Map.instance.UIGameobjectCurveMove(flyEffect.gameObject, (m_UIItemManager["Obj_Random"] as GameObject).transform.position, 0.35f, () =>
            {
                flyEffect.DestroySelf();
                EffectCtrl aEffect = EffectManager.instance.GetEffect(59007).gameObject.GetComponent<EffectCtrl>();
                aEffect.transform.parent = GameObject.Find("UI Root").transform;
                aEffect.transform.localPosition = (m_UIItemManager["Obj_Random"] as GameObject).transform.localPosition;
                aEffect.PlayEffect();

                (m_UIItemManager["Obj_RandomBg"] as GameObject).SetActive(true);
                // The guidance branch shows the fixed skill 90001 text and returns before
                // refreshing the list counts.
                m_UIItemManager["Label_Random"] = CoreStaticDataManager.instance.GetSkillInfoByID(90001).str_skillIntroduce;
            }));
            return;
        }
        else
        {
            EffectCtrl flyEffect = EffectManager.instance.GetEffect(59006).gameObject.GetComponent<EffectCtrl>();
            flyEffect.transform.parent = GameObject.Find("UI Root").transform;
            flyEffect.transform.position = RandomObjPos;
            flyEffect.PlayEffect();
            m_UIItemManager.StartCoroutine(Map.instance.UIGameobjectCurveMove(flyEffect.gameObject, (m_UIItemManager["Obj_Random"] as GameObject).transform.position, 0.35f, () =>
            {
                flyEffect.DestroySelf();
                EffectCtrl aEffect = EffectManager.instance.GetEffect(59007).gameObject.GetComponent<EffectCtrl>();
                aEffect.transform.parent = GameObject.Find("UI Root").transform;
                aEffect.transform.localPosition = (m_UIItemManager["Obj_Random"] as GameObject).transform.localPosition;
                aEffect.PlayEffect();

                (m_UIItemManager["Obj_RandomBg"] as GameObject).SetActive(true);
                // The label is filled only when the flight ends, from the current RandomBuff, or
                // left empty if there is none.
                m_UIItemManager["Label_Random"] = (CoreDataManager.RandomBuff == null) ? string.Empty : CoreStaticDataManager.instance.GetSkillInfoByID(CoreDataManager.RandomBuff.buffId).str_skillIntroduce;
            }));
        }
        UIWrapContentExtension.ReInitDelegate(WrapContent, SetItemCount);
    }

    void BtnDown()
    {

    }

}
