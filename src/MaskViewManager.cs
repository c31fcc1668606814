/*
 * Creates the mask prefab under "UI Root", hidden; ShowUp shows it, and Hide hides it except while
 * a chat runs.
 */
using UnityEngine;

public class MaskViewManager
{
    private GameObject m_thisObj;

    public MaskViewManager()
    {
        m_thisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Other/MaskViewUI"));
        m_thisObj.SetActive(false);

    }

    public void ShowUp()
    {
        m_thisObj.SetActive(true);
    }

    public void Hide()
    {
        if (ChatManager.instance.IsChating)
            return;

        m_thisObj.SetActive(false);
    }
}
