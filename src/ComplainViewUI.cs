/*
 * Builds a small popup under UI Root whose phone button calls IAPController.CallPhone and then
 * closes it, and whose close button only hides it. IsInThisView makes a second ShowUp while open
 * do nothing; Hide clears the flag again.
 */
using UnityEngine;

public class ComplainViewUI
{
    public bool IsInThisView = false;
    private UIItemManager m_uiItemManager;
    private GameObject m_thisObj;

    public ComplainViewUI()
    {
        m_thisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/ComplainViewUI"));
        m_uiItemManager = m_thisObj.GetComponent<UIItemManager>();

        m_uiItemManager["Btn_Phone"] = new EventDelegate(() => { Btn(); });
        m_uiItemManager["Btn_Close"] = new EventDelegate(() => { Hide(); });
    }

    public void ShowUp()
    {
        if (IsInThisView)
        {
            return;
        }
        IsInThisView = true;
        UIAnimationManager.Instance.Effect_ViewTwScale(m_thisObj);
        Init();
    }

    public void Hide()
    {
        m_thisObj.SetActive(false);
        IsInThisView = false;
    }

    private void Init()
    {
    }

    private void Btn()
    {
        IAPController.instance.CallPhone();
        Hide();
    }
}
