/*
 * Runs the in-battle HUD, built from a prefab under the NGUI UI root: score, coin and boss
 * counters, player and boss HP bars, skill and shield cooldowns, buff icons, star conditions,
 * battle progress, QTE prompts, and the pause and revive dialogs. The constructor instantiates the
 * prefab once and caches widgets by key from its UIItemManager. ShowUp creates the number effects
 * used by UpdateGrades and UpdateCoin, then calls Init to reset every counter and view. Game code
 * pushes state in through the public methods. Animations run as coroutines started on the item
 * manager, so GiveUp's StopAllCoroutines ends all of them at once, and each deltaTime-driven
 * coroutine here freezes while Time.timeScale is 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class has no base class, so it has no Update loop and starts all of its coroutines on
/// m_uiItemManager.
/// </summary>
public class MainGameUI
{
    /// <summary>
    /// Set by ShowUp and cleared by Hide; UpdateGrades, UpdateCoin and UpdateBossCount do nothing
    /// while it is false.
    /// </summary>
    public bool IsInThisView;
    /// <summary>
    /// Number of buff slots taken from the BuffList group; InitBuffLst expects at least this many,
    /// and AddBuffIcon can show at most this many distinct icons.
    /// </summary>
    const int MaxBuffShow = 8;

    private GameObject m_thisObj;
    private UIItemManager m_uiItemManager;

    /// <summary>
    /// Counters that Init resets to 0; m_points and m_coin are also the start values for the next
    /// number animation.
    /// </summary>
    private int m_points;
    private int m_chestCount;
    private int m_coin;
    private int m_bossCount;

    /// <summary>
    /// Rebuilt on each ShowUp and bound to the grade and coin labels.
    /// </summary>
    private NumberChangeEff m_pointNumEff;
    private NumberChangeEff m_coinNumEff;

    public GameObject ShieldBtnObj;
    public GameObject SkillBtnObj;
    public GameObject ReliveBtnObj;

    /// <summary>
    /// Item managers of the three star-condition rows, one per star, all addressed with the same
    /// keys.
    /// </summary>
    private UIItemManager manager01;
    private UIItemManager manager02;
    private UIItemManager manager03;
    private StaticBattleSceneData battleData;

    /// <summary>
    /// Buff slot pools. inactiveBuf holds hidden slots and activeBuf the shown ones in display
    /// order. buffIcon holds the sprite name of the activeBuf entry at the same index, which is how
    /// ReturnBuffIndex finds a slot.
    /// </summary>
    private List<GameObject> inactiveBuf;
    private List<GameObject> activeBuf;
    private List<string> buffIcon;

    private Animation qteAnim;
    private Animation qteSuccessAnim;
    private GameObject enterCornerAnimObj;

    public GameObject QteCliclFinger;
    public GameObject QteUpFinger;
    public GameObject QteDownFinger;
    public GameObject QteLeftFinger;
    public GameObject QteRightFinger;

    private GameObject QteClickObj;
    private GameObject QteUpObj;
    private GameObject QteDownObj;
    public GameObject QteYelloObj;

    private GameObject BattleProgressObj;
    private GameObject BattleIconObj;

    public MainGameUI()
    {
        // Instantiates the HUD prefab under the object named "UI Root"; every later widget lookup
        // goes through the UIItemManager on that instance.
        m_thisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/MainGame/MainGameUI"));
        m_uiItemManager = m_thisObj.GetComponent<UIItemManager>();

        // Each star row carries its own UIItemManager, so its label and star objects use the same
        // keys in all three rows.
        manager01 = (m_uiItemManager["Obj_Con01"] as GameObject).GetComponent<UIItemManager>();
        manager02 = (m_uiItemManager["Obj_Con02"] as GameObject).GetComponent<UIItemManager>();
        manager03 = (m_uiItemManager["Obj_Con03"] as GameObject).GetComponent<UIItemManager>();

        //MAIN引导///
        ShieldBtnObj = (m_uiItemManager["Obj_ShieldBtn"] as GameObject);
        SkillBtnObj = (m_uiItemManager["Obj_SkillBtn"] as GameObject);
        ReliveBtnObj = (m_uiItemManager["Obj_ReliveBtn"] as GameObject);

        QteCliclFinger = (m_uiItemManager["Obj_FingerClick"] as GameObject);
        QteUpFinger = (m_uiItemManager["Obj_FingerUp"] as GameObject);
        QteDownFinger = (m_uiItemManager["Obj_FingerDown"] as GameObject);
        QteLeftFinger = (m_uiItemManager["Obj_FingerLeft"] as GameObject);
        QteRightFinger = (m_uiItemManager["Obj_FingerRight"] as GameObject);

        QteClickObj = (m_uiItemManager["Obj_QteClick"] as GameObject);
        QteUpObj = (m_uiItemManager["Obj_QteUp"] as GameObject);
        QteDownObj = (m_uiItemManager["Obj_QteDown"] as GameObject);

        QteYelloObj = (m_uiItemManager["Obj_Yello"] as GameObject);

        BattleProgressObj = (m_uiItemManager["Obj_BattleProgress"] as GameObject);
        BattleIconObj = (m_uiItemManager["Obj_BattleIcon"] as GameObject);


        // Assigning an EventDelegate to a button key binds its click handler; the pause view's
        // close and continue buttons both resume the game.
        m_uiItemManager["Btn_Pause"] = new EventDelegate(delegate() { GamePause(); });
        m_uiItemManager["Btn_PasueView_Close"] = new EventDelegate(delegate() { GameContinue(); });
        m_uiItemManager["Btn_PasueView_Back"] = new EventDelegate(delegate() { Back2Main(); });
        m_uiItemManager["Btn_PasueView_Continue"] = new EventDelegate(delegate() { GameContinue(); });
        m_uiItemManager["Btn_Skill"] = new EventDelegate(delegate() { UseSkill(); });
        m_uiItemManager["Btn_Shield"] = new EventDelegate(delegate() { UseShield(); });
        m_uiItemManager["Btn_Test"] = new EventDelegate(delegate() { ; });


        //UI effect
        qteAnim = (m_uiItemManager["Qte_AnimObj"] as GameObject).GetComponent<Animation>();
        qteSuccessAnim = (m_uiItemManager["Qte_SuccessAnimObj"] as GameObject).GetComponent<Animation>();
        enterCornerAnimObj = (m_uiItemManager["EnterCorner_Anim"] as GameObject);
    }

    private void Test()
    {
        if (Map.instance.OverGame)
            return;

        GameManager.gameBase.GetRole(0).Hit(0, 10000, NumericalType.Hurt);
    }

    /// <summary>
    /// Marks the view as shown and activates the shield button and root before Init runs. Guidance
    /// step 6 is entered only during guidance.
    /// </summary>
    public void ShowUp()
    {
        IsInThisView = true;

        ShieldBtnObj.SetActive(true);

        m_thisObj.SetActive(true);

        if (Guidance.instance.IsInGuidance)
            Guidance.instance.GuideanceEnter(6);

        // The number effects are created before Init, which writes 0 into the same labels.
        m_pointNumEff = new NumberChangeEff(m_uiItemManager, "Label_Grades");
        m_coinNumEff = new NumberChangeEff(m_uiItemManager, "Label_Coin");

        Init();
    }

    /// <summary>
    /// Only hides the root, leaving counters as they are until the next ShowUp resets them.
    /// Deactivating the root also halts coroutines started on m_uiItemManager, since Unity stops
    /// coroutines on an inactive object.
    /// </summary>
    public void Hide()
    {
        m_thisObj.SetActive(false);

        IsInThisView = false;
    }

    /// <summary>
    /// Resets the HUD for a new battle: buff slots, bars, counters, the shield state, QTE fingers,
    /// and the endless or star layout.
    /// </summary>
    private void Init()
    {
        InitBuffLst();
        // The first buff shown is the gun icon with the role's skill level; a level of 0 hides its
        // count badge.
        AddBuffIcon("icon_shop_gun", (GameManager.gameBase.GetRole(0).characterInfo as RoleInfo).skillLevel);

        // battleData is read here because ShowStarCondition, called below, reads its star fields.
        battleData = CoreDataManager.Instance.BattleData;

        (m_uiItemManager["Obj_PauseView"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_BossHp"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_ReliveView"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_HitView"] as GameObject).SetActive(false);

        // Bars start full, except battle progress, which starts empty and stays hidden until
        // BattleProgressCtrl shows it.
        m_uiItemManager["FillAmt_Hp"] = 1.0f;
        m_uiItemManager["FillAmt_HpBuffer"] = 1.0f;
        m_uiItemManager["FillAmt_SkillCD"] = 1.0f;
        m_uiItemManager["Sprite_SkillIcon"] = CoreDataManager.SelectedRoleData.inGameSkillIcon;
        m_uiItemManager["Sprite_Icon"] = CoreDataManager.SelectedRoleData.roleIcon;
        m_uiItemManager["Sprite_BattleIcon"] = CoreDataManager.SelectedRoleData.roleIcon;
        m_uiItemManager["FillAmt_BattleProgress"] = 0f;

        ShowWarnning(false);
        HideCombo();

        m_points = 0;
        m_chestCount = 0;
        m_coin = 0;
        m_bossCount = 0;
        // lastHpValue starts at full, so the first UpdateHp below 1.0 starts the reduce effect.
        lastHpValue = 1.0f;
        isInHpEff = false;
        isHpAdd = false;

        QteCliclFinger.SetActive(false);
        QteUpFinger.SetActive(false);
        QteDownFinger.SetActive(false);
        QteLeftFinger.SetActive(false);
        QteRightFinger.SetActive(false);

        BattleProgressObj.SetActive(false);

        m_uiItemManager["Label_ChestCount"] = m_chestCount;
        m_uiItemManager["Label_Grades"] = m_points;
        m_uiItemManager["Label_BossKill"] = m_bossCount;
        m_uiItemManager["Label_Coin"] = m_coin;

        m_uiItemManager["Label_ShieldCount"] = CoreDataManager.ShieldBuffCount;
        // Shields left = ShieldBuffCount - UseShieldCount. For example, 3 owned and 1 used leaves
        // 2, so the mask is hidden and the cooldown fill cleared. At 0 or below, the mask covers
        // the button with a full fill.
        if (CoreDataManager.ShieldBuffCount - GameManager.gameBase.UseShieldCount > 0)
        {
            (m_uiItemManager["Obj_ShieldMask"] as GameObject).SetActive(false);
            m_uiItemManager["FillAmt_ShieldCD"] = 0.0f;
        }
        else
        {
            m_uiItemManager["FillAmt_ShieldCD"] = 1.0f;
            (m_uiItemManager["Obj_ShieldMask"] as GameObject).SetActive(true);
        }

        //GUIDANCE
        if (Guidance.instance.IsInGuidance)
        {
            (m_uiItemManager["Obj_ShieldMask"] as GameObject).SetActive(false);
            m_uiItemManager["FillAmt_ShieldCD"] = 0.0f;
            m_uiItemManager["Label_ShieldCount"] = "1";
        }


        // Type 2 selects the endless layout with no star rows. Any other type shows the star
        // conditions and puts the score block in a different spot.
        if (battleData.type != 2)
        {
            (m_uiItemManager["Obj_EndlessView"] as GameObject).SetActive(false);
            (m_uiItemManager["Obj_UnEndlessView"] as GameObject).SetActive(true);
            (m_uiItemManager["Obj_Point"] as GameObject).transform.localPosition = new Vector3(-90, 95, 0);
            ShowStarCondition();
        }
        else
        {
            (m_uiItemManager["Obj_EndlessView"] as GameObject).SetActive(true);
            (m_uiItemManager["Obj_UnEndlessView"] as GameObject).SetActive(false);
            (m_uiItemManager["Obj_Point"] as GameObject).transform.localPosition = new Vector3(-60, 80, 0);
        }

    }

    ///buff///
    private void InitBuffLst()
    {
        // Rebuilt on every Init, so all slots are hidden and pooled again and icons from an
        // earlier show are dropped.
        inactiveBuf = new List<GameObject>();
        activeBuf = new List<GameObject>();
        buffIcon = new List<string>();
        for (int i = 0; i < MaxBuffShow; i++)
        {
            (m_uiItemManager.GetObjects("BuffList")[i] as GameObject).SetActive(false);
            inactiveBuf.Add(m_uiItemManager.GetObjects("BuffList")[i] as GameObject);
        }
    }

    /// <summary>
    /// A name not shown yet takes the first free slot and is appended, so icons keep the order they
    /// were added in. A name already shown only has its number updated. A ninth distinct name finds
    /// inactiveBuf empty, and inactiveBuf[0] throws.
    /// </summary>
    public void AddBuffIcon(string _str, int _num)
    {
        if (ReturnBuffIndex(_str) == -1)
        {
            inactiveBuf[0].SetActive(true);
            UIItemManager manager = inactiveBuf[0].GetComponent<UIItemManager>();
            manager["Sprite_Icon"] = _str;
            manager["Label_Num"] = _num;
            (manager["Obj_Num"] as GameObject).SetActive(_num==0?false:true);
            activeBuf.Add(inactiveBuf[0]);
            inactiveBuf.RemoveAt(0);
            buffIcon.Add(_str);
        }
        else
        {
            UIItemManager manager = activeBuf[ReturnBuffIndex(_str)].GetComponent<UIItemManager>();
            manager["Label_Num"] = _num;
        }
        // Positions are recomputed after each change, so shown icons stay packed from slot 0 with
        // no gaps.
        ReinitBuffPos();
    }

    /// <summary>
    /// The icon must be shown, or ReturnBuffIndex returns -1 and the indexing throws. activeBuf is
    /// shortened first while buffIcon still holds the name, so the later lookups still find the
    /// same index. The freed slot goes to the back of inactiveBuf, and later icons move up one
    /// place.
    /// </summary>
    public void RemoveBuffIcon(string _str)
    {
        activeBuf[ReturnBuffIndex(_str)].SetActive(false);
        inactiveBuf.Add(activeBuf[ReturnBuffIndex(_str)]);
        activeBuf.RemoveAt(ReturnBuffIndex(_str));
        buffIcon.RemoveAt(ReturnBuffIndex(_str));
        ReinitBuffPos();
    }
    /// <summary>
    /// Linear search of buffIcon that returns the first match, or -1 when the name is absent.
    /// </summary>
    private int ReturnBuffIndex(string _str)
    {
        for (int i = 0; i < buffIcon.Count; i++)
        {
            if (buffIcon[i] == _str)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Lays icons out in columns of four from the top left. Column i/4 moves 100 right from x -500,
    /// and row i%4 moves 100 down from y 650; for example, i = 5 lands at (-400, 550).
    /// </summary>
    private void ReinitBuffPos()
    {
        for (int i = 0; i < activeBuf.Count; i++)
            activeBuf[i].transform.localPosition = new Vector3(-500 + (i / 4) * 100, 650 - 100 * (i % 4), 0);
    }

    /// <summary>
    /// Plays the icon's TweenAlpha forward when _flag is true and in reverse when false; the icon
    /// must already be shown.
    /// </summary>
    public void BuffTwinkleCtrl(string _str, bool _flag)
    {
        activeBuf[ReturnBuffIndex(_str)].GetComponent<TweenAlpha>().Play(_flag);
    }

    ///STAR///
    private void ShowStarCondition()
    {
        manager01["Label_Condition"] = CoreStaticDataManager.instance.GetDescriptionByID(battleData.oneStarDescription).description;
        manager02["Label_Condition"] = CoreStaticDataManager.instance.GetDescriptionByID(battleData.twoStarDescription).description;
        manager03["Label_Condition"] = CoreStaticDataManager.instance.GetDescriptionByID(battleData.threeStarDescription).description;

        lastState01 = 0;
        lastState02 = 0;
        lastState03 = 0;
        UpdateStarCondition();
    }

    /// <summary>
    /// Per-row result of the last evaluation, kept so that a row is redrawn only when its result
    /// changes.
    /// </summary>
    private short lastState01;//1有，-1为先前没有
    private short lastState02;//0为初态
    private short lastState03;



    /// <summary>
    /// Call after any stat that a star condition reads has changed. Each row's condition is
    /// evaluated, and the row is redrawn only if the result differs from its last state. From state
    /// 0 the stars swap at once; otherwise the visible star rotates for 1 second and the swap
    /// happens in the callback. The three blocks differ only in the row manager, state field and
    /// battleData fields.
    /// </summary>
    public void UpdateStarCondition()
    {
        if (IsRequireStar((eStarCondition)battleData.oneStarCoditionType, (eOperation)battleData.oneStarConditionBehaviour, battleData.oneStarConditionNumber, battleData.oneStarConditionId))
        {
            if (lastState01 != 1)
            {
                if (lastState01 == 0)
                {
                    manager01["Color_Label"] = Color.yellow;
                    (manager01["Obj_Star"] as GameObject).SetActive(true);
                    (manager01["Obj_StarGrey"] as GameObject).SetActive(false);
                }
                else
                {
                    // Gaining a star rotates the grey star, which is the visible one, before
                    // revealing the gold star and yellow label.
                    IEnumerator ie = UIAnimationManager.Instance.Rotateobj(manager01["Obj_StarGrey"] as GameObject, 1f, delegate()
                      {
                          manager01["Color_Label"] = Color.yellow;
                          (manager01["Obj_Star"] as GameObject).SetActive(true);
                          (manager01["Obj_StarGrey"] as GameObject).SetActive(false);
                      });
                    m_uiItemManager.StartCoroutine(ie);
                }
                // The state is set now, not after the animation, so calls made during the rotation
                // do not start a second one.
                lastState01 = 1;
            }
        }
        else
        {
            if (lastState01 != -1)
            {
                if (lastState01 == 0)
                {
                    manager01["Color_Label"] = Color.grey;
                    (manager01["Obj_Star"] as GameObject).SetActive(false);
                    (manager01["Obj_StarGrey"] as GameObject).SetActive(true);
                }
                else
                {
                    // Losing a star rotates the gold star away, then greys the label and shows the
                    // grey star.
                    IEnumerator ie = UIAnimationManager.Instance.Rotateobj(manager01["Obj_Star"] as GameObject, 1f, delegate()
                     {
                         manager01["Color_Label"] = Color.grey;
                         (manager01["Obj_Star"] as GameObject).SetActive(false);
                         (manager01["Obj_StarGrey"] as GameObject).SetActive(true);
                     });
                    m_uiItemManager.StartCoroutine(ie);
                }
                lastState01 = -1;
            }
        }

        if (IsRequireStar((eStarCondition)battleData.twoStarCoditionType, (eOperation)battleData.twoStarConditionBehaviour, battleData.twoStarConditionNumber, battleData.twoStarConditionId))
        {
            if (lastState02 != 1)
            {
                if (lastState02 == 0)
                {
                    manager02["Color_Label"] = Color.yellow;
                    (manager02["Obj_Star"] as GameObject).SetActive(true);
                    (manager02["Obj_StarGrey"] as GameObject).SetActive(false);
                }
                else
                {
                    IEnumerator ie = UIAnimationManager.Instance.Rotateobj(manager02["Obj_StarGrey"] as GameObject, 1f, delegate()
                    {
                        manager02["Color_Label"] = Color.yellow;
                        (manager02["Obj_Star"] as GameObject).SetActive(true);
                        (manager02["Obj_StarGrey"] as GameObject).SetActive(false);
                    });
                    m_uiItemManager.StartCoroutine(ie);
                }
                lastState02 = 1;
            }
        }
        else
        {
            if (lastState02 != -1)
            {
                if (lastState02 == 0)
                {
                    manager02["Color_Label"] = Color.grey;
                    (manager02["Obj_Star"] as GameObject).SetActive(false);
                    (manager02["Obj_StarGrey"] as GameObject).SetActive(true);
                }
                else
                {
                    IEnumerator ie = UIAnimationManager.Instance.Rotateobj(manager02["Obj_Star"] as GameObject, 1f, delegate()
                       {
                           manager02["Color_Label"] = Color.grey;
                           (manager02["Obj_Star"] as GameObject).SetActive(false);
                           (manager02["Obj_StarGrey"] as GameObject).SetActive(true);
                       });
                    m_uiItemManager.StartCoroutine(ie);
                }
                lastState02 = -1;
            }
        }

        if (IsRequireStar((eStarCondition)battleData.threeStarCoditionType, (eOperation)battleData.threeStarConditionBehaviour, battleData.threeStarConditionNumber, battleData.threeStarConditionId))
        {
            if (lastState03 != 1)
            {
                if (lastState03 == 0)
                {
                    manager03["Color_Label"] = Color.yellow;
                    (manager03["Obj_Star"] as GameObject).SetActive(true);
                    (manager03["Obj_StarGrey"] as GameObject).SetActive(false);
                }
                else
                {
                    IEnumerator ie = UIAnimationManager.Instance.Rotateobj(manager03["Obj_StarGrey"] as GameObject, 1f, delegate()
                    {
                        manager03["Color_Label"] = Color.yellow;
                        (manager03["Obj_Star"] as GameObject).SetActive(true);
                        (manager03["Obj_StarGrey"] as GameObject).SetActive(false);
                    });
                    m_uiItemManager.StartCoroutine(ie);
                }
                lastState03 = 1;
            }
        }
        else
        {
            if (lastState03 != -1)
            {
                if (lastState03 == 0)
                {
                    manager03["Color_Label"] = Color.grey;
                    (manager03["Obj_Star"] as GameObject).SetActive(false);
                    (manager03["Obj_StarGrey"] as GameObject).SetActive(true);
                }
                else
                {
                    IEnumerator ie = UIAnimationManager.Instance.Rotateobj(manager03["Obj_Star"] as GameObject, 1f, delegate()
                       {
                           manager03["Color_Label"] = Color.grey;
                           (manager03["Obj_Star"] as GameObject).SetActive(false);
                           (manager03["Obj_StarGrey"] as GameObject).SetActive(true);
                       });
                    m_uiItemManager.StartCoroutine(ie);
                }
                lastState03 = -1;
            }
        }
    }

    /// <summary>
    /// Maps a condition type to the matching game stat and compares it with _num through Oprate.
    /// _id picks the enemy for KillNpc and the item for GetItem. Types not listed count as not met.
    /// </summary>
    private bool IsRequireStar(eStarCondition _type, eOperation _operation, int _num, int _id)
    {
        switch (_type)
        {
            case eStarCondition.KillBossCount:
                return Oprate(_operation, GameManager.gameBase.BossKillCount, _num);
            case eStarCondition.ReliveCount:
                return Oprate(_operation, GameManager.gameBase.ReliveCount, _num);
            case eStarCondition.KillNpc:
                return Oprate(_operation, GameManager.gameBase.ReturnEnermyKillCount(_id), _num);
            case eStarCondition.GetItem:
                return Oprate(_operation, GameManager.gameBase.ReturnItemCount(_id), _num);
            case eStarCondition.Score:
                return Oprate(_operation, GameManager.gameBase.Score, _num);
            case eStarCondition.ComboCount:
                return Oprate(_operation, GameManager.gameBase.MaxComboNum, _num);
            case eStarCondition.BossKillTime:
                // Before any boss kill this returns false for every operation. The fight time is a
                // float, so _num is cast to pick the float overload.
                if (GameManager.gameBase.BossKillCount <= 0)
                    return false;
                else
                    return Oprate(_operation, GameManager.gameBase.BossFightTime, (float)_num);
        }
        return false;
    }
    /// <summary>
    /// Compares the stat on the left with the target on the right. For example, MoreOrEqual with
    /// score 1200 and target 1000 is true, and Less with 3 revives and target 3 is false.
    /// Operations not listed return false.
    /// </summary>
    private bool Oprate(eOperation _operation, int _oprateNum, int _num)
    {
        switch (_operation)
        {
            case eOperation.More:
                if (_oprateNum > _num)
                    return true;
                else
                    return false;
            case eOperation.MoreOrEqual:
                if (_oprateNum >= _num)
                    return true;
                else
                    return false;
            case eOperation.Equal:
                if (_oprateNum == _num)
                    return true;
                else
                    return false;
            case eOperation.LessOrEqual:
                if (_oprateNum <= _num)
                    return true;
                else
                    return false;
            case eOperation.Less:
                if (_oprateNum < _num)
                    return true;
                else
                    return false;
        }
        return false;
    }
    /// <summary>
    /// The same comparisons for float stats; Equal uses exact float equality.
    /// </summary>
    private bool Oprate(eOperation _operation, float _oprateNum, float _num)
    {
        switch (_operation)
        {
            case eOperation.More:
                if (_oprateNum > _num)
                    return true;
                else
                    return false;
            case eOperation.MoreOrEqual:
                if (_oprateNum >= _num)
                    return true;
                else
                    return false;
            case eOperation.Equal:
                if (_oprateNum == _num)
                    return true;
                else
                    return false;
            case eOperation.LessOrEqual:
                if (_oprateNum <= _num)
                    return true;
                else
                    return false;
            case eOperation.Less:
                if (_oprateNum < _num)
                    return true;
                else
                    return false;
        }
        return false;
    }


    /// <summary>
    /// Animates the score label from the stored value to _points. An unchanged value, a hidden root
    /// or a view not shown returns early without storing, so the next visible change animates from
    /// the older value.
    /// </summary>
    public void UpdateGrades(int _points)
    {
        if (_points == m_points || !m_thisObj.activeSelf || !IsInThisView)
            return;

        m_pointNumEff.orginNum = m_points;
        m_pointNumEff.tarNum = _points;
        // The effect object was given the old and new values just above, and the coroutine runs on
        // the item manager.
        m_uiItemManager.StartCoroutine(NumberChangeEff.UIEffect_NumChange(m_pointNumEff));
        m_points = _points;
    }

    /// <summary>
    /// Writes the boss count directly, with no animation and no change check.
    /// </summary>
    public void UpdateBossCount(int _bossCount)
    {
        if (!m_thisObj.activeSelf || !IsInThisView)
            return;

        m_uiItemManager["Label_BossKill"] = _bossCount;
    }

    /// <summary>
    /// Mirrors UpdateGrades for the coin label and m_coin.
    /// </summary>
    public void UpdateCoin(int _coin)
    {
        if (_coin == m_coin || !m_thisObj.activeSelf || !IsInThisView)
            return;

        m_coinNumEff.orginNum = m_coin;
        m_coinNumEff.tarNum = _coin;
        m_uiItemManager.StartCoroutine(NumberChangeEff.UIEffect_NumChange(m_coinNumEff));
        m_coin = _coin;
    }


    /// <summary>
    /// currHpValue is the latest HP fraction, which HpReduceEff reads every frame. isInHpEff is
    /// true while that effect runs. hp is the last raw HP passed in, used to skip repeated values.
    /// </summary>
    private float currHpValue;
    private bool isInHpEff;
    private float hp;
    /// <summary>
    /// Converts HP to a 0..1 fraction; for example, 30 of 120 gives 0.25. A rise fills the bar at
    /// once when no reduce effect runs; otherwise isHpAdd makes the running effect snap both bars.
    /// A drop starts HpReduceEff from the previous fraction only if none is running, and a running
    /// one keeps following currHpValue, so repeated hits retarget it.
    /// </summary>
    public void UpdateHp(float _currHp, int _maxHp)
    {
        if (!m_thisObj.activeSelf)
            return;

        if (_currHp == hp)
            return;
        hp = _currHp;
        // _currHp is a float, so this is float division even though _maxHp is an int.
        currHpValue = _currHp / _maxHp;

        if (currHpValue > lastHpValue)
        {
            isHpAdd = true;
            if (!isInHpEff)
                m_uiItemManager["FillAmt_Hp"] = currHpValue;
            lastHpValue = currHpValue;
        }

        if (currHpValue < lastHpValue)
        {
            isHpAdd = false;
            if (!isInHpEff)
                m_uiItemManager.StartCoroutine(HpReduceEff(lastHpValue));
            lastHpValue = currHpValue;
        }
    }

    /// <summary>
    /// isHpAdd flags a rise so that a running HpReduceEff stops early; lastHpValue is the fraction
    /// from the previous change.
    /// </summary>
    private bool isHpAdd;
    private float lastHpValue;
    /// <summary>
    /// Drops HP in two stages. Over 0.2 s the main bar slides from _startValue to the current
    /// fraction, then over 0.3 s the buffer bar behind it follows. For example, with start 0.8,
    /// current 0.5 and 0.1 s of the first 0.2 s left, the fill is 0.5 + 0.5 × 0.5 = 0.75. A heal on
    /// any frame sets both bars to the current value and ends the effect.
    /// </summary>
    private IEnumerator HpReduceEff(float _startValue)
    {
        isInHpEff = true;
        float maxTime = 0.2f;
        float time = maxTime;
        while (time > 0)
        {
            if (isHpAdd)
            {
                isInHpEff = false;
                isHpAdd = false;
                m_uiItemManager["FillAmt_Hp"] = currHpValue;
                m_uiItemManager["FillAmt_HpBuffer"] = currHpValue;
                yield break;
            }
            time -= Time.deltaTime;
            // time counts down, so time / maxTime goes from 1 to 0 and the fill moves from
            // _startValue toward currHpValue.
            m_uiItemManager["FillAmt_Hp"] = currHpValue + (time / maxTime) * (_startValue - currHpValue);
            yield return 0;
        }
        maxTime = 0.3f;
        time = maxTime;
        while (time > 0)
        {
            if (isHpAdd)
            {
                isInHpEff = false;
                isHpAdd = false;
                m_uiItemManager["FillAmt_Hp"] = currHpValue;
                m_uiItemManager["FillAmt_HpBuffer"] = currHpValue;
                yield break;
            }
            time -= Time.deltaTime;
            m_uiItemManager["FillAmt_HpBuffer"] = currHpValue + (time / maxTime) * (_startValue - currHpValue);
            yield return 0;
        }
        // Cleared only at the end, so drops that arrive during the effect do not start another
        // one.
        isInHpEff = false;
    }

    /// <summary>
    /// Shows the boss HP bar and fills it from 0 to full over about 1 s of scaled time. It is
    /// returned rather than started here, so the caller must run it as a coroutine.
    /// </summary>
    public IEnumerator BossHPEff()
    {
        (m_uiItemManager["Obj_BossHp"] as GameObject).SetActive(true);
        float time = 0;
        while (time < 1.0f)
        {
            time += Time.deltaTime;
            m_uiItemManager["FillAmt_BossHp"] = time;
            yield return 0;
        }
    }
    public void HideBossHp()
    {
        (m_uiItemManager["Obj_BossHp"] as GameObject).SetActive(false);
    }

    /// <summary>
    /// Sets the boss bar directly; while BossHPEff is still running, its next frame overwrites this
    /// value.
    /// </summary>
    public void UpdateBossHp(float _value)
    {
        m_uiItemManager["FillAmt_BossHp"] = _value;
    }

    /// <summary>
    /// Skill button handler. The main skill is released only when no warning is showing, the game
    /// has started, no corner run is active, role 0 is not an interlude and the game is not over.
    /// </summary>
    private void UseSkill()
    {
        if (GameManager.instance.IsShowWarnning)
            return;

        if (!MainGameBase.GameStart)
            return;

        if (GameManager.instance.CornerRun)
            return;

        //INTERLUTE  
        if (GameManager.gameBase.GetRole(0).type == CharacterType.Interlude)
            return;

        if (Map.instance.OverGame)
            return;

        GameManager.gameBase.GetRole(0).ReleaseMainSkill();
    }

    /// <summary>
    /// During guidance the shield is released without checking counts or the skill manager, and the
    /// button then shows 0 left under its mask. Otherwise a shield needs one left and the skill
    /// manager's approval. The use is counted before release, and the label then shows what
    /// remains; for example, 3 owned with 2 used becomes 0 left, and the mask covers the button.
    /// </summary>
    private void UseShield()
    {

        if (!MainGameBase.GameStart)
            return;
        //GUIDANCE
        if (Guidance.instance.IsInGuidance)
        {
            GameManager.gameBase.GetRole(0).ReleaseShieldSkill();
            (m_uiItemManager["Obj_ShieldMask"] as GameObject).SetActive(true);
            m_uiItemManager["FillAmt_ShieldCD"] = 1.0f;
            m_uiItemManager["Label_ShieldCount"] = "0";
            return;
        }


        if ((CoreDataManager.ShieldBuffCount - GameManager.gameBase.UseShieldCount) > 0
            && SkillManager.instance.CanUseSkill(GameManager.gameBase.GetRole(0),
            (GameManager.gameBase.GetRole(0).characterInfo as RoleInfo).shieldSkill))
        {
            GameManager.gameBase.UseShieldCount++;
            GameManager.gameBase.GetRole(0).ReleaseShieldSkill();
            m_uiItemManager["Label_ShieldCount"] = (CoreDataManager.ShieldBuffCount - GameManager.gameBase.UseShieldCount);

            if ((CoreDataManager.ShieldBuffCount - GameManager.gameBase.UseShieldCount) > 0)
            {
                (m_uiItemManager["Obj_ShieldMask"] as GameObject).SetActive(false);

            }
            else
            {
                (m_uiItemManager["Obj_ShieldMask"] as GameObject).SetActive(true);
            }
        }
    }

    /// <summary>
    /// Set when a cooldown reaches zero so that the finish step runs once; cleared when a new value
    /// of at least one second arrives.
    /// </summary>
    private bool overSkillCD;
    private bool overShieldCD;

    /// <summary>
    /// Takes the remaining and total cooldown. The remaining time is truncated, so anything under 1
    /// s counts as finished: the label is hidden and the fill cleared. Otherwise the label shows
    /// whole seconds and the fill shows the fraction left; for example, 3.6 of 10 shows 3 with fill
    /// 0.36.
    /// </summary>
    public void SkillCD(float _currTime, float _maxTime)
    {
        if ((int)_currTime <= 0)
        {
            if (overSkillCD)
                return;
            (m_uiItemManager["Obj_SkillCDLabel"] as GameObject).SetActive(false);
            m_uiItemManager["FillAmt_SkillCD"] = 0.0f;
            overSkillCD = true;

            //GUIDANCE
            if (CoreDataManager.Instance.BattleData.id == 1 && !Guidance.instance.SkillGuide)//第一关可以打开SKILL引导
                Guidance.instance.GuideToSkill();

            return;
        }
        overSkillCD = false;
        if (!(m_uiItemManager["Obj_SkillCDLabel"] as GameObject).activeSelf)
            (m_uiItemManager["Obj_SkillCDLabel"] as GameObject).SetActive(true);

        m_uiItemManager["Label_SkillCD"] = (int)_currTime;
        m_uiItemManager["FillAmt_SkillCD"] = _currTime / _maxTime;
    }

    /// <summary>
    /// Same countdown display as SkillCD for the shield button, without the guidance step.
    /// </summary>
    public void ShieldCD(float _currTime, float _maxTime)
    {
        if ((int)_currTime <= 0)
        {
            if (overShieldCD)
                return;
            if ((m_uiItemManager["Obj_ShieldCDLabel"] as GameObject).activeSelf)
                (m_uiItemManager["Obj_ShieldCDLabel"] as GameObject).SetActive(false);
            m_uiItemManager["FillAmt_ShieldCD"] = 0.0f;
            overShieldCD = true;
            return;
        }
        overShieldCD = false;
        if (!(m_uiItemManager["Obj_ShieldCDLabel"] as GameObject).activeSelf)
            (m_uiItemManager["Obj_ShieldCDLabel"] as GameObject).SetActive(true);

        m_uiItemManager["Label_ShieldCD"] = (int)_currTime;
        m_uiItemManager["FillAmt_ShieldCD"] = _currTime / _maxTime;
    }

    /// <summary>
    /// Activates the combo view if it is hidden, then hands the number to the shared combo
    /// animation on that view's item manager.
    /// </summary>
    public void ShowCombo(int _num)
    {
        if (!(m_uiItemManager["Obj_ComboView"] as GameObject).activeSelf)
            (m_uiItemManager["Obj_ComboView"] as GameObject).SetActive(true);
        UIAnimationManager.Instance.UIEffect_Combo((m_uiItemManager["Obj_ComboView"] as GameObject).GetComponent<UIItemManager>(), _num);
    }

    public void HideCombo()
    {
        if ((m_uiItemManager["Obj_ComboView"] as GameObject).activeSelf)
            (m_uiItemManager["Obj_ComboView"] as GameObject).SetActive(false);
    }

    public void ShowWarnning(bool _isShow)
    {
        (m_uiItemManager["Obj_WarnningView"] as GameObject).SetActive(_isShow);
    }

    public void ShowCombo(uint _count)
    {
    }

    /// <summary>
    /// Stretches the hit overlay sprite to the UI root's width and height, fades its alpha to 1
    /// over 0.2 s and hides the overlay when the fade ends. onFinished is cleared first so that
    /// handlers do not pile up when a later hit reuses the tween on the same object.
    /// </summary>
    public void GetHitEff()
    {
        (m_uiItemManager["Obj_HitView"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_HitView"] as GameObject).GetComponentInChildren<UISprite>().width = UIRoot.list[0].manualWidth;
        (m_uiItemManager["Obj_HitView"] as GameObject).GetComponentInChildren<UISprite>().height = UIRoot.list[0].activeHeight;
        TweenAlpha ta = TweenAlpha.Begin(m_uiItemManager["Obj_HitView"] as GameObject, 0.2f, 1f);
        ta.onFinished.Clear();
        ta.AddOnFinished(delegate()
        {
            (m_uiItemManager["Obj_HitView"] as GameObject).SetActive(false);
        }
        );
    }

    /// <summary>
    /// Start point of the next progress animation. It moves to currProgress when an animation
    /// completes, or when the bar is hidden after an animation has been started.
    /// </summary>
    private int lastProgress;

    private int currProgress;
    private int maxProgress;
    private IEnumerator progressIe;
    /// <summary>
    /// Always stores the new current and maximum. Hiding stops a running animation and jumps
    /// lastProgress to the current value, so the next show starts there. Showing cancels any
    /// animation in flight and starts a new one from lastProgress to _curr.
    /// </summary>
    public void BattleProgressCtrl(bool _flag, int _curr, int _max)
    {
        maxProgress = _max;
        currProgress = _curr;
        if (_flag == false)//隐藏
        {
            if (progressIe != null)
            {
                m_uiItemManager.StopCoroutine(progressIe);
                lastProgress = currProgress;
            }
            if (BattleProgressObj.activeSelf)
                BattleProgressObj.SetActive(false);
        }
        else
        {
            if (!BattleProgressObj.activeSelf)
                BattleProgressObj.SetActive(true);
            if (progressIe != null)
                m_uiItemManager.StopCoroutine(progressIe);
            progressIe = BattleProgressChange();
            m_uiItemManager.StartCoroutine(progressIe);
        }
    }
    /// <summary>
    /// Maps a 0..1 fill to the icon's spot beside the bar: y runs from -200 at 0 to 400 at 1, and x
    /// stays at 500.
    /// </summary>
    private Vector3 ProgressPos(float _fill)
    {
        Vector3 vec = new Vector3(500, -200 + 600 * _fill, 0);
        return vec;
    }

    /// <summary>
    /// Over 1.5 s, interpolates the progress count from lastProgress to currProgress and divides by
    /// maxProgress, which must not be 0. For example, going from 2 to 4 of 10, halfway through
    /// gives (2 + 2 × 0.5) / 10 = 0.3, with the icon at y -20.
    /// </summary>
    private IEnumerator BattleProgressChange()
    {
        float time = 0;
        float maxTime = 1.5f;
        while (time < maxTime)
        {
            time += Time.deltaTime;
            float _fill = (lastProgress + (currProgress - lastProgress) * (time / maxTime)) / maxProgress;
            BattleIconObj.transform.localPosition = ProgressPos(_fill);
            m_uiItemManager["FillAmt_BattleProgress"] = _fill;
            yield return 0;
        }
        lastProgress = currProgress;
    }

    /// <summary>
    /// Picks the pooled prefab for the number type and shows the number as text; any other type
    /// shows nothing.
    /// </summary>
    public void JumpNumEff(eGameNumType _type, int _num)
    {
        switch (_type)
        {
            case eGameNumType.HP:
              NumChangeEff("NumEff_Hp", ""+_num);
                break;
            case eGameNumType.Coin:
             NumChangeEff("NumEff_Coin", "" + _num);

                break;
            case eGameNumType.Score:
                NumChangeEff("NumEff_Score", "" + _num);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Spawns a floating number from the NumEff pool next to the player. It moves 150 units up over
    /// 1 s, grows to scale 3 in 0.3 s, then shrinks to 0.1 in 0.7 s, so the two scale stages add up
    /// to the move's 1 s. It despawns when the move ends.
    /// </summary>
    private void NumChangeEff(string _objName,string _content)
    {
        Transform _obj = PathologicalGames.PoolManager.Pools["NumEff"].Spawn(_objName);
        _obj.position = ReturnPos();
        _obj.localScale = new Vector3(1, 1, 1);
        _obj.GetComponent<UILabel>().text = _content;
        Vector3 vec = _obj.localPosition + new Vector3(0, 150, 0);
        TweenPosition tp = TweenPosition.Begin(_obj.gameObject, 1, vec);
        // Finish handlers are cleared because a respawned object can still carry the tween from an
        // earlier use.
        tp.onFinished.Clear();
        _obj.localScale = new Vector3(1, 1, 1);
        TweenScale ts = TweenScale.Begin(_obj.gameObject, 0.3f, new Vector3(3,3f,3f));
        ts.onFinished.Clear();
        ts.AddOnFinished(delegate() { TweenScale.Begin(_obj.gameObject, 0.7f, new Vector3(0.1f, 0.1f, 0.1f)); });
        tp.AddOnFinished(delegate()
        {
            // The IsSpawned check skips despawning an object the pool has already taken back.
            if (PathologicalGames.PoolManager.Pools["NumEff"].IsSpawned(_obj.transform))
                PathologicalGames.PoolManager.Pools["NumEff"].Despawn(_obj.transform);
        });
    }

    /// <summary>
    /// Projects role 0's world position to screen pixels with the map camera, offsets it 50 px
    /// right and up, and converts it to a world point for the UI camera.
    /// </summary>
    private Vector3 ReturnPos()
    {   
        Vector3 vec = SelectLevel.Instance.mapCamera.WorldToScreenPoint(GameManager.gameBase.GetRole(0).thisT.position);
        // Depth is zeroed before the UI camera converts the point back.
        vec.z = 0;
        vec+=new Vector3(50f,50f,0);
        return   SelectLevel.Instance.uiCamera.ScreenToWorldPoint(vec);
    }

    /// <summary>
    /// Pauses the music, freezes scaled time, shows the pause view with its scale effect and sets
    /// the shared GamePause flag.
    /// </summary>
    public void GamePause()
    {
        SoundManager.instance.PauseBGMusic();
        Time.timeScale = 0;
        (m_uiItemManager["Obj_PauseView"] as GameObject).SetActive(true);
        UIAnimationManager.Instance.Effect_ViewTwScale(m_uiItemManager["Obj_PauseView"] as GameObject);
        MainGameBase.GamePause = true;
    }

    /// <summary>
    /// Clears the pause flag, resumes the music and hides the view. Time.timeScale stays at 0 while
    /// guidance is waiting or a chat is running.
    /// </summary>
    private void GameContinue()
    {
        MainGameBase.GamePause = false;
        SoundManager.instance.ContinueBGMusic();
        (m_uiItemManager["Obj_PauseView"] as GameObject).SetActive(false);
        if (Guidance.instance.IsWait || ChatManager.instance.IsChating)
        { }
        else
            Time.timeScale = 1;
    }

    /// <summary>
    /// Reports the level as failed under its battle id and restores the time scale, which would
    /// otherwise stay 0 across the scene load. It then releases game data and loads the main scene.
    /// </summary>
    private void Back2Main()
    {
        Umeng.GA.FailLevel(CoreDataManager.Instance.BattleData.id.ToString());
        Time.timeScale = 1;
        (m_uiItemManager["Obj_PauseView"] as GameObject).SetActive(false);
        GameManager.instance.ReleaseGameData();
        Application.LoadLevel("MainScene");
    }

    #region relive
    /// <summary>
    /// reliveAction is the callback from ReliveView that runs on a successful revive. isRelive ends
    /// the countdown loop and is set by both ReliceSucced and GiveUp.
    /// </summary>
    private Action reliveAction;
    private bool isRelive;

    /// <summary>
    /// Opens the revive dialog, with price text chosen by whether ReliveCount is 0. The entry
    /// animation calls StartReliveCountDown when it finishes. The old click handlers on the revive
    /// trigger are cleared and the revive button is bound to ReliveBtn.
    /// </summary>
    public void ReliveView(Action reliveEvent)
    {
        isRelive = false;

        m_uiItemManager["FillAmt_ReliveCD"] = 1.0f;
        m_uiItemManager["Label_ReliveView"] = CoreDataManager.Instance.ReliveCount == 0 ? "0.1元信息费(每日首次复活)" : "50能量罐";
        (m_uiItemManager["Obj_ReliveView"] as GameObject).SetActive(true);

        UIAnimationManager.Instance.Eff_ReliveBiew(
            m_uiItemManager["Obj_ReliveView"] as GameObject,
            m_uiItemManager["Obj_ReliveLabel"] as GameObject,
            m_uiItemManager["Obj_ReliveShadow"] as GameObject,
            m_uiItemManager["Obj_ReliveLine"] as GameObject,
            StartReliveCountDown
            );

        reliveAction = reliveEvent;

        ReliveBtnObj.GetComponent<UIEventTrigger>().onClick.Clear();


        m_uiItemManager["Btn_ReliveView_Relive"] = new EventDelegate(delegate() { ReliveBtn(); });
    }

    /// <summary>
    /// Shows the mask and freezes time, which also pauses the ReliveTime countdown. With
    /// ReliveCount 0 it pays through IAPController with a callback that restores time and gives up;
    /// otherwise it buys a reborn with GiveUp as the callback.
    /// </summary>
    private void ReliveBtn()
    {
        UIManager.GetUI<MaskViewManager>().ShowUp();
        Time.timeScale = 0;
        HttpManager.lastMessageBase = null;
        if (CoreDataManager.Instance.ReliveCount == 0)
        {
            IAPController.instance.Pay(60001, delegate()
            {
                Time.timeScale = 1;
                GiveUp();
            }, null);
        }
        else
            IAPController.instance.BuyReborn(GiveUp);
    }


    /// <summary>
    /// Starts the countdown and shows the dead label once the dialog's entry animation is done.
    /// </summary>
    private void StartReliveCountDown()
    {
        m_uiItemManager.StartCoroutine(ReliveTime());
        (m_uiItemManager["Obj_DeadLabel"] as GameObject).SetActive(true);
    }

    /// <summary>
    /// Counts the revive for star conditions, sets isRelive so the countdown ends, runs the stored
    /// callback, then closes the dialog with time restored.
    /// </summary>
    public void ReliceSucced()
    {
        GameManager.gameBase.StarDataChange(eStarCondition.ReliveCount, 1);
        isRelive = true;
        reliveAction();
        Relive();
    }

    /// <summary>
    /// Counts 5 s of scaled time and stops early once isRelive is set. The fill shows the share
    /// left; once it falls under 0.3, which is under 1.5 s left, the countdown object starts a
    /// looping fade, only once. If time runs out without a revive, a confirm dialog offers GiveUp
    /// or another ReliveBtn attempt.
    /// </summary>
    private IEnumerator ReliveTime()
    {
        float time = 5;
        m_uiItemManager["FillAmt_ReliveCD"] = 1.0f;
        TweenAlpha ta = null;
        while (time > 0 && !isRelive)
        {
            time -= Time.deltaTime;

            yield return 0;
            m_uiItemManager["FillAmt_ReliveCD"] = time / 5;

            if (((time / 5) < 0.3f) && ta == null)
            {
                ta = UITweener.Begin<TweenAlpha>(m_uiItemManager["Obj_ReliveCD"] as GameObject, 0.25f);
                ta.from = 1.0f;
                ta.to = 0.0f;
                ta.style = UITweener.Style.Loop;
                ta.Play();
            }
        }
        // Removes the blink tween component, so the next countdown starts without it.
        GameObject.Destroy(ta);
        if (!isRelive)
        {
            string _content = "是否确定不复活？";
            UIManager.GetUI<WarnManager>().ShowUpNoClose(_content, "是", "否", new EventDelegate(delegate() { GiveUp(); }), new EventDelegate(delegate() { ReliveBtn(); }));
        }
    }

    /// <summary>
    /// Restores time and hides both the revive dialog and the dead label.
    /// </summary>
    private void Relive()
    {
        Time.timeScale = 1;
        (m_uiItemManager["Obj_ReliveView"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_DeadLabel"] as GameObject).SetActive(false);
    }

    /// <summary>
    /// Restores time before ending the game through GiveUp.
    /// </summary>
    public void BuyReliveFail()
    {
        Time.timeScale = 1;
        GiveUp();
    }

    /// <summary>
    /// Stops every coroutine on the item manager, including the HP, progress and star animations,
    /// not only the countdown. It then sets isRelive, restores time, closes the revive views and
    /// ends the game with OverGame(0).
    /// </summary>
    public void GiveUp()
    {
        m_uiItemManager.StopAllCoroutines();
        isRelive = true;
        Time.timeScale = 1;
        (m_uiItemManager["Obj_DeadLabel"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_ReliveView"] as GameObject).SetActive(false);
        GameManager.gameBase.OverGame(0);
    }
    #endregion relive
    public void QTEFilled(float _filled)
    {
        m_uiItemManager["Filled_QTETime"] = _filled;
    }

    /// <summary>
    /// Shows the QTE overlay and its animation object, then the prompt for the type.
    /// </summary>
    public void QTEAnimPlay(QTEType _type)
    {
        QteYelloObj.SetActive(true);
        qteAnim.gameObject.SetActive(true);
        QteObjCtrl(_type);
    }
    public void QTEAnimStop()
    {
        QteYelloObj.SetActive(false);
        qteAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the prompt for Click, Up or Down; any other QTEType leaves all three as they
    /// were.
    /// </summary>
    private void QteObjCtrl(QTEType _type)
    {
        if (_type == QTEType.Click)
        {
            QteClickObj.SetActive(true);
            QteUpObj.SetActive(false);
            QteDownObj.SetActive(false);
        }
        else if (_type == QTEType.Up)
        {
            QteClickObj.SetActive(false);
            QteUpObj.SetActive(true);
            QteDownObj.SetActive(false);
        }
        else if (_type == QTEType.Down)
        {
            QteClickObj.SetActive(false);
            QteUpObj.SetActive(false);
            QteDownObj.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the result clip on the success animation by name, choosing the clip from _success.
    /// </summary>
    public void QTESuccess(bool _success)
    {
        if (_success)
            qteSuccessAnim.Play("Qte_Parfect");
        else
            qteSuccessAnim.Play("Qte_Pity");
    }

    /// <summary>
    /// Resets the sprite to opaque, then fades it out once over 1 s. Setting alpha first lets the
    /// fade replay after an earlier fade ended at 0.
    /// </summary>
    public void CornerAnim()
    {
        UISprite _spr = enterCornerAnimObj.GetComponent<UISprite>();
        _spr.alpha = 1f;
        TweenAlpha ta = UITweener.Begin<TweenAlpha>(enterCornerAnimObj.gameObject, 1.0f);
        ta.from = 1;
        ta.to = 0;
        ta.style = UITweener.Style.Once;
    }
}
