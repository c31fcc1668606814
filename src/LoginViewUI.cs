/*
 * Builds the login screen from a prefab under the UI Root and switches between its login and
 * nickname subviews. The constructor binds three buttons through UIItemManager. Login then sends
 * the device identifier and CreatCharacter sends the typed nickname through PlayerMessageHandler,
 * while NickNameView swaps the subviews.
 */
using UnityEngine;

public class LoginViewUI
{
    GameObject m_ThisObj;
    UIItemManager m_uiItemManager;

    GameObject NickNameViewObj;
    GameObject LoginViewObj;

    public LoginViewUI()
    {
        // Loads the prefab and instantiates it as a child of the scene object named "UI Root",
        // which must exist when the constructor runs.
        GameObject _recObj = Resources.Load<GameObject>("UI/Login/LoginViewUI");
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), _recObj);
        m_uiItemManager = m_ThisObj.GetComponent<UIItemManager>();

        NickNameViewObj = m_uiItemManager["Obj_NickNameView"] as GameObject;
        LoginViewObj = m_uiItemManager["Obj_LoginView"] as GameObject;

        // Assigning an EventDelegate through the indexer hooks each button's click to the matching
        // method below.
        m_uiItemManager["Btn_Login"] = new EventDelegate(delegate () { Login(); });
        m_uiItemManager["Btn_Creat"] = new EventDelegate(delegate () { CreatCharacter(); });
        m_uiItemManager["Btn_About"] = new EventDelegate(delegate () { BtnAbout(); });
    }

    #region 功能界面操作
    /// <summary>
    /// 加载进制面板
    /// </summary>
    public void ShowUp()
    {
        m_ThisObj.SetActive(true);
        Init();
    }
    public void Hide()
    {
        m_ThisObj.SetActive(false);
    }

    void Init()
    {
        // ShowUp always resets to the login subview, so a reopened screen starts on the login
        // form.
        NickNameViewObj.SetActive(false);
        LoginViewObj.SetActive(true);
    }

    /// <summary>
    /// 登录成功后切换为昵称界面
    /// </summary>
    public void NickNameView()
    {
        NickNameViewObj.SetActive(true);
        LoginViewObj.SetActive(false);
    }
    #endregion


    void Login()
    {
        // The device identifier is passed as both arguments; if it is empty, a warning is shown
        // and nothing is sent.
        string _number = SystemInfo.deviceUniqueIdentifier;
        if (_number == string.Empty)
        {
            UIManager.GetUI<WarnManager>().ShowUp("请输入账号");
            return;
        }
        PlayerMessageHandler.SendLogin(_number, _number);
    }

    /// <summary>
    /// 打开关于界面
    /// </summary>
    void BtnAbout()
    {
        UIManager.GetUI<AboutUI>().ShowUp();
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    void CreatCharacter()
    {
        UILabel _creatlabel = (UILabel)m_uiItemManager["Label_NickName"];
        string _str = _creatlabel.text;
        PlayerMessageHandler.SendNickName(_str);
    }
}
