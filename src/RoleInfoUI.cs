/*
 * Runs the character detail screen. The constructor builds the NGUI panel once, and after that
 * each ShowUp, role switch or success callback passes through Init. Init picks the unlock,
 * level-up or star-up sub-view for the role at roleIndex and redraws its stats, stars and 3D
 * model. roleIndex indexes the list from ReturnOwnedRole, where owned entries come before unowned
 * ones, not the raw bag array. Btn dispatches the single main button on btnType, which the
 * sub-view setup sets to Buy, LvUp, StarUp or None, and sends the matching request through
 * RoleMessageHandler. isSameRole and IsInThisView decide whether animations replay: Btn sets the
 * first, role switches and Hide clear it, and Hide also clears the second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This plain class is not a MonoBehaviour, so every StartCoroutine and StopCoroutine call goes
/// through the m_uiItemManager component on the panel. Those coroutines stop when the panel object
/// is deactivated.
/// </summary>
public class RoleInfoUI
{
    //最大星级
    const int MaxStar = 5;
    //最大神器数量
    const int MaxMaterial = 5;
    //属性个数
    const int ProptyCount = 18;
    //当前位置是否在当前界面
    public bool IsInThisView;
    //切换角色时判断是否为相同角色
    private bool isSameRole = false;
    //当前显示角色
    private RoleData CurrRole;
    /// <summary>
    /// Controller of the model instance that ShowRoleMod creates under RoleModPa. It is replaced on
    /// every Init, and the success methods play effects and animations on it, so Init must have run
    /// first.
    /// </summary>
    private RoleCtrl currRoleCtrl;
    //按钮状态
    private eBtnType btnType;
    //点击角色ICon，更改对应的角色ID
    private int roleIndex;
    //界面根节点
    private GameObject m_ThisObj;
    /// <summary>
    /// Named lookup over the panel's children. Its indexer reads objects and also writes label
    /// values, sprite names and button delegates.
    /// </summary>
    private UIItemManager m_uiItemManager;
    //UnlockView物体
    private GameObject UnlockViewObj, LevelViewObj, StarViewObj;
    /// <summary>
    /// Pointer x at the start of a drag, moved forward by OverDrag after each switch. A switch
    /// needs a horizontal move of at least m_Distance, which is Screen.width / 12 in integer math,
    /// e.g. 83 pixels on a screen 1000 wide.
    /// </summary>
    private float StartPos_X;
    private float OverPos_X;
    //滑动切换多少终止
    private float m_Distance = Screen.width / 12;
    //缩放1-5颗星子物体集合
    private GameObject[] CurrStarObjs;
    //5个星亮背景小物体集合
    private GameObject[] StarBgObjs;
    //5个星亮小物体集合
    private GameObject[] StarsObj;
    //神器UI子物体Pa
    private GameObject[] MaterialObjsPa;
    //神器UI子物体
    private GameObject[] MaterialObjs;

    //血量子物体集合
    private GameObject[] hpObjs;
    //攻击力子物体集合
    private GameObject[] atkObjs;
    //战斗力子物体集合
    private GameObject[] fightingForceObjs;
    //UIView界面
    private GameObject UnlockViewObj_BG, LevelViewObj_BG, StarViewObj_BG;
    private GameObject StarObj;
    private GameObject UnlockViewObj_InfoValue, UnlockViewObj_InfoBar;
    private GameObject MaterialsoObj;
    private GameObject MaxObj;
    //升星按钮
    private GameObject StarUpObj;
    //升级按钮
    private GameObject PriceObj;
    private GameObject LevelUpObj;
    //商店Object
    private GameObject StoreBtnEffPa, StoreBtnObj;
    //购买按钮Object
    private GameObject BuyBtnEffPa, BuyBtnObj;
    //后退按钮
    private GameObject BackBtnObj;
    //BACK按钮
    private GameObject BtnLObj;
    //一键满级按钮
    private GameObject AllLevelObj, AllLevelBtnObj;

    private GameObject AllLevelCornerObj_01, AllLevelCornerObj_02, AllLevelCornerObj_03;
    //购买礼包Obj
    private GameObject BuyGiftObj;

    //界面物体初始位置
    private Vector3 BtnLObjPos, BackBtnObjPos, StoreBtnObjPos, BuyBtnObjPos, RoleInfoView_LinePos, HP_TitlePos, FF_TitlePos, Atk_TitlePos, LvUp_TitlePos, StarUp_TitlePos, BuyView_TitlePos;

    /// <summary>
    /// Hidden on every Init and RoleInfoView, and nothing in this class shows it.
    /// </summary>
    public GameObject LvUpFinger;

    /// <summary>
    /// This field initializer runs when the object is created, before the constructor body, so
    /// MainSceneBottomUI must already be available from UIManager. The model container is shared
    /// with that UI.
    /// </summary>
    public GameObject RoleModPa = UIManager.GetUI<MainSceneBottomUI>().RoleModPa;

    //战斗力追加
    private int lastFFAdd = 0;

    //动画协程
    private IEnumerator anim_1, anim_2, anim_3, anim_5, anim_6, anim_9, anim_4;


    /// <summary>
    /// Kept so a new role can stop the previous description run before restarting it, the same
    /// pattern as the anim_ fields above.
    /// </summary>
    private System.Collections.IEnumerator anim_7, anim_8;

    /// <summary>
    /// Set by OverDrag after a switch, so one drag changes role at most once. StartDrag clears it.
    /// </summary>
    private bool isSlide;
    //能否进行升星操作
    private bool canStarUp = true;

    //按钮类型枚举
    enum eBtnType
    {
        /// <summary>
        /// None is set at level 99 and makes the main button do nothing. Buy is for an unowned
        /// role, LvUp for a normal level, and StarUp when the level has reached its star threshold.
        /// </summary>
        None,
        Buy,
        LvUp,
        StarUp
    }
    

    /// <summary>
    /// Builds the panel once. It instantiates the prefab under UI Root, caches named children,
    /// wires the button delegates and instantiates the material slots. The initial CurrRole comes
    /// from the first raw bag entry, so the bag must not be empty; Init later replaces it from the
    /// reordered list.
    /// </summary>
    public RoleInfoUI()
    {
        CurrRole = new RoleData(CoreDataManager.RoleBack.rolesBack[0]);
        roleIndex = 0;
        lastFFAdd = 0;
        GameObject rootObj = Resources.Load("UI/Mainscene/RoleInfoUI") as GameObject;
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), rootObj);
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();
        MaxObj = m_uiItemManager["Obj_MAX"] as GameObject;
        StarUpObj = m_uiItemManager["Obj_StarUp"] as GameObject;
        LevelUpObj = m_uiItemManager["Obj_LevelUp"] as GameObject;
        UnlockViewObj = m_uiItemManager["Obj_UnlockView"] as GameObject;
        LevelViewObj = m_uiItemManager["Obj_LevelUpView"] as GameObject;
        StarViewObj = m_uiItemManager["Obj_StarUpView"] as GameObject;
        StoreBtnEffPa = m_uiItemManager["Obj_StoreBtnEffPa"] as GameObject;
        StoreBtnObj = m_uiItemManager["Obj_StoreBtn"] as GameObject;
        BuyBtnObj = m_uiItemManager["Obj_BuyBtn"] as GameObject;
        BuyBtnEffPa = m_uiItemManager["Obj_BuyBtnEffPa"] as GameObject;
        BackBtnObj = m_uiItemManager["Obj_BackBtn"] as GameObject;
        BtnLObj = m_uiItemManager["Obj_BtnL"] as GameObject;
        LvUpFinger = m_uiItemManager["Obj_LvUpFinger"] as GameObject;

        UnlockViewObj_BG = m_uiItemManager["Obj_UnlockView_BG"] as GameObject;
        LevelViewObj_BG = m_uiItemManager["Obj_LevelUpView_BG"] as GameObject;
        StarViewObj_BG = m_uiItemManager["Obj_StarUpView_BG"] as GameObject;

        StarObj = m_uiItemManager["Obj_Star"] as GameObject;
        MaterialsoObj = m_uiItemManager["Obj_Materials"] as GameObject;

        UnlockViewObj_InfoValue = m_uiItemManager["Obj_InfoView_InfoValue"] as GameObject;
        UnlockViewObj_InfoBar = m_uiItemManager["Obj_InfoView_InfoBar"] as GameObject;

        AllLevelObj = m_uiItemManager["Obj_AllLevel"] as GameObject;
        AllLevelBtnObj = m_uiItemManager["Obj_BtnAllLevel"] as GameObject;
        AllLevelCornerObj_01 = m_uiItemManager["Obj_AllLevel_Corner_01"] as GameObject;
        AllLevelCornerObj_02 = m_uiItemManager["Obj_AllLevel_Corner_02"] as GameObject;
        AllLevelCornerObj_03 = m_uiItemManager["Obj_AllLevel_Corner_03"] as GameObject;

        BuyGiftObj = m_uiItemManager["Obj_BuyGift"] as GameObject;
        
        //返回按钮
        m_uiItemManager["Btn_Back01"] = new EventDelegate(() =>
        {
            Hide();
            UIManager.GetUI<MainSceneBottomUI>().CheckRole = true;
            UIManager.GetUI<MainSceneBottomUI>().ShowUp();
        });
        m_uiItemManager["Btn_Bag"] = new EventDelegate(() =>
        {
            UIManager.GetUI<BagUI>().ShowUp();
            Hide();
        });
        m_uiItemManager["Btn_Left"] = new EventDelegate(() =>
        {
            LastCharacter();
        });
        m_uiItemManager["Btn_Right"] = new EventDelegate(() =>
        {
            NextCharacter();
        });
        m_uiItemManager["Btn_Buy"] = new EventDelegate(() =>
        {
            Btn();
        });
        m_uiItemManager["Btn_AllLevel"] = new EventDelegate(() =>
        {
            AllLevelBtn();
        });
        m_uiItemManager["Btn_Store"] = new EventDelegate(() =>
        {
            UIManager.GetUI<MainStoreUI>().ShowUp();
            Hide();
        });
        // Drag start and drag move arrive through the item manager and drive the swipe switching
        // in StartDrag and OverDrag.
        m_uiItemManager["DragStart"] = new EventDelegate(() =>
        {
            StartDrag();
        });
        m_uiItemManager["OnDrag"] = new EventDelegate(() =>
        {
            OverDrag();
        });
        m_uiItemManager["Btn_ToBattle"] = new EventDelegate(() =>
        {
            Hide();
            UIManager.GetUI<BattleMapUI>().ShowUp();
        });
        //获取当前星级ObjsArray
        CurrStarObjs = new GameObject[5];
        StarBgObjs = new GameObject[5];
        StarsObj = new GameObject[5];
        //获取材料Objs
        MaterialObjsPa = new GameObject[MaxMaterial];
        MaterialObjs = new GameObject[MaxMaterial];
        //获取属性ArrayObjs
        hpObjs = new GameObject[ProptyCount];
        // Each stat bar is 18 segment objects read in index order from a named array. The whole
        // array is later handed to Effect_Ability together with a 0-1 ratio.
        for (int i = 0; i < ProptyCount; i++)
        {
            hpObjs[i] = m_uiItemManager.GetObjects("HP_Counts").GetValue(i) as GameObject;
        }
        //获取属性ArrayObjs
        atkObjs = new GameObject[ProptyCount];
        for (int i = 0; i < ProptyCount; i++)
        {
            atkObjs[i] = m_uiItemManager.GetObjects("Atk_Counts").GetValue(i) as GameObject;
        }
        //获取属性ArrayObjs
        fightingForceObjs = new GameObject[ProptyCount];
        for (int i = 0; i < ProptyCount; i++)
        {
            fightingForceObjs[i] = m_uiItemManager.GetObjects("FightingForce_Counts").GetValue(i) as GameObject;
        }
        // The three star arrays share index i, so star i's scale object, background and lit star
        // line up.
        for (int i = 0; i < MaxStar; i++)
        {
            CurrStarObjs[i] = m_uiItemManager.GetObjects("CurrStar").GetValue(i) as GameObject;
            StarBgObjs[i] = m_uiItemManager.GetObjects("StarBg").GetValue(i) as GameObject ;
            StarsObj[i] = m_uiItemManager.GetObjects("Stars").GetValue(i) as GameObject;
        }
        for (int i = 0; i < MaxMaterial; i++)
        {
            // Each material slot gets its own MaterialItem instance. StarUpView fills the slots by
            // index through their own UIItemManager.
            MaterialObjsPa[i] = (m_uiItemManager.GetObjects("Materials").GetValue(i) as GameObject);
            GameObject obj = Resources.Load("UI/Items/MaterialItem") as GameObject;
            MaterialObjs[i] = NGUITools.AddChild(MaterialObjsPa[i], obj);
        }

        // The resting local positions are captured before any animation runs. They are passed to
        // the animation calls as the end points the items return to.
        BtnLObjPos = BtnLObj.transform.localPosition;
        BackBtnObjPos = BackBtnObj.transform.localPosition;
        StoreBtnObjPos = StoreBtnObj.transform.localPosition;
        BuyBtnObjPos = BuyBtnObj.transform.localPosition;
        RoleInfoView_LinePos = (m_uiItemManager["Obj_RoleInfoView_Title"] as GameObject).transform.localPosition;
        HP_TitlePos = (m_uiItemManager["Obj_HP_Title"] as GameObject).transform.localPosition;
        Atk_TitlePos = (m_uiItemManager["Obj_Atk_Title"] as GameObject).transform.localPosition;
        FF_TitlePos = (m_uiItemManager["Obj_FF_Title"] as GameObject).transform.localPosition;
        LvUp_TitlePos = (m_uiItemManager["Obj_LvUpView_Title"] as GameObject).transform.localPosition;
        StarUp_TitlePos = (m_uiItemManager["Obj_StarUpView_Title"] as GameObject).transform.localPosition;
        BuyView_TitlePos = (m_uiItemManager["Obj_BuyView_Title"] as GameObject).transform.localPosition;
    }

	/// <summary>
	/// Normal entry point. It keeps the last roleIndex, redraws through Init, and is the only
	/// caller of the one-key max-level slide-in.
	/// </summary>
	public void ShowUp()
    {
        m_ThisObj.SetActive(true);
        Init();
        AllLevelEff();
    }

    /// <summary>
    /// Opens at an index into the ReturnOwnedRole order, then calls Btn, so the current button
    /// action (buy, level up or star up) fires immediately. Btn sets isSameRole only after Init has
    /// already run with its previous value.
    /// </summary>
    public void ShowUpById(int _index)
    {
        roleIndex = _index;
        m_ThisObj.SetActive(true);
        Init();
        Btn();
    }

    /// <summary>
    /// Clearing isSameRole makes the next Init play the sub-view animations. ResetUI clears
    /// IsInThisView, so the bottom buttons animate in again on the next show.
    /// </summary>
    public void Hide()
    {
        m_ThisObj.SetActive(false);
        isSameRole = false;
        ResetUI();
    }
    //重置UI动画
    private void ResetUI()
    {
        IsInThisView = false;
        // Clears effect objects under the two button glow parents that Init targets with
        // UIEffect_006.
        UIAnimationManager.Instance.DestoryEffObj(StoreBtnEffPa);
        UIAnimationManager.Instance.DestoryEffObj(BuyBtnEffPa);
    }
    //初始化方法
    public void Init()
    {
        LvUpFinger.SetActive(false);
        //默认显示第一张角色信息
        //索引顺序获取背包角色表，用于查看角色设置为未获得的角色在最后一位
        CurrRole = new RoleData(ReturnOwnedRole()[roleIndex]);
        if (anim_5 != null)
        {
            m_uiItemManager.StopCoroutine(anim_5);
        }
        if (anim_6 != null)
        {
            m_uiItemManager.StopCoroutine(anim_6);
        }
        //显示Role模型
        ShowRoleMod();
        //判定是否获得角色，显示不同界面 0为没获得  1为已获得
        if (!CurrRole.isGet)
        {
            // For these two role ids the gift button shows only when the player cannot afford the
            // unlock price. For every other unowned role it stays hidden.
            if (CurrRole.roleId == 10301 || CurrRole.roleId == 10401)
            {
                //判定是否能解锁
                if (EnoughToBuy())
                {
                    BuyGiftObj.SetActive(false);
                }
                else
                {
                    BuyGiftObj.SetActive(true);
                }
            }
            else
            {
                BuyGiftObj.SetActive(false);
            }
            // Unowned roles cannot be levelled, so the one-key button and all stars and star
            // backgrounds are hidden.
            AllLevelCtrl(false);
            UnlockViewObj.SetActive(true);
            LevelViewObj.SetActive(false);
            StarViewObj.SetActive(false);
            StarUpObj.SetActive(false);
            LevelUpObj.SetActive(true);
            MaxObj.SetActive(false);
            foreach (GameObject item in StarsObj)
            {
                item.SetActive(false);
            }
            foreach (GameObject item in StarBgObjs)
            {
                item.SetActive(false);
            }
            //设置解锁货币图标
            m_uiItemManager["Sprite_CurrencyIcon"] = new UIIconData().IconSpriteName(0, ((eMallType)CurrRole.priceType));
            //设置解锁界面的标题
            m_uiItemManager["Sprite_InfoView_Title"] = "img_charactor_word_unlock";
            //设置解锁价格
            m_uiItemManager["Label_Price"] = CurrRole.price;
            //设置解锁角色的显示条件
            m_uiItemManager["Label_UnlockContent"] = CurrRole.UnlockConditionLabel;
            // Btn reads this to route the main button to buying.
            btnType = eBtnType.Buy;
            //判定按钮点击后是否是更换角色，是更换角色，不运行动画效果
            if (!isSameRole)
            {
                //G播放解锁界面动画
                UIAnimationManager.Instance.Effect_RoleInfo(UnlockViewObj, m_uiItemManager["Obj_BuyView_Line"] as GameObject, m_uiItemManager["Obj_BuyView_Title"] as GameObject, BuyView_TitlePos);
            }
            else
            {
                // Same role after a button press: labels are already updated, and the view
                // animation and RoleInfoView are skipped.
                return;
            }
        }
        else
        {
            BuyGiftObj.SetActive(false);
            //等级大于99，不显示一键满级按钮
            if (CurrRole.level >= 99)
            {
                AllLevelCtrl(false);
            }
            else
            {
                AllLevelCtrl(true);
            }
            UnlockViewObj.SetActive(false);
            LevelViewObj.SetActive(true);
            StarViewObj.SetActive(false);
            //等级界面
            LevelUpView();
            //判定按钮点击后是否是更换角色，是更换角色，不运行动画效果
            if (!isSameRole)
            {
                if (anim_5 != null)
                {
                    m_uiItemManager.StopCoroutine(anim_5);
                }
                if (anim_6 != null)
                {
                    m_uiItemManager.StopCoroutine(anim_6);
                }
                //播放星星动画
                anim_5 = UIAnimationManager.Instance.Effect_ObjIn(StarsObj, CurrRole.star, true, 0.9f);
                anim_6 = UIAnimationManager.Instance.Effect_ObjIn(StarBgObjs, 5, false, 0.2f);
                m_uiItemManager.StartCoroutine(anim_5);
                m_uiItemManager.StartCoroutine(anim_6);
            }
            else
            {
                //设置星级
                for (int i = 0; i < MaxStar; i++)
                {
                    StarBgObjs[i].SetActive(true);
                    if (i < CurrRole.star)
                    {
                        StarsObj[i].SetActive(true);
                    }
                    else
                    {
                        StarsObj[i].SetActive(false);
                    }
                }
                return;
            }
        }
        //设置角色信息， Parts And Scource  And attributes
        RoleInfoView();
        // The bottom button entrance runs once per visit. IsInThisView stays true until Hide, so
        // switching roles does not replay it.
        if (!IsInThisView)
        {
            //播放动画效果
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700, -850, 0), new Vector3(700, -850, 0));
            UIAnimationManager.Instance.UIEffect_002(StoreBtnObj, StoreBtnObjPos, StoreBtnEffPa, new Vector3(0, -1000, 0));
            UIAnimationManager.Instance.UIEffect_003(BuyBtnObj, BuyBtnObjPos, BuyBtnEffPa, new Vector3(0, -1000, 0), 0.2f);
            IsInThisView = true;
            //光效
            m_uiItemManager.StartCoroutine(UIAnimationManager.Instance.UIEffect_006(BuyBtnEffPa, new Vector3(-270, -130, 0), new Vector3(270, -130, 0), UIAnimationManager.PipeType._03, 0.70f));
            m_uiItemManager.StartCoroutine(UIAnimationManager.Instance.UIEffect_006(BuyBtnEffPa, new Vector3(-300, -140, 0), new Vector3(300, -140, 0), UIAnimationManager.PipeType._02, 0.8f));
            m_uiItemManager.StartCoroutine(UIAnimationManager.Instance.UIEffect_006(StoreBtnEffPa, new Vector3(-220, -60, 0), new Vector3(220, -60, 0), UIAnimationManager.PipeType._01, 10f, 0.4f));
        }
    }
    //角色信息界面
    private void RoleInfoView()
    {
        LvUpFinger.SetActive(false);
        //名字
        m_uiItemManager["Label_InfoView_CharacterName"] = CurrRole.name;
        //设置战斗力
        m_uiItemManager["Label_InfoView_FightingForceValue"] = CurrRole.fightForce;
        //设置物攻
        m_uiItemManager["Label_InfoView_AtkValue"] = CurrRole.Atk + "/" + CurrRole.maxAtk;
        //设置血量
        m_uiItemManager["Label_InfoView_HPValue"] = CurrRole.HP + "/" + CurrRole.maxHP;
        //设置等级
        m_uiItemManager["Label_InfoView_LV"] = CurrRole.level;
        //设置升级战斗力增加
        m_uiItemManager["Label_FFAddValue"] = btnType == eBtnType.Buy ? "" : btnType == eBtnType.StarUp ? "+" + (CurrRole.nextFightForce - CurrRole.fightForce) : "+" + (CurrRole.nextLevelFightForce - CurrRole.fightForce);
        //停止协程
        if (anim_1 != null)
        {
            m_uiItemManager.StopCoroutine(anim_1);
        }
        if (anim_2 != null)
        {
            m_uiItemManager.StopCoroutine(anim_2);
        }
        if (anim_3 != null)
        {
            m_uiItemManager.StopCoroutine(anim_3);
        }
        if (anim_9 != null)
        {
            m_uiItemManager.StopCoroutine(anim_9);
        }
        //播放属性动画
        anim_1 = UIAnimationManager.Instance.Effect_Ability(hpObjs, m_uiItemManager, (float)CurrRole.HP / CurrRole.maxHP);
        anim_2 = UIAnimationManager.Instance.Effect_Ability(atkObjs, m_uiItemManager, (float)CurrRole.Atk / CurrRole.maxAtk);
        anim_3 = UIAnimationManager.Instance.Effect_Ability(fightingForceObjs, m_uiItemManager, (float)CurrRole.fightForce / CurrRole.maxFightForce);
        
        // Once a success method has stored a positive lastFFAdd, the hint goes through
        // Effect_FFChange, starting from the current fight force with the upcoming gain. Otherwise
        // the text is simply set again.
        if (btnType != eBtnType.Buy && lastFFAdd > 0)
        {
            int fightForce = CurrRole.fightForce;
            int addfightForce = btnType == eBtnType.StarUp ? CurrRole.nextFightForce - CurrRole.fightForce : CurrRole.nextLevelFightForce - CurrRole.fightForce;
            anim_9 = UIAnimationManager.Instance.Effect_FFChange(m_uiItemManager, "Label_FFAddValue", m_uiItemManager["Obj_FFAdd"] as GameObject, fightForce, addfightForce);
        }
        else
        {
            m_uiItemManager["Label_FFAddValue"] = btnType == eBtnType.Buy ? "" : btnType == eBtnType.StarUp ? "+" + (CurrRole.nextFightForce - CurrRole.fightForce) : "+" + (CurrRole.nextLevelFightForce - CurrRole.fightForce);
        }
        m_uiItemManager.StartCoroutine(anim_1);
        m_uiItemManager.StartCoroutine(anim_2);
        m_uiItemManager.StartCoroutine(anim_3);
        if (anim_9 != null)
        {
            m_uiItemManager.StartCoroutine(anim_9);
        }
        //是否播放动画
        if (!isSameRole)
        {
            //播放动画
            UIAnimationManager.Instance.Effect_RoleInfo(m_uiItemManager["Obj_RoleInfoView"] as GameObject, m_uiItemManager["Obj_RoleInfoView_Line"] as GameObject, m_uiItemManager["Obj_RoleInfoView_Title"] as GameObject, RoleInfoView_LinePos);
        }
    }
    //按钮分类
    private void Btn()
    {
        isSameRole = true;
        if (btnType == eBtnType.Buy)
        {
            //判定是否是需要购买礼包的角色
            if (CurrRole.roleId == 10301 || CurrRole.roleId == 10401)
            {
                //判定购买礼包还是迪迦
                if (EnoughToBuy())
                {
                    BuyBtn();
                }
                else 
                {
                    int _packId = ReturnPackId();
                    if (_packId != 0)
                    {
                        UIManager.GetUI<PopPackGift>().ShowUp(_packId, null);
                    }
                }
                
            }
            else
            {
                BuyBtn();
            }
        }
        else if (btnType == eBtnType.LvUp)
        {
            LevelUpBtn();
        }
        else if (btnType == eBtnType.StarUp)
        {
            StarUpBtn();
        }
    }
    /// <summary>
    /// 判定该角色对应的礼包简单逻辑
    /// </summary>
    /// <returns></returns>
    private int ReturnPackId()
    {
        int _packIt;
        //判定礼包
        if (CurrRole.roleId == 10301)
        {
            _packIt = 50004;
            return _packIt;
        }
        else if (CurrRole.roleId == 10401)
        {
            _packIt = 50003;
            return _packIt;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 判定是否能解锁
    /// </summary>
    /// <returns></returns>
    private bool EnoughToBuy()
    {
        switch ((eMallType)CurrRole.priceType)
        {
            case eMallType.Coin:
                if (CoreDataManager.PlayerInfoData.coins >= CurrRole.price)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            case eMallType.Power:
                if (CoreDataManager.PlayerInfoData.energyCan >= CurrRole.price)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            default:
                return false;
        }
    }
    /// <summary>
    /// 等级升级按钮
    /// </summary>
    private void LevelUpBtn()
    {
        //没打过第二关
        if (CoreDataManager.PlayerInfoData.starGet[1] == null || CoreDataManager.PlayerInfoData.starGet[1].star == 0)
        {
            UIManager.GetUI<WarnManager>().ShowUpNoClose("剧情关卡第二关完成后开放");
        }
        else
        {
            ChatManager.instance.ShowChat(12);
            //判定等级是否升级星级
            if (CurrRole.level % 20 == 0 && (CurrRole.level / 20) == CurrRole.star)
            {
                UnlockViewObj.SetActive(false);
                LevelViewObj.SetActive(false);
                StarViewObj.SetActive(true);
                btnType = eBtnType.StarUp;
                StarUpObj.SetActive(true);
                LevelUpObj.SetActive(false);
                MaxObj.SetActive(false);
                StarUpView();
            }
            else
            {
                RoleMessageHandler.SendLevelUp(CurrRole.id);
            }
        }
    }

    /// <summary>
    /// Uses the same starGet[1] gate as LevelUpBtn, then sends SendAllLevel with the bag id without
    /// checking the star-up threshold.
    /// </summary>
    private void AllLevelBtn()
    {
        if (CoreDataManager.PlayerInfoData.starGet[1] == null || CoreDataManager.PlayerInfoData.starGet[1].star == 0)
        {
            UIManager.GetUI<WarnManager>().ShowUpNoClose("剧情关卡第二关完成后开放");
        }
        else
        {
            RoleMessageHandler.SendAllLevel(CurrRole.id);
        }
    }
    /// <summary>
    /// 升星按钮
    /// </summary>
    private void StarUpBtn()
    {
        RoleMessageHandler.SendStarUp(CurrRole.id);
    }
    /// <summary>
    /// 购买按钮
    /// </summary>
    private void BuyBtn()
    {
        RoleMessageHandler.SendRoleBuy(CurrRole._roleStore.id);
    }

    /// <summary>
    /// 显示等级界面
    /// </summary>
    private void LevelUpView()
    {
        //是否升级星级
        if (CurrRole.level % 20 == 0 && (CurrRole.level / 20) == CurrRole.star && CurrRole.level < 99)
        {
            UnlockViewObj.SetActive(false);
            LevelViewObj.SetActive(false);
            StarViewObj.SetActive(true);
            btnType = eBtnType.StarUp;
            StarUpObj.SetActive(true);
            LevelUpObj.SetActive(false);
            MaxObj.SetActive(false);
            StarUpView();
            return;
        }
        else 
        {
            //标题名字
            m_uiItemManager["Sprite_InfoView_Title"] = "img_charactor_word_up";
           
            //设置技能说明
            m_uiItemManager["Sprite_LevelView_SkillIcon"] = CurrRole.skillIconName;
            m_uiItemManager["Label_LevelView_SkillName"] = CurrRole.skillName;
            m_uiItemManager["Label_LevelView_SkillLabel"] = CurrRole.skillDescription;
        }
        //判定是否满级
        if (CurrRole.level == 99)
        {
            LevelUpObj.SetActive(false);
            MaxObj.SetActive(true);
            AllLevelCtrl(false);
            StarUpObj.SetActive(false);
            btnType = eBtnType.None;
        }
        else
        {
            btnType = eBtnType.LvUp;
            LevelUpObj.SetActive(true);
            MaxObj.SetActive(false);
            StarUpObj.SetActive(false);
            //等级价格，货币图标
            m_uiItemManager["Sprite_CurrencyIcon"] = new UIIconData().IconSpriteName(0, (eMallType)CoreStaticDataManager.instance.GetLevelMatieralByID(CurrRole.level).Material01);
            m_uiItemManager["Label_Price"] = CoreStaticDataManager.instance.GetLevelMatieralByID(CurrRole.level).MaterialCount01;
            if (!isSameRole)
            {
                //播放动画
                UIAnimationManager.Instance.Effect_RoleInfo(LevelViewObj, m_uiItemManager["Obj_LvUpView_Line"] as GameObject, m_uiItemManager["Obj_LvUpView_Title"] as GameObject, LvUp_TitlePos);
            }
        }
    }
    /// <summary>
    /// 把沒有獲得的角色放到最後
    /// </summary>
    /// <returns></returns>
    private List<S2C_RoleBagData> ReturnOwnedRole()
    {
        List<S2C_RoleBagData> _rolesBag = new List<S2C_RoleBagData>();
        foreach (S2C_RoleBagData item in CoreDataManager.RoleBack.rolesBack)
        {
            if (item.id != 0)
            {
                _rolesBag.Add(item);
            }
        }
        foreach (S2C_RoleBagData item in CoreDataManager.RoleBack.rolesBack)
        {
            if (item.id == 0)
            {
                _rolesBag.Add(item);
            }
        }
        return _rolesBag;
    }

    /// <summary>
    /// 设置升星信息
    /// </summary>
    private void StarUpView()
    {
        //标题名字
        m_uiItemManager["Sprite_InfoView_Title"] = "img_charactor_word_rise";
        StaticRoleData _staticRoleData = CoreStaticDataManager.instance.GetRoleByID(CurrRole.roleId);
        StaticNeedMaterials _staticNeedMaterials = CoreStaticDataManager.instance.GetStarMatieralByID(_staticRoleData.nextStar_RoleId);
        canStarUp = true;
        //用于统计材料个数
        int Count = 0;
        if (_staticNeedMaterials.MaterialCount01 != 0)
        {
            MaterialObjs[Count].SetActive(true);
            UIItemManager _uiItemManager = MaterialObjs[Count].GetComponent<UIItemManager>();
            // Entry 01 is a currency. Type 1 shows gold with separate owned and needed labels; any
            // other type shows power as owned/needed in one label.
            if (_staticNeedMaterials.Material01 == 1)
            {
                _uiItemManager["Sprite_Icon"] = "icon_common_gold";
                _uiItemManager["Label_CurrCount"] = CoreDataManager.PlayerInfoData.coins;
                _uiItemManager["Label_NeedCount"] = _staticNeedMaterials.MaterialCount01;
            }
            else
            {
                _uiItemManager["Sprite_Icon"] = "icon_common_power";
                _uiItemManager["Label_CurrCount"] = CoreDataManager.PlayerInfoData.energyCan + "/" + _staticNeedMaterials.MaterialCount01;
            }
            //自适应
            (_uiItemManager["Obj_Icon"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();
            Count++;
        }
        // Entries 02 to 05 are items: the icon comes from the item's resource and the label reads
        // owned/needed, e.g. 3 owned of 5 needed reads 3/5.
        if (_staticNeedMaterials.MaterialCount02 != 0)
        {
            StaticItemData _staticItemData = CoreStaticDataManager.instance.GetItemByID(_staticNeedMaterials.Material02);
            MaterialObjs[Count].SetActive(true);
            UIItemManager _uiItemManager = MaterialObjs[Count].GetComponent<UIItemManager>();
            _uiItemManager["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(_staticItemData.iconID).str_ResourceName;
            _uiItemManager["Label_CurrCount"] = CoreDataManager.Instance.GetItemCount(_staticNeedMaterials.Material02) + "/" + _staticNeedMaterials.MaterialCount02;
            Count++;
        }
        if (_staticNeedMaterials.MaterialCount03 != 0)
        {
            StaticItemData _staticItemData = CoreStaticDataManager.instance.GetItemByID(_staticNeedMaterials.Material03);
            MaterialObjs[Count].SetActive(true);
            UIItemManager _uiItemManager = MaterialObjs[Count].GetComponent<UIItemManager>();
            _uiItemManager["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(_staticItemData.iconID).str_ResourceName;
            _uiItemManager["Label_CurrCount"] = CoreDataManager.Instance.GetItemCount(_staticNeedMaterials.Material03) + "/" + _staticNeedMaterials.MaterialCount03;
            Count++;
        }
        if (_staticNeedMaterials.MaterialCount04 != 0)
        {
            StaticItemData _staticItemData = CoreStaticDataManager.instance.GetItemByID(_staticNeedMaterials.Material04);
            MaterialObjs[Count].SetActive(true);
            UIItemManager _uiItemManager = MaterialObjs[Count].GetComponent<UIItemManager>();
            _uiItemManager["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(_staticItemData.iconID).str_ResourceName;
            _uiItemManager["Label_CurrCount"] = CoreDataManager.Instance.GetItemCount(_staticNeedMaterials.Material04) + "/" + _staticNeedMaterials.MaterialCount04;
            Count++;
        }
        if (_staticNeedMaterials.MaterialCount05 != 0)
        {
            StaticItemData _staticItemData = CoreStaticDataManager.instance.GetItemByID(_staticNeedMaterials.Material05);
            MaterialObjs[Count].SetActive(true);
            UIItemManager _uiItemManager = MaterialObjs[Count].GetComponent<UIItemManager>();
            _uiItemManager["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(_staticItemData.iconID).str_ResourceName;
            _uiItemManager["Label_CurrCount"] = CoreDataManager.Instance.GetItemCount(_staticNeedMaterials.Material05) + "/" + _staticNeedMaterials.MaterialCount05;
            Count++;
        }
        // With isSameRole, the unused slots from Count up are hidden directly; e.g. a recipe with
        // entries 01 and 03 fills slots 0 and 1 and hides 2 to 4. Otherwise Count is passed to
        // Effect_ObjIn together with all slots.
        if (isSameRole)
        {
            for (int i = Count; i < MaxMaterial; i++)
            {
                MaterialObjs[i].SetActive(false);

            }
        }
        else
        {
            //播放动画
            if (anim_4 != null)
            {
                m_uiItemManager.StopCoroutine(anim_4);
            }
            UIAnimationManager.Instance.Effect_RoleInfo(StarViewObj, m_uiItemManager["Obj_StarUpView_Line"] as GameObject, m_uiItemManager["Obj_StarUpView_Title"] as GameObject, StarUp_TitlePos);
            anim_4 = UIAnimationManager.Instance.Effect_ObjIn(MaterialObjs, Count, true, 0.7f);
            //去战斗按钮出现
            Vector3 _originPos = new Vector3(-360, -200, 0);
            (m_uiItemManager["Obj_ToBattle"] as GameObject).transform.localPosition = _originPos + new Vector3(-500, 0, 0);
            TweenPosition _tweenPos = TweenPosition.Begin((m_uiItemManager["Obj_ToBattle"] as GameObject), 0.2f, _originPos);
            _tweenPos.ignoreTimeScale = true;
            _tweenPos.delay = 0.2f;
            m_uiItemManager.StartCoroutine(anim_4);
        }
    }
    /// <summary>
    /// 升星
    /// </summary>
    public void StarUpSuccess()
    {
        //追加战斗力用于战斗力跳动
        lastFFAdd = btnType == eBtnType.StarUp ? CurrRole.nextFightForce - CurrRole.fightForce : CurrRole.nextLevelFightForce - CurrRole.fightForce;
        //发送升星成功的消息
        S2C_RoleUpdateById roleUpdateMessage = new S2C_RoleUpdateById();
        //获取角色id
        roleUpdateMessage.id = CurrRole.id;
        //设置角色升星后的角色ID
        roleUpdateMessage.roleid = CurrRole.staticData.nextStar_RoleId;
        for (int i = 0; i < CoreDataManager.RoleBack.rolesBack.Length; i++)
        {
            if (CurrRole.id == CoreDataManager.RoleBack.rolesBack[i].id)
            {
                //设置角色成功响应数据更新到CurrRole
                CurrRole = new RoleData(CoreDataManager.RoleBack.rolesBack[i]);
            }
        }
        //更新完成还原按钮
        LevelUpObj.SetActive(true);
        MaxObj.SetActive(false);
        StarUpObj.SetActive(false);
        //界面回退
        UnlockViewObj.SetActive(false);
        LevelViewObj.SetActive(true);
        StarViewObj.SetActive(false);
        // Init runs with isSameRole still true from the button press, so it redraws the level view
        // without the entrance animation, and returns before the figures: RoleInfoView draws them.
        Init();
        RoleInfoView();
        //判定是否升阶后的角色为选中的角色
        if (CurrRole.roleId == CoreDataManager.SelectedRoleData.roleId)
        {
            //更新选中角色信息
            CoreDataManager.SelectedRoleData = CurrRole;
            //刷新顶部角色信息
            UIManager.GetUI<MainSceneTopUI>().ReInitLabel();
        }
        //播放升星声音
        SoundManager.instance.PlaySound(120007);
        //播放升星特效
        EffectManager.instance.GetEffect(59004, currRoleCtrl.transform).PlayEffect();
        currRoleCtrl.animCtrl.AnimPlayOnce(CurrRole.staticData.winActID,
            () =>
            {
                currRoleCtrl.animCtrl.AnimPlay(CurrRole.staticData.idleActId, 1, WrapMode.Loop);
            });
    }
    //等级升级
    public void LevelUpSuccess()
    {
        lastFFAdd = btnType == eBtnType.StarUp ? CurrRole.nextFightForce - CurrRole.fightForce : CurrRole.nextLevelFightForce - CurrRole.fightForce;
        SoundManager.instance.PlaySound(120006);
        CurrRole.level += 1;
        CoreDataManager.Instance.UpdateCoreRoleBag(CurrRole.id, CurrRole.level);
        EffectManager.instance.GetEffect(59003, currRoleCtrl.transform).PlayEffect();
        //等级界面
        LevelUpView();
        //界面变化
        RoleInfoView();
        //判定是否升级后的角色为选中的角色
        if (CurrRole.roleId == CoreDataManager.SelectedRoleData.roleId)
        {
            //更新选中角色信息
            CoreDataManager.SelectedRoleData = CurrRole;
            //刷新顶部角色信息
            UIManager.GetUI<MainSceneTopUI>().ReInitLabel();
        }
    }

    /// <summary>
    /// Same refresh as LevelUpSuccess, but the level is set to the passed value. A level on a
    /// star-up threshold brings up the star-up view, and 99 brings up MAX.
    /// </summary>
    public void AllLevelSuccess(int _level)
    {
        Debug.Log(_level);
        lastFFAdd = btnType == eBtnType.StarUp ? CurrRole.nextFightForce - CurrRole.fightForce : CurrRole.nextLevelFightForce - CurrRole.fightForce;
        SoundManager.instance.PlaySound(120006);
        CurrRole.level = _level;
        CoreDataManager.Instance.UpdateCoreRoleBag(CurrRole.id, CurrRole.level);
        EffectManager.instance.GetEffect(59003, currRoleCtrl.transform).PlayEffect();
        //等级界面
        LevelUpView();
        //界面变化
        RoleInfoView();
        //判定是否升级后的角色为选中的角色
        if (CurrRole.roleId == CoreDataManager.SelectedRoleData.roleId)
        {
            //更新选中角色信息
            CoreDataManager.SelectedRoleData = CurrRole;
            //刷新顶部角色信息
            UIManager.GetUI<MainSceneTopUI>().ReInitLabel();
        }
    }

    /// <summary>
    /// 控制一键满级按钮
    /// </summary>
    /// <param name="_flag"></param>
    private void AllLevelCtrl(bool _flag)
    {
        if (_flag)
        {
            AllLevelObj.SetActive(true);
        }
        if (!_flag)
        {
            AllLevelObj.SetActive(false);
        }
    }
    /// <summary>
    /// 一键满级图标有效果
    /// </summary>
    private void AllLevelEff()
    {
        Vector3 _posA = new Vector3(348, 1, 0);
        Vector3 _posB = new Vector3(-2, 1, 0);
        UIAnimationManager.Instance.BtnInEff(AllLevelBtnObj, _posA, _posB, 0.15f, 0.15f);
        Vector3 _posC = new Vector3(350f, -22, 0);
        Vector3 _posD = new Vector3(0, -22, 0);
        UIAnimationManager.Instance.BtnInEff(AllLevelCornerObj_01, _posC, _posD, 0f, 0.15f);
        Vector3 _posE = new Vector3(480, 5, 0);
        Vector3 _posF = new Vector3(130, 5, 0);
        UIAnimationManager.Instance.BtnInEff(AllLevelCornerObj_02, _posE, _posF, 0.15f, 0.2f);
        Vector3 _posG = new Vector3(500, -57, 0);
        Vector3 _posH = new Vector3(150, -57, 0);
        UIAnimationManager.Instance.BtnInEff(AllLevelCornerObj_03, _posG, _posH, 0.15f, 0.25f);
    }

    //索引下一个角色
    private void NextCharacter()
    {
        //当只拥有一个英雄，无法切换
        if (CoreDataManager.RoleBack.rolesBack.Length == 1)
        {
            return;
        }
        if (roleIndex == CoreDataManager.RoleBack.rolesBack.Length - 1)
        {
            roleIndex = 0;
        }
        else
        {
            roleIndex += 1;
        }
        CurrRole = new RoleData(ReturnOwnedRole()[roleIndex]);
        isSameRole = false;
        Init();
    }
    //索引前一个角色
    private void LastCharacter()
    {
        if (CoreDataManager.RoleBack.rolesBack.Length == 1)
        {
            return;
        }
        if (roleIndex == 0)
        {
            roleIndex = CoreDataManager.RoleBack.rolesBack.Length - 1;
        }
        else
        {
            roleIndex -= 1;
        }
        CurrRole = new RoleData(ReturnOwnedRole()[roleIndex]);
        isSameRole = false;
        Init();
    }
    //购买角色成功
    public void BuySucced()
    {
        lastFFAdd = btnType == eBtnType.StarUp ? CurrRole.nextFightForce - CurrRole.fightForce : CurrRole.nextLevelFightForce - CurrRole.fightForce;
        CurrRole.isGet = true;
        //有时点击物体太快，物体不能正常更新，所以再次读取数据
        List<S2C_RoleBagData> ownedRoles = ReturnOwnedRole();
        roleIndex = ownedRoles.FindIndex(r => r.roleId == CurrRole.roleId);
        CurrRole = new RoleData(ownedRoles[roleIndex]);
        //购买的时候刷新
        LevelUpView();
        Init();
    }
    //拖拽事件
    private void StartDrag()
    {
        StartPos_X = UICamera.lastEventPosition.x;
        isSlide = false;
    }
    //左右拖动滑动切换
    private void OverDrag()
    {
        if (isSlide)
        {
            return;
        }
        OverPos_X = UICamera.lastEventPosition.x;
        //右滑动前一角色
        if ((OverPos_X - StartPos_X) >= m_Distance)
        {
            isSlide = true;
            StartPos_X = OverPos_X;
            LastCharacter();
        }
        else if ((StartPos_X - OverPos_X) >= m_Distance)
        {
            isSlide = true;
            StartPos_X = OverPos_X;
            NextCharacter();
        }
    }
    //礼包界面充值成功响应界面
    public void RechargeSucced()
    {
        Init();
    }

    //显示模型
    private void ShowRoleMod()
    {
        UIAnimationManager.Instance.DestoryEffObj(RoleModPa);
        RoleModPa.transform.position = new Vector3(-0.7f, 0f, -13f);

        m_uiItemManager["Label_Description01"] = CurrRole.Description01;
        m_uiItemManager["Label_Description02"] = CurrRole.Description02;

        // Earlier description runs are stopped before new ones start, so a quick role switch does
        // not leave two coroutines moving the same objects.
        if (anim_7 != null)
        {
            m_uiItemManager.StopCoroutine(anim_7);
        }
        if (anim_8 != null)
        {
            m_uiItemManager.StopCoroutine(anim_8);
        }
        anim_7 = UIAnimationManager.Instance.Effect_RoleDescription(m_uiItemManager["Obj_Description01_Line"] as GameObject, m_uiItemManager["Obj_Description01"] as GameObject, 0.5f);
        anim_8 = UIAnimationManager.Instance.Effect_RoleDescription(m_uiItemManager["Obj_Description02_Line"] as GameObject, m_uiItemManager["Obj_Description02"] as GameObject, 1.3f);
        m_uiItemManager.StartCoroutine(anim_7);
        m_uiItemManager.StartCoroutine(anim_8);

        RoleModPa.SetActive(true);
        //清空
        NGUITools.DestroyChildren(RoleModPa.transform);
        RoleModPa.transform.DetachChildren();
        // The model prefab path comes from the resource table entry named by the role's modId.
        string _modPath = CoreStaticDataManager.instance.GetResourceById(CurrRole.staticData.modId).str_ResourceName;
        currRoleCtrl = NGUITools.AddChild(RoleModPa, ResourcesManager.GetResoure<RoleCtrl>(ResourcesType.Role, _modPath).gameObject).GetComponent<RoleCtrl>();
        currRoleCtrl.dustEffect.Stop();
        currRoleCtrl.animCtrl.AnimPlay(CurrRole.staticData.idleActId, 1, WrapMode.Loop);
    }
}
