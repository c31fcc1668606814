using UnityEngine;

/// <summary>
/// About popup opened from the login screen; shows the text IAPController.GetAbout builds.
/// </summary>
public class AboutUI
{
    GameObject m_thisObj;
    UIItemManager m_uiItemManager;

    public AboutUI()
    {
        m_thisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/AboutUI"));
        m_uiItemManager = m_thisObj.GetComponent<UIItemManager>();

        m_uiItemManager["Btn_Close"] = new EventDelegate(() => { m_thisObj.SetActive(false); });
    }

    public void ShowUp()
    {
        m_thisObj.SetActive(true);
        m_uiItemManager["Label_About"] = IAPController.instance.GetAbout();
    }
}
