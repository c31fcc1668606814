/*
 * Drives one reusable warning dialog built from a prefab under the UI Root. Each ShowUp,
 * ShowUpNoClose and ShowUpConfirm overload picks a layout: Obj_View01 with a single Obj_ToDo
 * button, or Obj_View02 with two labelled buttons. It then sets the description, shows or hides
 * the title and close button, plays the scale effect, and wires default handlers that call Hide,
 * followed by any EventDelegates given. Click lists are cleared before rewiring, so handlers do
 * not pile up across showings. Hide only deactivates the root object.
 */
using System;
using UnityEngine;

public class WarnManager
{
    GameObject m_ThisObj;
    UIItemManager m_uiItemManager;

    /// <summary>
    /// Exposes the single-action Obj_ToDo button to other code.
    /// </summary>
    public GameObject SuerBtn;

    public WarnManager()
    {
        GameObject childUI = Resources.Load<GameObject>("UI/Other/WarnPageUI");
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), childUI);
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();

        SuerBtn = m_uiItemManager["Obj_ToDo"] as GameObject;

        // The close handler is wired and the dialog hidden at construction, so it starts closed.
        ResetCloseBtn();

        Hide();
    }

    /// <summary>
    /// The close button is hidden and its handler is left as it was, not reset.
    /// </summary>
    public void ShowUpNoClose(string _Description, EventDelegate _event = null)
    {
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_ToDo"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(false);
        m_uiItemManager["Sprite_CloseBtn"] = "btn_common_close";
        // This class never calls SetActive(true) on m_ThisObj; Hide is its only SetActive on that
        // object.
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        // The default closes; a non-null _event is added after it and runs once the dialog is
        // closed.
        m_uiItemManager["Btn_ToDo"] = new EventDelegate(() =>
        {
            Hide();
        });

        if (_event != null)
        {
            m_uiItemManager["Btn_ToDo"] = _event;
        }
    }

    public void ShowUpNoClose(string _Description, EventDelegate _event, EventDelegate _event02)
    {
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_ToDo"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(false);
        m_uiItemManager["Sprite_CloseBtn"] = "btn_common_close";
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        m_uiItemManager["Btn_ToDo"] = new EventDelegate(() =>
        {
            Hide();
        });

        if (_event != null)
        {
            m_uiItemManager["Btn_ToDo"] = _event;
        }
        // When both are given, both run after the close, _event first.
        if (_event02 != null)
        {
            m_uiItemManager["Btn_ToDo"] = _event02;
        }
    }

    public void ShowUp(string _Description, EventDelegate _event = null)
    {
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(false);
        // During guidance the request goes to ShowUpNoClose, so the close button stays hidden.
        if (Guidance.instance.IsInGuidance)
        {
            ShowUpNoClose(_Description, _event);
            return;
        }
        // Restores the default close handler, replacing the custom one installed by the
        // ShowUpConfirm overload that takes _closeEvent.
        ResetCloseBtn();
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_ToDo"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(false);
        m_uiItemManager["Sprite_CloseBtn"] = "btn_common_close";
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        m_uiItemManager["Btn_ToDo"] = new EventDelegate(() =>
        {
            Hide();
        });

        if (_event != null)
        {
            m_uiItemManager["Btn_ToDo"] = _event;
        }
    }

    /// <summary>
    /// Like the two-argument ShowUp but with a caller-chosen close sprite name and no guidance
    /// check.
    /// </summary>
    public void ShowUp(string _Description, EventDelegate _event,string _closeBtn)
    {
        ResetCloseBtn();
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(false);

        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_ToDo"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(false);
        m_uiItemManager["Sprite_CloseBtn"] = _closeBtn;
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        m_uiItemManager["Btn_ToDo"] = new EventDelegate(() =>
        {
            Hide();
        });

        if (_event != null)
        {
            m_uiItemManager["Btn_ToDo"] = _event;
        }
    }


    /// <summary>
    /// Two-button layout: Obj_View02 replaces View01, and each button gets its label, a default
    /// Hide handler and then its event if non-null.
    /// </summary>
    public void ShowUp(string _Description, string _label01, string _label02, EventDelegate _event01, EventDelegate _event02)
    {
        ResetCloseBtn();
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_Btn01"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        (m_uiItemManager["Obj_Btn02"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();


        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(true);
        m_uiItemManager["Sprite_CloseBtn"] = "btn_common_close";
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        m_uiItemManager["Label_Btn01"] = _label01;
        m_uiItemManager["Label_Btn02"] = _label02;
        m_uiItemManager["Btn_01"] = new EventDelegate(() =>
        {
            Hide();
        });
        m_uiItemManager["Btn_02"] = new EventDelegate(() =>
        {
            Hide();
        });

        if (_event01 != null)
        {
            m_uiItemManager["Btn_01"] = _event01;
        }
        if (_event02 != null)
        {
            m_uiItemManager["Btn_02"] = _event02;
        }
    }

    /// <summary>
    /// Same as the two-button ShowUp but with the close button hidden and ResetCloseBtn not called.
    /// </summary>
    public void ShowUpNoClose(string _Description, string _label01, string _label02, EventDelegate _event01, EventDelegate _event02)
    {
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_Btn01"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        (m_uiItemManager["Obj_Btn02"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();


        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(true);
        m_uiItemManager["Sprite_CloseBtn"] = "btn_common_close";
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        m_uiItemManager["Label_Btn01"] = _label01;
        m_uiItemManager["Label_Btn02"] = _label02;
        m_uiItemManager["Btn_01"] = new EventDelegate(() =>
        {
            Hide();
        });
        m_uiItemManager["Btn_02"] = new EventDelegate(() =>
        {
            Hide();
        });

        if (_event01 != null)
        {
            m_uiItemManager["Btn_01"] = _event01;
        }
        if (_event02 != null)
        {
            m_uiItemManager["Btn_02"] = _event02;
        }
    }

    /// <summary>
    /// Same as the two-button ShowUp except that the title is shown.
    /// </summary>
    public void ShowUpConfirm(string _Description, string _label01, string _label02, EventDelegate _event01, EventDelegate _event02)
    {
        ResetCloseBtn();
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_Btn01"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        (m_uiItemManager["Obj_Btn02"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();


        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(true);
        m_uiItemManager["Sprite_CloseBtn"] = "btn_common_close";
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        m_uiItemManager["Label_Btn01"] = _label01;
        m_uiItemManager["Label_Btn02"] = _label02;
        m_uiItemManager["Btn_01"] = new EventDelegate(() =>
        {
            Hide();
        });
        m_uiItemManager["Btn_02"] = new EventDelegate(() =>
        {
            Hide();
        });

        if (_event01 != null)
        {
            m_uiItemManager["Btn_01"] = _event01;
        }
        if (_event02 != null)
        {
            m_uiItemManager["Btn_02"] = _event02;
        }
    }

    /// <summary>
    /// Titled single-button variant with a caller-chosen close sprite.
    /// </summary>
    public void ShowUpConfirm(string _Description, EventDelegate _event, string _closeBtn)
    {
        ResetCloseBtn();
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(true);

        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_ToDo"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(false);
        m_uiItemManager["Sprite_CloseBtn"] = _closeBtn;
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        m_uiItemManager["Btn_ToDo"] = new EventDelegate(() =>
        {
            Hide();
        });

        if (_event != null)
        {
            m_uiItemManager["Btn_ToDo"] = _event;
        }
    }

    public void ShowUpConfirm(string _Description, EventDelegate _event, string _closeBtn, Action _closeEvent)
    {
        (m_uiItemManager["Obj_Title"] as GameObject).SetActive(true);

        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_ToDo"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();

        (m_uiItemManager["Obj_View01"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_View02"] as GameObject).SetActive(false);
        m_uiItemManager["Sprite_CloseBtn"] = _closeBtn;
        UIAnimationManager.Instance.Effect_ViewTwScale(m_ThisObj);
        m_uiItemManager["Label_Description"] = _Description;
        m_uiItemManager["Btn_ToDo"] = new EventDelegate(() =>
        {
            Hide();
        });


        (m_uiItemManager["Obj_CloseBtn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        // The close handler resets Time.timeScale, runs _closeEvent, then hides. A later show that
        // calls ResetCloseBtn puts back the plain handler; the NoClose variants leave this one in
        // place on the hidden button.
        m_uiItemManager["Btn_Close"] = new EventDelegate(() =>
        {
            Time.timeScale = 1;
            if (_closeEvent != null) _closeEvent();
            Hide();
        });

        if (_event != null)
        {
            m_uiItemManager["Btn_ToDo"] = _event;
        }
    }

    /// <summary>
    /// Clears the close trigger's handlers and installs the default one. Setting timeScale to 1
    /// means closing always resumes normal game speed, whatever scale was set while the dialog was
    /// open.
    /// </summary>
    private void ResetCloseBtn()
    {
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        m_uiItemManager["Btn_Close"] = new EventDelegate(() =>
        {
            Time.timeScale = 1;
            Hide();
        });
    }

    /// <summary>
    /// Does not clear click handlers; each show method clears and rewires the ones it uses.
    /// </summary>
    public void Hide()
    {
        m_ThisObj.SetActive(false);
    }

    private void Init()
    {

    }
}
