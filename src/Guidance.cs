/*
 * Runs a step-by-step new-player tutorial and some one-off feature tips on top of the NGUI
 * screens. GuideanceEnter takes a step number, reports it through PlayerMessageHandler, stores it
 * in CoreDataManager and wires a chain of callbacks. Each link in the chain highlights one control
 * with a finger prefab and the mask, then waits for one click on it. That click runs the next
 * link, which may show a chat, highlight another control or jump to a later step. Feature-tip
 * flags are kept across runs in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Guidance : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is null until this component has woken. The play-guide chain and the
    /// Succed methods reach this object through it.
    /// </summary>
    public static Guidance instance = null;

    public UICamera guidanceCamera;

    /// <summary>
    /// Set true on entering any step number up to 11, and cleared only by OverGuidance.
    /// </summary>
    public bool IsInGuidance = false;

    /// <summary>
    /// True from GuideToTask until the market sure button is clicked at the end of
    /// GuideToPlayFirstBattle.
    /// </summary>
    public bool IsInPlayGuidance = false;

    /// <summary>
    /// True while a step or tip has frozen the game with Time.timeScale 0 and is waiting for the
    /// player. It is cleared when play resumes.
    /// </summary>
    public bool IsWait = false;

    public GameObject InGameCtrlObj;

    /// <summary>
    /// Holds which QTE gesture tutorial is running. The GuideQte methods set it, and their Succed
    /// counterparts reset it to none.
    /// </summary>
    public eQteType GuiningType = eQteType.none;

    public void Awake()
    {
        // Step 10 stores -1 and OverGuidance stores 11. With either value and no pending
        // IsWaitGuidance, the guidance camera is destroyed at startup.
        if (CoreDataManager.Instance.GuidanceIndex == -1 || CoreDataManager.Instance.GuidanceIndex == 11)
        {
            if (!CoreDataManager.Instance.IsWaitGuidance)
                DestoryCamera();
        }
        // In-game controls stay hidden until step 6 turns them on.
        InGameCtrlObj.SetActive(false);
        instance = this;
    }

    public void DestoryCamera()
    {
        if (guidanceCamera.gameObject != null)
            GameObject.Destroy(guidanceCamera.gameObject);
    }

    /// <summary>
    /// Entry point for tutorial step _index. Steps above 11 return at once. Steps of 0 or below
    /// reach the default branch and only log, but IsInGuidance has already been set by then. Most
    /// steps report and save their index before wiring their chain.
    /// </summary>
    public void GuideanceEnter(int _index)
    {
        if (_index > 11)
            return;
        IsInGuidance = true;
        switch (_index)
        {
            // Step 1 chain: click sign-in, then the warning page's confirm button, then chat 20,
            // then the sign-in close button. Only then is step 2 saved and step 3 entered.
            case 1:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                CoreDataManager.Instance.GuidanceIndex = _index;
                UIManager.GetUI<LoginViewUI>().Hide();
                UIManager.GetUI<MainSceneBottomUI>().ShowUp();
                UIManager.GetUI<MainSceneTopUI>().ShowUp();
                UIManager.GetUI<SignInUI>().ShowUp();
                // The lambdas are defined inside-out but run outside-in: action_01 fires on the
                // sign button click, and it registers the next highlight.
                Action action_01 = () =>
                {
                    Action _action_02 = () =>
                    {
                        Action _action_01 = () =>
                        {
                            CoreDataManager.Instance.GuidanceIndex = 2;
                            PlayerMessageHandler.SendGuidanceIndex(2);
                            JumpToIndex(3);
                        };

                        GetGuidanceObjAndFinger(UIManager.GetUI<SignInUI>().CloseBtn, _action_01);
                    };
                    WarnPageGuidance(() =>
                    {
                        ChatManager.instance.ShowChat(20, _action_02);
                    });
                };
                GetGuidanceObjAndFinger(UIManager.GetUI<SignInUI>().SignBtn, action_01);
                break;
            // Step 2 reports itself without saving to GuidanceIndex and goes straight into step 3.
            case 2:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                JumpToIndex(3);
                break;
            case 3:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                CoreDataManager.Instance.GuidanceIndex = _index;
                UIManager.GetUI<LoginViewUI>().Hide();
                UIManager.GetUI<MainSceneBottomUI>().ShowUp();
                UIManager.GetUI<MainSceneTopUI>().ShowUp();
                // Step 3 shows chat 1 and then highlights the start button. Clicking that button
                // hides the bottom bar and enters step 4.
                Action action_02;
                {
                    Action _action_02 = () =>
                    {
                        UIManager.GetUI<MainSceneBottomUI>().Hide();
                        JumpToIndex(4);
                    };
                    action_02 = () =>
                    {
                        GetGuidanceObjAndFinger(UIManager.GetUI<MainSceneBottomUI>().StartBtn, _action_02);
                    };
                }
                ChatManager.instance.ShowChat(1, action_02);
                break;
            case 4:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                CoreDataManager.Instance.GuidanceIndex = _index;
                UIManager.GetUI<LoginViewUI>().Hide();
                UIManager.GetUI<MainSceneTopUI>().ShowUp();
                UIManager.GetUI<MarketViewUI>().ShowUp();

                {
                    Action _action_02 = () =>
                    {
                        JumpToIndex(5);
                    };
                    // Step 4 waits on a TimerControl. Its check sets overTimer once
                    // MarketViewUI.RandomBufObj is non-null. The final callback then flags the
                    // market view as guided and places a finger over that object. Time scale is
                    // set back to 1 before the wait starts.
                    TimerControl tc = new TimerControl(10f, 0f);
                    Time.timeScale = 1f;
                    StartCoroutine(TimerControl.Timer(tc, null, () => {
                        if (UIManager.GetUI<MarketViewUI>().RandomBufObj != null)
                        {
                            tc.overTimer = true;
                        }
                    }, () => {
                        UIManager.GetUI<MarketViewUI>().IsInGuidance = true;
                        // Uses the reset-position helper, so the finger sits at the object's
                        // position under the guidance camera instead of being parented to the
                        // object.
                        GetGuidanceResetPosition(UIManager.GetUI<MarketViewUI>().RandomBufObj, _action_02);
                    }));
                }
                break;
            case 5:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                CoreDataManager.Instance.GuidanceIndex = _index;
                UIManager.GetUI<LoginViewUI>().Hide();
                UIManager.GetUI<MainSceneTopUI>().ShowUp();
                UIManager.GetUI<MarketViewUI>().ShowUp();
                Action action_04;
                {
                    Action _action_02 = () =>
                    {

                    };
                    action_04 = () =>
                    {
                        GetGuidanceObjAndFinger(UIManager.GetUI<MarketViewUI>().SureObj, _action_02);
                    };
                }
                // Step 5 shows chat 2 and then highlights the market sure button.
                ChatManager.instance.ShowChat(2, action_04);
                break;
            case 6:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                CoreDataManager.Instance.GuidanceIndex = _index;
                // Step 6 only turns on the in-game controls. No highlight or chain follows.
                InGameCtrlObj.SetActive(true);
                break;
            case 7:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                CoreDataManager.Instance.GuidanceIndex = _index;
                // Highlight with no follow-up action. The click only removes the finger and
                // restores the layers.
                GetGuidanceObjAndFinger(UIManager.GetUI<MainGameUI>().ReliveBtnObj);
                break;
            case 8:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                CoreDataManager.Instance.GuidanceIndex = _index;
                // Steps 8 and 9 freeze the game and set IsWait before their chat. They unfreeze
                // only after the highlighted shield or skill button is clicked.
                IsWait = true;
                Time.timeScale = 0f;
                Action actionTale_01;
                {
                    Action _acton_01 = () =>
                    {
                        IsWait = false;
                        Time.timeScale = 1f;
                    };
                    actionTale_01 = () =>
                    {
                        GetGuidanceObjAndFinger(UIManager.GetUI<MainGameUI>().ShieldBtnObj, _acton_01);
                    };
                }
                ChatManager.instance.ShowChat(3, actionTale_01);
                break;
            case 9:
                PlayerMessageHandler.SendGuidanceIndex(_index);
                CoreDataManager.Instance.GuidanceIndex = _index;
                IsWait = true;
                Time.timeScale = 0f;
                Action actionTale_02;
                {
                    Action _acton_01 = () =>
                    {
                        IsWait = false;
                        Time.timeScale = 1f;
                    };
                    actionTale_02 = () =>
                    {
                        GetGuidanceObjAndFinger(UIManager.GetUI<MainGameUI>().SkillBtnObj, _acton_01);
                    };
                }
                ChatManager.instance.ShowChat(4, actionTale_02);
                break;
            case 10:
                // Step 10 reports 11 to the server but stores -1 locally before the card
                // highlight. Step 11 later stores 11 locally through OverGuidance.
                PlayerMessageHandler.SendGuidanceIndex(11);
                CoreDataManager.Instance.GuidanceIndex = -1;
                Action action_03 = () =>
                {

                };
                GetGuidanceObjAndFingerTrans(UIManager.GetUI<GameSettlementUI>().CardObj, action_03);
                break;
            case 11:
                Action action_05 = () =>
                {
                    OverGuidance();
                };
                // Step 11 sends nothing to the server. Clicking collect-all ends the tutorial.
                GetGuidanceObjAndFinger(UIManager.GetUI<GameSettlementUI>().AllGetObj, action_05);
                break;
            default:
                Debug.LogWarning("新手引导步骤无效 ： " + _index);
                break;

        }
    }

    /// <summary>
    /// Highlights the settlement collect-all button on its own, with no follow-up action.
    /// </summary>
    public void CardGuide()
    {
        GetGuidanceObjAndFinger(UIManager.GetUI<GameSettlementUI>().AllGetObj);
    }

    /// <summary>
    /// Re-enters GuideanceEnter synchronously, so chained steps run in the same call stack (for
    /// example, step 2 into step 3).
    /// </summary>
    private void JumpToIndex(int _index)
    {
        GuideanceEnter(_index);

    }

    /// <summary>
    /// Highlights the warning page's confirm button and runs _action on its first click.
    /// </summary>
    private void WarnPageGuidance(Action _action = null)
    {
        GetGuidanceObjAndFinger(UIManager.GetUI<WarnManager>().SuerBtn, _action);
    }

    /// <summary>
    /// Unlike the other helpers, this puts the finger under the guidance camera and moves only _obj
    /// itself to layer 17, not its children. ResetUILayer still sets the direct children to 15
    /// afterwards.
    /// </summary>
    private void GetGuidanceResetPosition(GameObject _obj, Action _action = null)
    {
        GameObject _fingerObj = NGUITools.AddChild(guidanceCamera.gameObject, Resources.Load<GameObject>("UI/Items/Finger"));
        // Converting world to screen and back through the same main UI camera puts the finger at
        // the target's world position.
        Vector3 temp = UICamera.mainCamera.WorldToScreenPoint(_obj.transform.position);
        _fingerObj.transform.position = UICamera.mainCamera.ScreenToWorldPoint(temp);
        _obj.layer = 17;
        UIManager.GetUI<MaskViewManager>().ShowUp();
        Action action_01 = () =>
        {
            GameObject.Destroy(_fingerObj);
            ResetUILayer(_obj);
            if (_action != null)
                _action();
        };
        // The handler is appended as one-shot, so it runs only on the first click of the same
        // object.
        _obj.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(new EventDelegate.Callback(action_01)) { oneShot = true });
    }

    /// <summary>
    /// Core highlight. The finger is a child of the target, so it moves with it. The target and its
    /// direct children go to layer 17 and the mask is shown. A one-shot click handler destroys the
    /// finger, resets the layers and runs _action. The mask is left showing after the click.
    /// </summary>
    private void GetGuidanceObjAndFinger(GameObject _obj, Action _action = null)
    {

        GameObject _fingerObj = NGUITools.AddChild(_obj, Resources.Load<GameObject>("UI/Items/Finger"));
        _obj.layer = 17;
        // GetComponentInChildren<Transform> returns _obj's own Transform. Iterating a Transform
        // yields only its direct children, so grandchildren keep their layer.
        foreach (Transform child in _obj.GetComponentInChildren<Transform>())
        {
            child.gameObject.layer = 17;
        }
        UIManager.GetUI<MaskViewManager>().ShowUp();
        Action action_01 = () =>
        {
            GameObject.Destroy(_fingerObj);
            ResetUILayer(_obj);
            if (_action != null)
                _action();
        };
        _obj.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(new EventDelegate.Callback(action_01)) { oneShot = true });
    }

    /// <summary>
    /// Same as GetGuidanceObjAndFinger, except the finger is reparented to "UI Root" after it is
    /// created. Assigning Transform.parent keeps the world position, so the finger stays over the
    /// target but no longer moves with it.
    /// </summary>
    private void GetGuidanceObjAndFingerTrans(GameObject _obj, Action _action = null)
    {

        GameObject _fingerObj = NGUITools.AddChild(_obj, Resources.Load<GameObject>("UI/Items/Finger"));
        
        _fingerObj.transform.parent = GameObject.Find("UI Root").transform;
        _obj.layer = 17;
        foreach (Transform child in _obj.GetComponentInChildren<Transform>())
        {
            child.gameObject.layer = 17;
        }
        UIManager.GetUI<MaskViewManager>().ShowUp();
        Action action_01 = () =>
        {
            GameObject.Destroy(_fingerObj);
            ResetUILayer(_obj);
            if (_action != null)
                _action();
        };
        _obj.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(new EventDelegate.Callback(action_01)) { oneShot = true });
    }

    /// <summary>
    /// Same body as GetGuidanceObjAndFingerTrans. GuideTask uses it for the task screen button.
    /// </summary>
    private void GetGuidanceObjFingerPos(GameObject _obj, Action _action = null)
    {
        GameObject _fingerObj = NGUITools.AddChild(_obj, Resources.Load<GameObject>("UI/Items/Finger"));
        _fingerObj.transform.parent = GameObject.Find("UI Root").transform;
        _obj.layer = 17;
        foreach (Transform child in _obj.GetComponentInChildren<Transform>())
        {
            child.gameObject.layer = 17;
        }
        UIManager.GetUI<MaskViewManager>().ShowUp();
        Action action_01 = () =>
        {
            GameObject.Destroy(_fingerObj);
            ResetUILayer(_obj);
            if (_action != null)
                _action();
        };
        _obj.GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(new EventDelegate.Callback(action_01)) { oneShot = true });
    }

    /// <summary>
    /// Undoes the raise to layer 17 by putting _obj and its direct children on layer 15, whatever
    /// layer they had before.
    /// </summary>
    private void ResetUILayer(GameObject _obj)
    {
        _obj.layer = 15;
        foreach (Transform child in _obj.GetComponentInChildren<Transform>())
        {
            child.gameObject.layer = 15;
        }
    }

    /// <summary>
    /// Storing 11 makes the next Awake destroy the guidance camera unless IsWaitGuidance is set. It
    /// also raises the static IsGetGuidanceReward flag.
    /// </summary>
    private void OverGuidance()
    {
        CoreDataManager.Instance.GuidanceIndex = 11;
        InGameCtrlObj.SetActive(false);
        CoreDataManager.IsGetGuidanceReward = true;
        IsInGuidance = false;
    }

    /// <summary>
    /// Reads the first novice reward row and shows each filled reward slot. The reward view's
    /// callback starts GuideToTask.
    /// </summary>
    public void ShowNoviceReward()
    {
        StaticStarRewardData tempdata = CoreStaticDataManager.instance.m_lstStaticNoviceRewardData[0];
        if (tempdata == null)
            return;
        List<string> tempIcons = new List<string>();
        List<int> tempNums = new List<int>();
        // A slot counts only when its type is nonzero. Its icon and count are added together, so
        // both lists stay index-aligned. For example, types 3,0,2,0,0 give two entries: slots one
        // and three.
        if (tempdata.reward1Type != 0)
        {
            UIIconData tempicon = new UIIconData();
            tempIcons.Add(tempicon.IconSpriteName(tempdata.reward1Id, (eMallType)tempdata.reward1Type));
            tempNums.Add(tempdata.reward1Number);
        }
        if (tempdata.reward2Type != 0)
        {
            UIIconData tempicon2 = new UIIconData();
            tempIcons.Add(tempicon2.IconSpriteName(tempdata.reward2Id, (eMallType)tempdata.reward2Type));
            tempNums.Add(tempdata.reward2Number);
        }
        if (tempdata.reward3Type != 0)
        {
            UIIconData tempicon3 = new UIIconData();
            tempIcons.Add(tempicon3.IconSpriteName(tempdata.reward3Id, (eMallType)tempdata.reward3Type));
            tempNums.Add(tempdata.reward3Number);
        }
        if (tempdata.reward4Type != 0)
        {
            UIIconData tempicon4 = new UIIconData();
            tempIcons.Add(tempicon4.IconSpriteName(tempdata.reward4Id, (eMallType)tempdata.reward4Type));
            tempNums.Add(tempdata.reward4Number);
        }
        if (tempdata.reward5Type != 0)
        {
            UIIconData tempicon5 = new UIIconData();
            tempIcons.Add(tempicon5.IconSpriteName(tempdata.reward5Id, (eMallType)tempdata.reward5Type));
            tempNums.Add(tempdata.reward5Number);
        }
        UIManager.GetUI<RewardViewUI>().ShowOneByOne(CoreStaticDataManager.instance.GetDescriptionByID(tempdata.description).description,
            tempIcons, tempNums, true, new EventDelegate(new EventDelegate.Callback(GuideToTask))); 
    }

    /// <summary>
    /// Second tutorial chain, reached after the novice reward: task button, then chat 21, then
    /// GuideTask.
    /// </summary>
    public void GuideToTask()
    {
        IsInPlayGuidance = true;
        Action action_01 = () =>
        {
            ChatManager.instance.ShowChat(21, () =>
            {
                GuideTask();
            });
        };
        GetGuidanceObjAndFinger(UIManager.GetUI<MainSceneTopUI>().TaskBtnObj, action_01);
    }

    /// <summary>
    /// Task screen button, then its back button, then GuideToPlayFirstBattle.
    /// </summary>
    public void GuideTask()
    {
        Action action_01 = () =>
        {
            Action _action02 = () =>
            {
                GuideToPlayFirstBattle();
            };

            GetGuidanceObjAndFinger(UIManager.GetUI<TaskAndAchievementUI>().BtnBackObj, _action02);
        };
        GetGuidanceObjFingerPos(UIManager.GetUI<TaskAndAchievementUI>().BtnObj, action_01);
    }

    /// <summary>
    /// Start button, then chat 5, then first battle, then battle start, then market sure. That
    /// final click clears IsInPlayGuidance.
    /// </summary>
    public void GuideToPlayFirstBattle()
    {
        Action action_01 = () =>
        {
            Action _action02 = () =>
            {
                // The first-battle button gets its finger and click handler here once chat 5
                // closes.
                GetGuidanceObjAndFinger(UIManager.GetUI<BattleMapUI>().FirstBattle, () =>
                {
                    Action _action01 = () =>
                        {
                            GetGuidanceObjAndFinger(UIManager.GetUI<MarketViewUI>().SureObj, () =>
                            {
                                Guidance.instance.IsInPlayGuidance = false;
                            });
                        };
                    GetGuidanceObjAndFinger(UIManager.GetUI<BattleDetailInfoUI>().StartObj, _action01);
                });
            };
            ChatManager.instance.ShowChat(5, () =>
            {
                _action02();
            });
        };
        GetGuidanceObjAndFinger(UIManager.GetUI<MainSceneBottomUI>().StartBtn, action_01);
    }

    /// <summary>
    /// Ends the play guide: clears the wait flag, destroys the guidance camera and hides the mask
    /// that the highlights left up.
    /// </summary>
    public void OverGuideToFirstBattle()
    {
        CoreDataManager.Instance.IsWaitGuidance = false;
        DestoryCamera();
        UIManager.GetUI<MaskViewManager>().Hide();
    }

    /// <summary>
    /// Feature-tip flags are stored in PlayerPrefs as 0 or 1. An unset key reads as 0, so each flag
    /// is false until its tip or Succed method sets it.
    /// </summary>
    public bool SkillGuide
    {
        get
        {
            return System.Convert.ToBoolean(PlayerPrefs.GetInt("ActiveSkill"));
        }
        set
        {
            PlayerPrefs.SetInt("ActiveSkill", System.Convert.ToInt32(value));
        }
    }
    public bool LevelUpGuide
    {
        get
        {
            return System.Convert.ToBoolean(PlayerPrefs.GetInt("LevelUp"));
        }
        set
        {
            PlayerPrefs.SetInt("LevelUp", System.Convert.ToInt32(value));
        }
    }
    public bool EndlessBattleGuide
    {
        get
        {
            return System.Convert.ToBoolean(PlayerPrefs.GetInt("EndlessOpen"));
        }
        set
        {
            PlayerPrefs.SetInt("EndlessOpen", System.Convert.ToInt32(value));
        }
    }
    public bool QteClickGuide
    {
        get
        {
            return System.Convert.ToBoolean(PlayerPrefs.GetInt("QteClickGuide"));
        }
        set
        {
            PlayerPrefs.SetInt("QteClickGuide", System.Convert.ToInt32(value));
        }
    }
    public bool QteSlideUpGuide
    {
        get
        {
            return System.Convert.ToBoolean(PlayerPrefs.GetInt("QteSlideUpGuide"));
        }
        set
        {
            PlayerPrefs.SetInt("QteSlideUpGuide", System.Convert.ToInt32(value));
        }
    }
    public bool QteSlideDownGuide
    {
        get
        {
            return System.Convert.ToBoolean(PlayerPrefs.GetInt("QteSlideDownGuide"));
        }
        set
        {
            PlayerPrefs.SetInt("QteSlideDownGuide", System.Convert.ToInt32(value));
        }
    }
    public bool QteSlideLeftGuide
    {
        get
        {
            return System.Convert.ToBoolean(PlayerPrefs.GetInt("QteSlideLeftGuide"));
        }
        set
        {
            PlayerPrefs.SetInt("QteSlideLeftGuide", System.Convert.ToInt32(value));
        }
    }
    public bool QteSlideRightGuide
    {
        get
        {
            return System.Convert.ToBoolean(PlayerPrefs.GetInt("QteSlideRightGuide"));
        }
        set
        {
            PlayerPrefs.SetInt("QteSlideRightGuide", System.Convert.ToInt32(value));
        }
    }

    /// <summary>
    /// Each QTE tutorial freezes time, blocks input and records the gesture. After its chat it
    /// shows the finger, only when MainGameUI is present and in view, and gives control back. Time
    /// stays frozen until the matching Succed call.
    /// </summary>
    public void GuideToQteClick()
    {
        ParkourCtrl.instance.canCtrl = false;
        Time.timeScale = 0f;
        IsWait = true;
        GuiningType = eQteType.click;
        ChatManager.instance.ShowChat(9, () =>
        {
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            {
                UIManager.GetUI<MainGameUI>().QteDownFinger.SetActive(true);
            }
            ParkourCtrl.instance.canCtrl = true;
        });
    }

    /// <summary>
    /// Restores normal speed, saves the gesture flag to PlayerPrefs, clears the wait and hides the
    /// finger.
    /// </summary>
    public void GuideQteClickSucced()
    {
        Time.timeScale = 1f;
        Guidance.instance.QteClickGuide = true;
        IsWait = false;
        GuiningType = eQteType.none;
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().QteDownFinger.SetActive(false);
        }
    }

    public void GuideQteSlideUp()
    {
        ParkourCtrl.instance.canCtrl = false;
        Time.timeScale = 0f;
        IsWait = true;
        GuiningType = eQteType.up;
        ChatManager.instance.ShowChat(10, () =>
        {
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            {
                UIManager.GetUI<MainGameUI>().QteUpFinger.SetActive(true);
            }
            ParkourCtrl.instance.canCtrl = true;
        });
    }
    public void GuideQteSlideUpSucced()
    {
        Time.timeScale = 1f;
        Guidance.instance.QteSlideUpGuide = true;
        IsWait = false;
        GuiningType = eQteType.none;
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().QteUpFinger.SetActive(false);
        }
    } 

    public void GuideQteSlideDown()
    {
        ParkourCtrl.instance.canCtrl = false;
        Time.timeScale = 0f;
        IsWait = true;
        GuiningType = eQteType.down;
        ChatManager.instance.ShowChat(11, () =>
        {
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            {
                UIManager.GetUI<MainGameUI>().QteDownFinger.SetActive(true);
            }
            ParkourCtrl.instance.canCtrl = true;
        });
    }
    public void GuideQteSlideDownSucced()
    {
        Time.timeScale = 1f;
        Guidance.instance.QteSlideDownGuide = true;
        IsWait = false;
        GuiningType = eQteType.none;
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().QteDownFinger.SetActive(false);
        }
    }


    public void GuideQteSlideLeft()
    {
        ParkourCtrl.instance.canCtrl = false;
        Time.timeScale = 0f;
        IsWait = true;
        GuiningType = eQteType.left;
        ChatManager.instance.ShowChat(19, () =>
        {
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            {
                UIManager.GetUI<MainGameUI>().QteLeftFinger.SetActive(true);
            }
            ParkourCtrl.instance.canCtrl = true;
        });
    }
    public void GuideQteSlideLeftSucced()
    {
        Time.timeScale = 1f;
        Guidance.instance.QteSlideLeftGuide = true;
        IsWait = false;
        GuiningType = eQteType.none;
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().QteLeftFinger.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the other gestures, this shows the finger immediately with no chat and leaves
    /// ParkourCtrl.canCtrl unchanged.
    /// </summary>
    public void GuideQteSlideRight()
    {
        Time.timeScale = 0f;
        IsWait = true;
        GuiningType = eQteType.right;
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().QteRightFinger.SetActive(true);
        }
    }
    public void GuideQteSlideRightSucced()
    {
        Time.timeScale = 1f;
        Guidance.instance.QteSlideRightGuide = true;
        IsWait = false;
        GuiningType = eQteType.none;
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
        {
            UIManager.GetUI<MainGameUI>().QteRightFinger.SetActive(false);
        }
    }

    /// <summary>
    /// The flag is saved before the notice appears. The game stays frozen until the notice's
    /// callback resumes it.
    /// </summary>
    public void GuideToSkill()
    {
        Time.timeScale = 0f;
        SkillGuide = true;
        IsWait = true;
        UIManager.GetUI<WarnManager>().ShowUpNoClose("必杀系统已经开放，记得使用必杀哟", new EventDelegate(new EventDelegate.Callback(() =>
        {
            IsWait = false;
            Time.timeScale = 1f;
        })));
    }

    /// <summary>
    /// On the notice's callback, hides the bottom bar, opens role info and shows its level-up
    /// finger.
    /// </summary>
    public void GuideToLevelUp()
    {
        LevelUpGuide = true;
        UIManager.GetUI<WarnManager>().ShowUpNoClose("角色升级系统开放啦，点击前往给角色升级吧", new EventDelegate(new EventDelegate.Callback(() =>
        {
            UIManager.GetUI<MainSceneBottomUI>().Hide();
            UIManager.GetUI<RoleInfoUI>().ShowUp();
            UIManager.GetUI<RoleInfoUI>().LvUpFinger.SetActive(true);
        })));
    }
    /// <summary>
    /// Saves the endless flag and shows the notice.
    /// </summary>
    public void GuideToEndless()
    {
        EndlessBattleGuide = true;
        UIManager.GetUI<WarnManager>().ShowUpNoClose("无尽关卡已经开放，前往体验一下吧", new EventDelegate(new EventDelegate.Callback(() =>
        {

        })));
    }
}
