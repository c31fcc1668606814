using UnityEngine;

/// <summary>
/// Activities: the stamina gift (row 301), energy-can spend rewards (101-105) and recharge rewards
/// (201-206). Spend and recharge rows show today's amount from CoreDataManager against their condition.
/// </summary>
public class ActivityUI
{
    GameObject m_ThisObj;
    UIItemManager m_uiItemManager;
    UIItemManager m_powerItem;
    UIItemManager[] m_ecItems;
    UIItemManager[] m_rmbItems;

    /// <summary>
    /// Rows are made once, in a fixed order: the stamina row is row 0, then the spend rows, then
    /// the recharge rows. The row counts come from the static data at construction, and Init reuses
    /// these rows.
    /// </summary>
    public ActivityUI()
    {
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/ActivityUI"));
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();

        m_uiItemManager["Btn_Back"] = new EventDelegate(() => { Hide(); UIManager.GetUI<MainSceneBottomUI>().ShowUp(); });

        // One row is cloned from the Obj_Item template for each activity entry.
        GameObject gridObj = m_uiItemManager["Obj_Grid"] as GameObject;
        GameObject template = m_uiItemManager["Obj_Item"] as GameObject;
        int row = 0;

        StaticActiviyPowerData powerData = CoreStaticDataManager.instance.DicStaticActivityPowerData;
        // Each AddItem call uses the next row index. The power row's button sends its claim with
        // no local check.
        m_powerItem = AddItem(gridObj, template, row++);
        m_powerItem["Btn_Get"] = new EventDelegate(() => { MallMessageHandler.GetPowerReward(powerData.id); });

        m_ecItems = new UIItemManager[CoreStaticDataManager.instance.DicStaticActivityECSpendData.Count];
        for (int i = 0; i < m_ecItems.Length; i++)
        {
            // Declared inside the loop, so each button's lambda captures its own row's data, not
            // the last one.
            StaticActiviyECSpendData data = CoreStaticDataManager.instance.DicStaticActivityECSpendData[i];
            m_ecItems[i] = AddItem(gridObj, template, row++);
            // ECActivityInfo is read when the button is clicked, not when the row is built, so the
            // check uses today's current amount.
            m_ecItems[i]["Btn_Get"] = new EventDelegate(() => { GetReward(CoreDataManager.ECActivityInfo, data.conditionValue, () => MallMessageHandler.GetECACReward(data.id)); });
        }

        m_rmbItems = new UIItemManager[CoreStaticDataManager.instance.DicStaticActivityRMBSpendData.Count];
        for (int i = 0; i < m_rmbItems.Length; i++)
        {
            StaticActiviyRMBSSpendData data = CoreStaticDataManager.instance.DicStaticActivityRMBSpendData[i];
            m_rmbItems[i] = AddItem(gridObj, template, row++);
            m_rmbItems[i]["Btn_Get"] = new EventDelegate(() => { GetReward(CoreDataManager.RMBActivityInfo, data.conditionValue, () => MallMessageHandler.GetRMBACRward(data.id)); });
        }
    }

    public void ShowUp()
    {
        m_ThisObj.SetActive(true);
        // Labels are refreshed on every ShowUp, so amounts are current even though the rows are
        // built only once.
        Init();
    }

    public void Hide()
    {
        m_ThisObj.SetActive(false);
    }

    /// <summary>
    /// 领取成功后刷新界面
    /// </summary>
    public void GetSucced()
    {
        Init();
    }

    void Init()
    {
        StaticActiviyPowerData powerData = CoreStaticDataManager.instance.DicStaticActivityPowerData;
        // Shows both stamina windows, e.g. "12:00-14:00  18:00-20:00", separated by two spaces.
        m_powerItem["Label_Title"] = powerData.startTime1 + "-" + powerData.endTime1 + "  " + powerData.startTime2 + "-" + powerData.endTime2;
        m_powerItem["Label_Reward"] = powerData.rewardNum1;

        for (int i = 0; i < m_ecItems.Length; i++)
        {
            StaticActiviyECSpendData data = CoreStaticDataManager.instance.DicStaticActivityECSpendData[i];
            // Progress as amount/condition, e.g. 30/100 before the 100 is reached.
            m_ecItems[i]["Label_Title"] = CoreDataManager.ECActivityInfo + "/" + data.conditionValue;
            m_ecItems[i]["Label_Reward"] = data.rewardNum1;
        }

        for (int i = 0; i < m_rmbItems.Length; i++)
        {
            StaticActiviyRMBSSpendData data = CoreStaticDataManager.instance.DicStaticActivityRMBSpendData[i];
            m_rmbItems[i]["Label_Title"] = CoreDataManager.RMBActivityInfo + "/" + data.conditionValue;
            m_rmbItems[i]["Label_Reward"] = data.rewardNum1;
        }
    }

    UIItemManager AddItem(GameObject _grid, GameObject _template, int _row)
    {
        GameObject item = NGUITools.AddChild(_grid, _template);
        // Rows are stacked 120 units apart downwards: row 3 sits at y = -360.
        item.transform.localPosition = new Vector3(0, _row * -120, 0);
        item.SetActive(true);
        return item.GetComponent<UIItemManager>();
    }

    void GetReward(int _amount, int _condition, System.Action _send)
    {
        // Spend rewards are claimable once today's amount reaches the row's condition.
        if (_amount < _condition)
        {
            UIManager.GetUI<WarnManager>().ShowUp("尚未达到领取要求");
            return;
        }
        // Only reached rows send a request. The server checks again and answers a repeat claim
        // with an error.
        _send();
    }
}
