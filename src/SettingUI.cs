/*
 * Builds the settings panel under the UI root and lets the player switch background music and
 * sound effects on or off, with close and exit buttons. The constructor creates the prefab once
 * and wires each button to a private handler. ShowUp plays the scale-in effect, then Init reads
 * both flags from SoundManager so the knobs and track sprites match the stored state. Each toggle
 * handler flips its local flag, tweens the knob between x = 160 (off) and x = 260 (on) over 0.1 s,
 * swaps the track sprite and writes the new value back to SoundManager.
 */
using UnityEngine;

public class SettingUI
{
    GameObject m_thisObj;
    UIItemManager m_uiItemManager;

    /// <summary>
    /// Local copies of the SoundManager flags, refreshed by Init on each ShowUp; the toggle
    /// handlers choose their direction from these copies, not from SoundManager.
    /// </summary>
    bool m_isMusic;
    bool m_isSound;

    public SettingUI()
    {
        // The prefab is added under the object named "UI Root", so that object must exist when the
        // constructor runs.
        m_thisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/SettingUI"));
        m_uiItemManager = m_thisObj.GetComponent<UIItemManager>();

        m_uiItemManager["Btn_Close"] = new EventDelegate(() => { Close(); });
        m_uiItemManager["Btn_Exit"] = new EventDelegate(() => { Exit(); });
        m_uiItemManager["Btn_Music"] = new EventDelegate(() => { CtrlMusic(); });
        m_uiItemManager["Btn_Sound"] = new EventDelegate(() => { CtrlSound(); });
    }

    public void ShowUp()
    {
        UIAnimationManager.Instance.Effect_ViewTwScale(m_thisObj);

        Init();
    }

    public void Hide()
    {
        m_thisObj.SetActive(false);
    }

    void Init()
    {
        m_isMusic = SoundManager.instance.OpenBGMusic;
        m_isSound = SoundManager.instance.OpenSoundEffect;

        // Knobs are placed instantly here rather than tweened, so the panel opens already showing
        // the stored state.
        if (m_isMusic)
        {
            (m_uiItemManager["Obj_MusicBtn"] as GameObject).transform.localPosition = new Vector3(260f, 0f, 0f);
            m_uiItemManager["Sprite_MusicBg"] = "img_setting_line_on";
        }
        else
        {
            (m_uiItemManager["Obj_MusicBtn"] as GameObject).transform.localPosition = new Vector3(160f, 0f, 0f);
            m_uiItemManager["Sprite_MusicBg"] = "img_setting_line_off";
        }

        if (m_isSound)
        {
            (m_uiItemManager["Obj_SoundBtn"] as GameObject).transform.localPosition = new Vector3(260f, 0f, 0f);
            m_uiItemManager["Sprite_SoundBg"] = "img_setting_line_on";
        }
        else
        {
            (m_uiItemManager["Obj_SoundBtn"] as GameObject).transform.localPosition = new Vector3(160f, 0f, 0f);
            m_uiItemManager["Sprite_SoundBg"] = "img_setting_line_off";
        }
    }

    void Close()
    {
        Hide();
    }

    void Exit()
    {
        IAPController.instance.Exit(null);
    }

    void CtrlMusic()
    {
        // These tween targets must match the instant positions in Init, or the knob jumps the next
        // time the panel opens.
        if (m_isMusic)
        {
            TweenPosition.Begin(m_uiItemManager["Obj_MusicBtn"] as GameObject, 0.1f, new Vector3(160f, 0f, 0f));
            m_uiItemManager["Sprite_MusicBg"] = "img_setting_line_off";

            m_isMusic = false;
            SoundManager.instance.OpenBGMusic = false;
        }
        else
        {
            TweenPosition.Begin(m_uiItemManager["Obj_MusicBtn"] as GameObject, 0.1f, new Vector3(260f, 0f, 0f));
            m_uiItemManager["Sprite_MusicBg"] = "img_setting_line_on";

            m_isMusic = true;
            SoundManager.instance.OpenBGMusic = true;
        }
    }

    void CtrlSound()
    {
        if (m_isSound)
        {
            TweenPosition.Begin(m_uiItemManager["Obj_SoundBtn"] as GameObject, 0.1f, new Vector3(160f, 0f, 0f));
            m_uiItemManager["Sprite_SoundBg"] = "img_setting_line_off";

            m_isSound = false;
            SoundManager.instance.OpenSoundEffect = false;
        }
        else
        {
            TweenPosition.Begin(m_uiItemManager["Obj_SoundBtn"] as GameObject, 0.1f, new Vector3(260f, 0f, 0f));
            m_uiItemManager["Sprite_SoundBg"] = "img_setting_line_on";

            m_isSound = true;
            SoundManager.instance.OpenSoundEffect = true;
        }
    }
}
