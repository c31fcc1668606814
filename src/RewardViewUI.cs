/*
 * Shows a reward popup, created from a prefab under the UI Root, with up to three item slots that
 * each take a sprite name and a count. The ShowUp overloads and ShowUpUnabel show the single
 * action button, lay out one to three slots from left to right and bind that button to Hide; the
 * two ShowUp overloads can also take a caller event. ShowOneByOne instead shows the stack of
 * buttons collected in the constructor and steps the first slot through the list one click at a
 * time. Hide only deactivates the root, so each show call resets the slots and buttons it relies
 * on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RewardViewUI
{
    private GameObject m_thisObj;
    private UIItemManager m_uiItemManager;

    /// <summary>
    /// The first five objects returned by GetObjects("Obj_Btns"); the constructor needs at least
    /// five of them, and ShowOneByOne drives them as a stacked sequence.
    /// </summary>
    private List<GameObject> btnObjs;
    public RewardViewUI()
    {
        this.m_thisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/RewardViewUI"));

        this.m_uiItemManager = this.m_thisObj.GetComponent<UIItemManager>();
        btnObjs = new List<GameObject>();
        for (int i = 0; i < 5; i++)
        {
            btnObjs.Add(m_uiItemManager.GetObjects("Obj_Btns")[i] as GameObject);
        }

        // Btn_Close only hides the popup and does not run the caller event bound to Btn_ToDo.
        m_uiItemManager["Btn_Close"] = new EventDelegate(delegate ()
        {
            this.Hide();
        });
    }

    /// <summary>
    /// The parallel lists _str, holding sprite names, and _count must line up by index, and _count
    /// needs at least as many entries as _str, because each shown slot reads both at the same
    /// index.
    /// </summary>
    public void ShowUp(string _description, string _btnLabel, EventDelegate _event, List<string> _str, List<int> _count)
    {
        UIAnimationManager.Instance.Effect_ViewTwScale(m_thisObj);

        (m_uiItemManager["Obj_Btn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_Btns"] as GameObject).SetActive(false);

        m_uiItemManager["Label_Description"] = _description;

        // Restores the receive label and green button sprites, clears whatever an earlier call
        // added to Obj_Btn's click list and re-enables its Collider2D before the new handler is
        // bound.
        m_uiItemManager["Sprite_BtnLaebl"] = "btn_cm_green_xl_word_receive";
        (m_uiItemManager["Obj_Btn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        (m_uiItemManager["Obj_Btn"] as GameObject).GetComponent<Collider2D>().enabled = true;
        m_uiItemManager["Sprite_Btn"] = "btn_cm_green_xl";
        (m_uiItemManager["Obj_BtnLabel"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();

        // The default handler closes the popup; a caller's event is added after it.
        m_uiItemManager["Btn_ToDo"] = new EventDelegate(delegate ()//删除旧的代理
        {
            this.Hide();
        });
        if (_event != null)
            m_uiItemManager["Btn_ToDo"] = _event;
            
        // Slots sit at y -170 and x -300, -100 and 100; a count of n shows the first n slots and
        // hides the rest. Any other count, including zero, changes no slot, so the slots keep the
        // state left by the previous call.
        switch (_str.Count)
        {
            case 1:
                {
                    (m_uiItemManager["Obj_Item01"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item02"] as GameObject).SetActive(false);
                    (m_uiItemManager["Obj_Item03"] as GameObject).SetActive(false);
                    (m_uiItemManager["Obj_Item01"] as GameObject).transform.localPosition = new Vector3(-300, -170, 0);
                    // Each slot carries its own UIItemManager exposing Sprite_Material for the
                    // sprite name and Label_Count for the count.
                    var man = (m_uiItemManager["Obj_Item01"] as GameObject).GetComponent<UIItemManager>();
                    man["Sprite_Material"] = _str[0];
                    man["Label_Count"] = _count[0];
                    break;
                }
            case 2:
                {
                    (m_uiItemManager["Obj_Item01"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item02"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item03"] as GameObject).SetActive(false);
                    (m_uiItemManager["Obj_Item01"] as GameObject).transform.localPosition = new Vector3(-300, -170, 0);
                    (m_uiItemManager["Obj_Item02"] as GameObject).transform.localPosition = new Vector3(-100, -170, 0);
                    var man1 = (m_uiItemManager["Obj_Item01"] as GameObject).GetComponent<UIItemManager>();
                    man1["Sprite_Material"] = _str[0];
                    man1["Label_Count"] = _count[0];
                    var man2 = (m_uiItemManager["Obj_Item02"] as GameObject).GetComponent<UIItemManager>();
                    man2["Sprite_Material"] = _str[1];
                    man2["Label_Count"] = _count[1];
                    break;
                }
            case 3:
                {
                    (m_uiItemManager["Obj_Item01"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item02"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item03"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item01"] as GameObject).transform.localPosition = new Vector3(-300, -170, 0);
                    (m_uiItemManager["Obj_Item02"] as GameObject).transform.localPosition = new Vector3(-100, -170, 0);
                    (m_uiItemManager["Obj_Item03"] as GameObject).transform.localPosition = new Vector3(100, -170, 0);
                    var man1 = (m_uiItemManager["Obj_Item01"] as GameObject).GetComponent<UIItemManager>();
                    man1["Sprite_Material"] = _str[0];
                    man1["Label_Count"] = _count[0];
                    var man2 = (m_uiItemManager["Obj_Item02"] as GameObject).GetComponent<UIItemManager>();
                    man2["Sprite_Material"] = _str[1];
                    man2["Label_Count"] = _count[1];
                    var man3 = (m_uiItemManager["Obj_Item03"] as GameObject).GetComponent<UIItemManager>();
                    man3["Sprite_Material"] = _str[2];
                    man3["Label_Count"] = _count[2];
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Uses the same slot layout as the list form of ShowUp, but the button shows the back label
    /// sprite and its only handler is Hide, so no caller event can be attached here.
    /// </summary>
    public void ShowUpUnabel(string _description, string _btnLabel, List<string> _str, List<int> _count)
    {
        UIAnimationManager.Instance.Effect_ViewTwScale(m_thisObj);
        (m_uiItemManager["Obj_Btn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_Btns"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(false);

        m_uiItemManager["Label_Description"] = _description;

        m_uiItemManager["Sprite_BtnLaebl"] = "btn_game_red_xl_word_back";
        (m_uiItemManager["Obj_Btn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        m_uiItemManager["Sprite_Btn"] = "btn_cm_green_xl";
        (m_uiItemManager["Obj_BtnLabel"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();

        m_uiItemManager["Btn_ToDo"] = new EventDelegate(delegate ()
        {
            this.Hide();
        });

        // A count of 0 or more than 3 changes no slot here either.
        switch (_str.Count)
        {
            case 1:
                {
                    (m_uiItemManager["Obj_Item01"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item02"] as GameObject).SetActive(false);
                    (m_uiItemManager["Obj_Item03"] as GameObject).SetActive(false);
                    (m_uiItemManager["Obj_Item01"] as GameObject).transform.localPosition = new Vector3(-300, -170, 0);
                    var man = (m_uiItemManager["Obj_Item01"] as GameObject).GetComponent<UIItemManager>();
                    man["Sprite_Material"] = _str[0];
                    man["Label_Count"] = _count[0];
                    break;
                }
            case 2:
                {
                    (m_uiItemManager["Obj_Item01"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item02"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item03"] as GameObject).SetActive(false);
                    (m_uiItemManager["Obj_Item01"] as GameObject).transform.localPosition = new Vector3(-300, -170, 0);
                    (m_uiItemManager["Obj_Item02"] as GameObject).transform.localPosition = new Vector3(-100, -170, 0);
                    var man1 = (m_uiItemManager["Obj_Item01"] as GameObject).GetComponent<UIItemManager>();
                    man1["Sprite_Material"] = _str[0];
                    man1["Label_Count"] = _count[0];
                    var man2 = (m_uiItemManager["Obj_Item02"] as GameObject).GetComponent<UIItemManager>();
                    man2["Sprite_Material"] = _str[1];
                    man2["Label_Count"] = _count[1];
                    break;
                }
            case 3:
                {
                    (m_uiItemManager["Obj_Item01"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item02"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item03"] as GameObject).SetActive(true);
                    (m_uiItemManager["Obj_Item01"] as GameObject).transform.localPosition = new Vector3(-300, -170, 0);
                    (m_uiItemManager["Obj_Item02"] as GameObject).transform.localPosition = new Vector3(-100, -170, 0);
                    (m_uiItemManager["Obj_Item03"] as GameObject).transform.localPosition = new Vector3(100, -170, 0);
                    var man1 = (m_uiItemManager["Obj_Item01"] as GameObject).GetComponent<UIItemManager>();
                    man1["Sprite_Material"] = _str[0];
                    man1["Label_Count"] = _count[0];
                    var man2 = (m_uiItemManager["Obj_Item02"] as GameObject).GetComponent<UIItemManager>();
                    man2["Sprite_Material"] = _str[1];
                    man2["Label_Count"] = _count[1];
                    var man3 = (m_uiItemManager["Obj_Item03"] as GameObject).GetComponent<UIItemManager>();
                    man3["Sprite_Material"] = _str[2];
                    man3["Label_Count"] = _count[2];
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
    //单件物品
    public void ShowUp(string _description, string _btnLabel, EventDelegate _event, string _str, int _count) //响应事件，图片名称，数量
    {
        // The single-reward form of ShowUp shows only the first slot at x -300 and hides the other
        // two, so it needs no list lengths to agree.
        UIAnimationManager.Instance.Effect_ViewTwScale(m_thisObj);
        (m_uiItemManager["Obj_Btn"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_Btns"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(false);
        m_uiItemManager["Label_Description"] = _description;
        m_uiItemManager["Sprite_BtnLaebl"] = "btn_cm_green_xl_word_receive";
        m_uiItemManager["Sprite_Btn"] = "btn_cm_green_xl";
        (m_uiItemManager["Obj_Btn"] as GameObject).GetComponent<UIEventTrigger>().onClick.Clear();
        (m_uiItemManager["Obj_BtnLabel"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();

        m_uiItemManager["Btn_ToDo"] = new EventDelegate(delegate ()//删除旧的代理
        {
            this.Hide();
        });
        // A non-null event is added after the default close handler.
        if (_event != null)
            m_uiItemManager["Btn_ToDo"] = _event;
        (m_uiItemManager["Obj_Item01"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_Item02"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_Item03"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_Item01"] as GameObject).transform.localPosition = new Vector3(-300, -170, 0);
        // The single sprite name and count go straight into the first slot's manager.
        var man = (m_uiItemManager["Obj_Item01"] as GameObject).GetComponent<UIItemManager>();
        man["Sprite_Material"] = _str;
        man["Label_Count"] = _count;

    }

    //一个一个显示
    public void ShowOneByOne(string _description,List<string> _str, List<int> _count, bool _isFinger, EventDelegate _event = null)
    {
        // Obj_Item01 first shows _str[0], and each button click moves it on to the next entry;
        // Obj_Finger is visible only when _isFinger is true.
        UIAnimationManager.Instance.Effect_ViewTwScale(m_thisObj);
        m_uiItemManager["Label_Description"] = _description;
        (m_uiItemManager["Obj_Finger"] as GameObject).SetActive(_isFinger);
        (m_uiItemManager["Obj_Item01"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_Item02"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_Item03"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_Item01"] as GameObject).transform.localPosition = new Vector3(-300, -170, 0);
        var man1 = (m_uiItemManager["Obj_Item01"] as GameObject).GetComponent<UIItemManager>();
        man1["Sprite_Material"] = _str[0];
        man1["Label_Count"] = _count[0];
        (m_uiItemManager["Obj_Btn"] as GameObject).SetActive(false);
        (m_uiItemManager["Obj_Btns"] as GameObject).SetActive(true);
        (m_uiItemManager["Obj_CloseBtn"] as GameObject).SetActive(false);
        // Each of the five buttons is cleared and given depth 5 - i, so button 0 draws above the
        // rest. Buttons whose index is below the item count are shown, and the others are hidden.
        // With three items, buttons 0, 1 and 2 get depths 5, 4 and 3. Clicking 0 shows item 1 and
        // hides button 0, clicking 1 shows item 2, and clicking 2 hides the popup and then runs
        // _event.
        int _count_L = _str.Count;
        for (int i = 0; i < btnObjs.Count; i++)
        {
            // A fresh local on each pass is needed because a C# for loop shares one variable, so
            // handlers that captured i directly would all read its final value, 5.
            int index = i;
            btnObjs[index].GetComponent<UIEventTrigger>().onClick.Clear();
            btnObjs[index].GetComponent<UISprite>().depth = btnObjs.Count - i;
            if (index < _count_L)
            {
                btnObjs[index].SetActive(true);
                // Every shown button except the last advances the same slot manager, man1, to the
                // next entry and then hides itself.
                if (i < _count_L - 1)
                {
                    btnObjs[index].GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate() {
                        man1["Sprite_Material"] = _str[index + 1];
                        man1["Label_Count"] = _count[index + 1];
                        btnObjs[index].SetActive(false);
                    }));
                }
                else
                {
                    // The last shown button closes the popup; when _event is given, it is added
                    // after Hide and so runs after it.
                    btnObjs[index].GetComponent<UIEventTrigger>().onClick.Add(new EventDelegate(delegate() {
                        Hide();
                    }));
                    if (_event != null)
                    {
                        btnObjs[index].GetComponent<UIEventTrigger>().onClick.Add(_event);
                    }
                }
            }
            else
            {
                btnObjs[index].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Only deactivates the root; slot, finger and button state stay as they are until the next
    /// show call.
    /// </summary>
    public void Hide()
    {
        this.m_thisObj.SetActive(false);
    }
}
