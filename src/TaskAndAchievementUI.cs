/*
 * Shows the task and achievement lists in one panel with two tabs, each backed by an NGUI
 * UIWrapContent that reuses row objects. Init rebuilds both lists from CoreDataManager.TaskInfo,
 * splitting the static entries by taskType (1 for tasks, 2 for achievements, any other type
 * dropped). It then plays the entry effects once per opening and shows the view chosen by
 * ViewType. Each view setup sets MaxIndex and either subscribes its row callback the first time or
 * forces a rewrap. The row callbacks fill the text, progress, claim button and up to two reward
 * slots. Hide deactivates the panel, and ResetUI destroys the effects so the next ShowUp plays
 * them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskAndAchievementUI
{
    /// <summary>
    /// True while the entry effects are on screen; Init plays the effects only when this is false,
    /// and ResetUI clears it.
    /// </summary>
    bool isCloseUIEff;

    enum eViewType
    {
        Task,
        Achievement
    }

    public GameObject BtnObj;
    GameObject m_ThisObj;
    UIItemManager m_UIItemManager;

    GameObject TaskViewObj;
    GameObject AchieveViewObj;

    GameObject[] CoinItemObj;

    UIWrapContent TaskWrapContent;
    UIWrapContent AchieveWrapContent;

    List<StaticTaskData> taskData;
    List<StaticTaskData> achievementData;


    /// <summary>
    /// This value persists between openings, so the panel reopens on the last tab chosen unless the
    /// guidance branch in ShowUp switches it.
    /// </summary>
    eViewType ViewType = eViewType.Task;
    GameObject MainPageEffPa;
    GameObject BackBtnObj;
    GameObject BtnLObj;
    GameObject BtnFlagObj;
    GameObject BtnFlagEffPa;
    GameObject EffTitleObj;

    public GameObject BtnBackObj;

    Vector3 BtnLObjPos;
    Vector3 BackBtnObjPos;

    int lastRealIndex;

    public TaskAndAchievementUI()
    {
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/TaskAndAchievementUI"));
        m_UIItemManager = m_ThisObj.GetComponent<UIItemManager>();

        TaskViewObj = m_UIItemManager["Obj_TaskView"] as GameObject;
        AchieveViewObj = m_UIItemManager["Obj_AchieveView"] as GameObject;

        MainPageEffPa = m_UIItemManager["Obj_MainPageEffPa"] as GameObject;

        BackBtnObj = m_UIItemManager["Obj_BackBtn"] as GameObject;
        BtnLObj = m_UIItemManager["Obj_BtnL"] as GameObject;
        BtnFlagObj = m_UIItemManager["Obj_BtnFlag"] as GameObject;
        BtnFlagEffPa = m_UIItemManager["Obj_BtnFlagEffPa"] as GameObject;

        BtnBackObj = m_UIItemManager["Obj_BtnBack"] as GameObject;

        TaskWrapContent = (m_UIItemManager["Obj_TaskGrid"] as GameObject).GetComponent<UIWrapContent>();
        AchieveWrapContent = (m_UIItemManager["Obj_AchieveGrid"] as GameObject).GetComponent<UIWrapContent>();

        // Both buttons hide this panel first, which runs ResetUI, before showing the next screen.
        m_UIItemManager["Btn_Back"] = new EventDelegate(() => { Hide(); UIManager.GetUI<MainSceneBottomUI>().ShowUp(); });
        m_UIItemManager["Btn_Bag"] = new EventDelegate(() => { Hide(); UIManager.GetUI<BagUI>().ShowUp(); });

        m_UIItemManager["Btn_Task"] = new EventDelegate(() => { TaskBtn(); });
        m_UIItemManager["Btn_Achievement"] = new EventDelegate(() => { AchieveBtn(); });

        taskData = new List<StaticTaskData>();
        achievementData = new List<StaticTaskData>();

        // The constructor fills the lists once here, but Init replaces them on every call, so the
        // views never read these first copies.
        foreach (var item in CoreDataManager.TaskInfo)
        {
            StaticTaskData sData = CoreStaticDataManager.instance.GetTaskDataById(item.Key);
            if (sData.taskType == 1)
                taskData.Add(sData);
            else if (sData.taskType == 2)
                achievementData.Add(sData);
        }


        // These positions are captured before any effect is played; Init passes them to
        // UIEffect_001 along with the off-screen points at y = -850.
        BtnLObjPos = BtnLObj.transform.localPosition;
        BackBtnObjPos = BackBtnObj.transform.localPosition;
    }

    /// <summary>
    /// During the guided play, CheckTask decides which tab opens: 1 keeps the current view, any
    /// other non-zero value switches to achievements.
    /// </summary>
    public void ShowUp()
    {
        m_ThisObj.SetActive(true);
        // With no guidance running, or a CheckTask result of 0, Init runs with whatever ViewType
        // was last used.
        if (Guidance.instance.IsInPlayGuidance && CoreDataManager.Instance.CheckTask() != 0)
        {
            if (CoreDataManager.Instance.CheckTask() == 1)
            {
                Init();
            }
            else
            {
                ViewType = eViewType.Achievement;
                Init();
            }
        }
        else
            Init();
    }

    public void Hide()
    {
        m_ThisObj.SetActive(false);
        ResetUI();
    }

    void Init()
    {
        //任务&&成就数据
        taskData = new List<StaticTaskData>();
        achievementData = new List<StaticTaskData>();

        foreach (var item in CoreDataManager.TaskInfo)
        {
            StaticTaskData sData = CoreStaticDataManager.instance.GetTaskDataById(item.Key);
            if (sData.taskType == 1)
                taskData.Add(sData);
            else if (sData.taskType == 2)
                achievementData.Add(sData);
        }

        string str = ViewType == eViewType.Task ? "任 务" : "成 就";

        // The effects run once per opening. EffTitleObj is read as the first child of
        // MainPageEffPa right after UIEffect_004 runs, and both view setups write its title label,
        // so this block must come before the switch.
        if (!isCloseUIEff)
        {
            isCloseUIEff = true;
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700, -850, 0), new Vector3(700, -850, 0));
            UIAnimationManager.Instance.UIEffect_004(MainPageEffPa, str);
            UIAnimationManager.Instance.UIEffect_007(BtnFlagObj, BtnFlagEffPa, new Vector3(0, -1000, 0));
            EffTitleObj = MainPageEffPa.transform.GetChild(0).gameObject;
        }

        switch (ViewType)
        {
            case eViewType.Task:
                TaskViewObj.SetActive(true);
                AchieveViewObj.SetActive(false);
                InitTaskView();
                break;
            case eViewType.Achievement:
                TaskViewObj.SetActive(false);
                AchieveViewObj.SetActive(true);
                InitAchievementView();
                break;
        }
    }

    /// <summary>
    /// Both effect parents are emptied so the next Init builds fresh effects instead of stacking
    /// them.
    /// </summary>
    void ResetUI()
    {
        isCloseUIEff = false;
        UIAnimationManager.Instance.DestoryEffObj(MainPageEffPa);
        UIAnimationManager.Instance.DestoryEffObj(BtnFlagEffPa);
    }

    /// <summary>
    /// Clicking the tab that is already active does nothing, so Init and the list refresh run only
    /// on a real switch.
    /// </summary>
    void TaskBtn()
    {
        if (ViewType == eViewType.Task)
            return;
        ViewType = eViewType.Task;
        Init();
    }

    void AchieveBtn()
    {
        if (ViewType == eViewType.Achievement)
            return;
        ViewType = eViewType.Achievement;
        Init();
    }

    void InitTaskView()
    {
        // Springs the view's panel to local (0, 210) with strength 8, resetting the scroll offset
        // before the rows are refilled.
        SpringPanel.Begin(TaskViewObj, new Vector3(0, 210), 8f);
        EffTitleObj.GetComponent<UIItemManager>()["Label_Title"] = "任 务";
        TaskWrapContent.SortBasedOnScrollMovement();
        // MaxIndex is Count - 1, so an empty list gives -1.
        TaskWrapContent.MaxIndex = taskData.Count - 1;
        // The callback is attached only once. Later calls set mFirstTime and call WrapContent so
        // the existing rows are refilled with the new data. Adding the handler again would run
        // TaskInitialize twice for each row.
        if (TaskWrapContent.onInitializeItem == null)
        {
            TaskWrapContent.mFirstTime = true;
            TaskWrapContent.onInitializeItem += TaskInitialize;
        }
        else
        {
            TaskWrapContent.mFirstTime = true;
            TaskWrapContent.WrapContent();
        }
    }

    void TaskInitialize(GameObject obj, int wrapIndx, int realIndex)
    {
        // A row whose index lies past the list is destroyed, not hidden.
        if (realIndex > taskData.Count - 1)
        {
            Object.Destroy(obj);
            return;
        }

        obj.SetActive(true);

        UIItemManager uiItem = obj.GetComponent<UIItemManager>();

        // Only the first five rows slide in. Each row starts at x = 1000 and tweens back to its
        // laid-out position over 0.3 s, delayed by 0.1 s per index, so row 0 moves at once and row
        // 4 after 0.4 s.
        if (realIndex < 5)
        {
            Vector3 vec = uiItem.transform.localPosition;
            uiItem.transform.localPosition = new Vector3(1000, uiItem.transform.localPosition.y, uiItem.transform.localPosition.z);
            TweenPosition tpos = UITweener.Begin<TweenPosition>(uiItem.gameObject, 0.3f);
            tpos.from = new Vector3(1000, uiItem.transform.localPosition.y, uiItem.transform.localPosition.z);
            tpos.to = vec;
            tpos.delay = realIndex * 0.1f;
        }


        StaticTaskData sTaskData = taskData[realIndex];

        uiItem["Label_Title"] = sTaskData.taskName;
        uiItem["Label_Description"] = sTaskData.description;
        uiItem["Label_BtnLabel"] = "领取";
        uiItem["FillAmt_Progress"] = CoreDataManager.TaskInfo[sTaskData.taskId].progress / CoreDataManager.TaskInfo[sTaskData.taskId].targetProgress;

        GameObject getBtnObj = uiItem["Obj_GetBtn"] as GameObject;
        (uiItem["Obj_GetBtn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        // The claim button is enabled only when progress exactly equals the target. Any other
        // value greys the sprite and label and disables the collider, so the row cannot be
        // clicked.
        if (CoreDataManager.TaskInfo[sTaskData.taskId].progress != CoreDataManager.TaskInfo[sTaskData.taskId].targetProgress)
        {
            getBtnObj.GetComponent<UISprite>().color = Color.gray;
            getBtnObj.GetComponentInChildren<UILabel>().color = Color.gray;
            getBtnObj.GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            getBtnObj.GetComponent<UISprite>().color = Color.white;
            getBtnObj.GetComponentInChildren<UILabel>().color = Color.white;
            getBtnObj.GetComponent<BoxCollider2D>().enabled = true;

            // During guidance, each claimable row that is filled overwrites BtnObj, so it ends up
            // pointing at the last such row.
            if (Guidance.instance.IsInPlayGuidance)
                BtnObj = getBtnObj;

            // sTaskData is local to this call, so each lambda captures its own task id.
            uiItem["Btn_Get"] = new EventDelegate(() => { TaskMessageHandler.SendGetReward(sTaskData.taskId); });
        }

        GameObject itemObj; UIItemManager itemMgr;
        // Reward slot 0 is shown only for a non-zero rewardType1, and a type other than the four
        // handled here gets an empty icon name. Slot 1 below follows the same rules using the
        // second set of reward fields.
        if (sTaskData.rewardType1 != 0)
        {
            itemObj = uiItem["ItemObj_0"] as GameObject;
            itemObj.SetActive(true);
            itemMgr = itemObj.GetComponent<UIItemManager>();

            string str_Icon = string.Empty;
            if (sTaskData.rewardType1 == (int)StaticTaskData.rewardType.Gold)
            {
                str_Icon = "icon_common_gold";
            }
            else if (sTaskData.rewardType1 == (int)StaticTaskData.rewardType.Cost)
            {
                str_Icon = "icon_common_power";
            }
            else if (sTaskData.rewardType1 == (int)StaticTaskData.rewardType.Strength)
            {
                str_Icon = "icon_common_strength";
            }
            else if (sTaskData.rewardType1 == (int)StaticTaskData.rewardType.Item)
            {
                str_Icon = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetItemByID(sTaskData.rewardId1).iconID).str_ResourceName;
            }
            itemMgr["Sprite_Icon"] = str_Icon;
            itemMgr["Label_Count"] = sTaskData.rewardNum1;
        }
        else
        {
            itemObj = uiItem["ItemObj_0"] as GameObject;
            itemObj.SetActive(false);
        }

        if (sTaskData.rewardType2 != 0)
        {
            itemObj = uiItem["ItemObj_1"] as GameObject;
            itemObj.SetActive(true);
            itemMgr = itemObj.GetComponent<UIItemManager>();

            string str_Icon = string.Empty;
            if (sTaskData.rewardType2 == (int)StaticTaskData.rewardType.Gold)
            {
                str_Icon = "icon_common_gold";
            }
            else if (sTaskData.rewardType2 == (int)StaticTaskData.rewardType.Cost)
            {
                str_Icon = "icon_common_power";
            }
            else if (sTaskData.rewardType2 == (int)StaticTaskData.rewardType.Strength)
            {
                str_Icon = "icon_common_strength";
            }
            else if (sTaskData.rewardType2 == (int)StaticTaskData.rewardType.Item)
            {
                str_Icon = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetItemByID(sTaskData.rewardId2).iconID).str_ResourceName;
            }
            itemMgr["Sprite_Icon"] = str_Icon;
            itemMgr["Label_Count"] = sTaskData.rewardNum2;
        }
        else
        {
            itemObj = uiItem["ItemObj_1"] as GameObject;
            itemObj.SetActive(false);
        }
        lastRealIndex = realIndex;
    }

    void InitAchievementView()
    {
        // Same as InitTaskView, but for the achievement grid. The two wrap contents keep separate
        // callbacks, and the view activation in Init decides which one is visible.
        SpringPanel.Begin(AchieveViewObj, new Vector3(0, 210), 8f);
        EffTitleObj.GetComponent<UIItemManager>()["Label_Title"] = "成 就";
        AchieveWrapContent.SortBasedOnScrollMovement();
        AchieveWrapContent.MaxIndex = achievementData.Count - 1;
        if (AchieveWrapContent.onInitializeItem == null)
        {
            AchieveWrapContent.mFirstTime = true;
            AchieveWrapContent.onInitializeItem += AchievementInitialize;
        }
        else
        {
            AchieveWrapContent.mFirstTime = true;
            AchieveWrapContent.WrapContent();
        }
    }

    void AchievementInitialize(GameObject obj, int wrapIndx, int realIndex)
    {
        // Same bound as in TaskInitialize; rows past the end of the list are destroyed.
        if (realIndex >= achievementData.Count)
        {
            Object.Destroy(obj);
            return;
        }

        obj.SetActive(true);

        UIItemManager uiItem = obj.GetComponent<UIItemManager>();

        if (realIndex < 5)
        {
            Vector3 vec = uiItem.transform.localPosition;
            uiItem.transform.localPosition = new Vector3(1000, uiItem.transform.localPosition.y, uiItem.transform.localPosition.z);
            TweenPosition tpos = UITweener.Begin<TweenPosition>(uiItem.gameObject, 0.3f);
            tpos.from = new Vector3(1000, uiItem.transform.localPosition.y, uiItem.transform.localPosition.z);
            tpos.to = vec;
            tpos.delay = realIndex * 0.1f;
        }

        // achievementData is read when the callback runs, so rows refilled after Init show the
        // rebuilt list.
        StaticTaskData sAchievementData = achievementData[realIndex];

        uiItem["Label_Title"] = sAchievementData.taskName;
        uiItem["Label_Description"] = sAchievementData.description;
        uiItem["Label_BtnLabel"] = "领取";
        uiItem["FillAmt_Progress"] = CoreDataManager.TaskInfo[sAchievementData.taskId].progress / CoreDataManager.TaskInfo[sAchievementData.taskId].targetProgress;

        (uiItem["Obj_GetBtn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        GameObject getBtnObj = uiItem["Obj_GetBtn"] as GameObject;
        // Same claim rule as for tasks. The button is active only when progress equals the target,
        // and during guidance BtnObj is taken by whichever tab filled a claimable row last.
        if (CoreDataManager.TaskInfo[sAchievementData.taskId].progress != CoreDataManager.TaskInfo[sAchievementData.taskId].targetProgress)
        {
            getBtnObj.GetComponent<UISprite>().color = Color.gray;
            getBtnObj.GetComponentInChildren<UILabel>().color = Color.gray;
            getBtnObj.GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            getBtnObj.GetComponent<UISprite>().color = Color.white;
            getBtnObj.GetComponentInChildren<UILabel>().color = Color.white;
            getBtnObj.GetComponent<BoxCollider2D>().enabled = true;

            if (Guidance.instance.IsInPlayGuidance)
                BtnObj = getBtnObj;

            uiItem["Btn_Get"] = new EventDelegate(() => { TaskMessageHandler.SendGetReward(sAchievementData.taskId); });
        }

        GameObject itemObj; UIItemManager itemMgr;
        // Reward slot 0 is hidden when rewardType1 is 0, and an unhandled reward type leaves the
        // icon name empty.
        if (sAchievementData.rewardType1 != 0)
        {
            itemObj = uiItem["ItemObj_0"] as GameObject;
            itemObj.SetActive(true);
            itemMgr = itemObj.GetComponent<UIItemManager>();

            string str_Icon = string.Empty;
            if (sAchievementData.rewardType1 == (int)StaticTaskData.rewardType.Gold)
            {
                str_Icon = "icon_common_gold";
            }
            else if (sAchievementData.rewardType1 == (int)StaticTaskData.rewardType.Cost)
            {
                str_Icon = "icon_common_power";
            }
            else if (sAchievementData.rewardType1 == (int)StaticTaskData.rewardType.Strength)
            {
                str_Icon = "icon_common_strength";
            }
            else if (sAchievementData.rewardType1 == (int)StaticTaskData.rewardType.Item)
            {
                str_Icon = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetItemByID(sAchievementData.rewardId1).iconID).str_ResourceName;
            }
            itemMgr["Sprite_Icon"] = str_Icon;
            itemMgr["Label_Count"] = sAchievementData.rewardNum1;
        }
        else
        {
            itemObj = uiItem["ItemObj_0"] as GameObject;
            itemObj.SetActive(false);
        }

        // Reward slot 1 is hidden when rewardType2 is 0; the icon rules match slot 0.
        if (sAchievementData.rewardType2 != 0)
        {
            itemObj = uiItem["ItemObj_1"] as GameObject;
            itemObj.SetActive(true);
            itemMgr = itemObj.GetComponent<UIItemManager>();

            string str_Icon = string.Empty;
            if (sAchievementData.rewardType2 == (int)StaticTaskData.rewardType.Gold)
            {
                str_Icon = "icon_common_gold";
            }
            else if (sAchievementData.rewardType2 == (int)StaticTaskData.rewardType.Cost)
            {
                str_Icon = "icon_common_power";
            }
            else if (sAchievementData.rewardType2 == (int)StaticTaskData.rewardType.Strength)
            {
                str_Icon = "icon_common_strength";
            }
            else if (sAchievementData.rewardType2 == (int)StaticTaskData.rewardType.Item)
            {
                str_Icon = CoreStaticDataManager.instance.GetResourceById(CoreStaticDataManager.instance.GetItemByID(sAchievementData.rewardId2).iconID).str_ResourceName;
            }
            itemMgr["Sprite_Icon"] = str_Icon;
            itemMgr["Label_Count"] = sAchievementData.rewardNum2;
        }
        else
        {
            itemObj = uiItem["ItemObj_1"] as GameObject;
            itemObj.SetActive(false);
        }
    }
}
