/*
 * Drives the main scene as a MonoBehaviour: it sets default sound preferences, starts the scene
 * music, and either enters the logged-in flow at once or shows the login view after two seconds.
 * Each frame it routes the Escape key to the exit popup or the in-game pause and, outside a game,
 * spawns a tap effect at the touch point. The static LoginSuccess reaches the scene through the
 * instance set in Start. It runs any pending loginAction once, or else shows the tutorial or the
 * normal top and bottom bars, and in both cases starts the energy countdown.
 */
using UnityEngine;
using System.Collections;
using System;

public class MainScene : MonoBehaviour
{
    public static MainScene instance;

    public GameObject NpcObjs;

    public GameObject[] mapObs;

    /// <summary>
    /// True when any backpack role has a roleId whose hundreds prefix is 103 and a non-zero id; for
    /// example, roleId 10305 divided by 100 gives 103.
    /// </summary>
    public bool isGetKitty
    {
        get
        {
            for (int i = 0; i < CoreDataManager.RoleBack.rolesBack.Length; i++)
            {
                if (CoreDataManager.RoleBack.rolesBack[i].roleId / 100 == 103 && CoreDataManager.RoleBack.rolesBack[i].id != 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Both keys default to 1 (on) on first launch, and the stored 0 or 1 is converted to a bool
    /// for SoundManager.
    /// </summary>
    public void Awake()
    {
        if(!PlayerPrefs.HasKey("OpenBGMusic"))
        {
            PlayerPrefs.SetInt("OpenBGMusic", 1);
        }
        
        if(!PlayerPrefs.HasKey("OpenSoundEffect"))
        {
            PlayerPrefs.SetInt("OpenSoundEffect",1);
        }
        
        SoundManager.instance.OpenBGMusic = Convert.ToBoolean(PlayerPrefs.GetInt("OpenBGMusic"));
        SoundManager.instance.OpenSoundEffect = Convert.ToBoolean(PlayerPrefs.GetInt("OpenSoundEffect"));
    }

    private IEnumerator Start()
    {
        Application.targetFrameRate = 30;
        // instance is assigned in Start rather than Awake, so LoginSuccess, which reads
        // instance.NpcObjs, must not run before this object's Start.
        instance = this;
        mapObs[0].SetActive(true);
        mapObs[1].SetActive(true);
        SoundManager.instance.StopBGMusic();
        SoundManager.instance.PlayBGMusic(110101);
        // LoginSucces stays true after the first login, so reloading MainScene, as the fail screen
        // does, skips the login view and goes straight to LoginSuccess.
        if (CoreDataManager.LoginSucces)
        {
            LoginSuccess();
        }
        else
        {
            yield return new WaitForSeconds(2.0f);
            Debug.Log(CoreStaticDataManager.instance);
            UIManager.GetUI<LoginViewUI>().ShowUp();
        }
    }

    private void Update()
    {
        // With no game running, Escape opens the exit popup if getIsExit returns true and
        // otherwise calls Exit directly. During a game it pauses only once the game has started.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (null == GameManager.gameBase)
            {
                if (IAPController.instance.getIsExit())
                {
                    UIManager.GetUI<ExitViewUI>().ShowUp();
                }
                else
                {
                    IAPController.instance.Exit(null);
                }
            }
            else
            {
                if (MainGameBase.GameStart)
                {
                    UIManager.GetUI<MainGameUI>().GamePause();
                }
            }  
        }

        if (GameManager.gameBase == null)
        {
            // The last event position becomes a -0.5 to 0.5 fraction of the screen and is scaled
            // by the UI root size. For example, a tap at x 960 on a 1920-wide screen gives 0 and
            // lands at the horizontal centre.
            if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
            {
                EffectCtrl effCtrl = EffectManager.instance.GetEffect(59005);
                effCtrl.transform.parent = GameObject.Find("UI Root").transform;
                effCtrl.transform.localScale = Vector3.zero;
                Vector2 eventPos = Vector2.zero;
                eventPos.x = UICamera.lastEventPosition.x / Screen.width - 0.5f;
                eventPos.y = UICamera.lastEventPosition.y / Screen.height - 0.5f;
                effCtrl.gameObject.transform.localPosition = new Vector3(UIRoot.list[0].manualWidth * eventPos.x, UIRoot.list[0].activeHeight * eventPos.y, 0);
                effCtrl.IgnoreTimeScalePlayEffect(1);
            }
        }

    }

    /// <summary>
    /// Going to the background during a started game pauses it; resuming does nothing here.
    /// </summary>
    private void OnApplicationPause(bool _state)
    {
        if (_state)
        {
            if (null != GameManager.gameBase)
            {
                if (MainGameBase.GameStart)
                {
                    UIManager.GetUI<MainGameUI>().GamePause();
                }
            }  
        }
    }

    public void onDestory()
    {

    }

    /// <summary>
    /// Sends the five startup requests for store, VIP, task, sign-in days and ranking data; nothing
    /// here waits for their replies.
    /// </summary>
    public static void GetInitInfo()
    {
        //=========商店初始化==========
        MallMessageHandler.SendGetStoreInfo();
        //=========vip初始化========
        VIPMessageHandler.SendGetVipInfo();
        //=========任务初始化=========
        TaskMessageHandler.SendGetTaskInfo();
        //=========获取签到天数==========
        PlayerMessageHandler.SendSignInTotalDays();
        //=========好友排行==========
        RankingMessageHandler.SendRankInfo();
    }

    public static void LoginSuccess()
    {
        instance.NpcObjs.SetActive(false);
        // A pending loginAction, such as retry or opening the map, runs once and is then cleared.
        // The bottom and top bars are shown and hidden first, presumably to initialise them before
        // the action. The stamina countdown starts before the top bar hides, or it stays hidden.
        if (CoreDataManager.Instance.loginAction != null)
        {
            GameManager.instance.mainCamera.ResetMainSenceCamera();
            UIManager.GetUI<LoginViewUI>().Hide();
            UIManager.GetUI<MainSceneBottomUI>().ShowUp();
            UIManager.GetUI<MainSceneTopUI>().ShowUp();
            UIManager.Instance.EnergyTimeDown();
            UIManager.GetUI<MainSceneBottomUI>().Hide();
            UIManager.GetUI<MainSceneTopUI>().Hide();
            // Clearing it after the call keeps the same action from firing again on the next
            // LoginSuccess.
            CoreDataManager.Instance.loginAction();
            CoreDataManager.Instance.loginAction = null;
            return;
        }
        // LoginSucces is still false on the first entry, so the camera intro animation plays only
        // then; later entries just reset the camera.
        if (CoreDataManager.LoginSucces)
        {
            GameManager.instance.mainCamera.ResetMainSenceCamera();
        }
        else
        {
            GameManager.instance.mainCamera.StartCoroutine(GameManager.instance.mainCamera.CameraAnim());
        }
        // Guidance steps 1 to 10 route into the tutorial, with steps above 5 resuming at step 5. A
        // step of 0, or 11 and above, shows the normal bars and hides the login view. The bottom
        // bar is shown and hidden before the guide starts.
        if (CoreDataManager.Instance.GuidanceIndex > 0 && CoreDataManager.Instance.GuidanceIndex < 11)
        {
            UIManager.GetUI<MainSceneBottomUI>().ShowUp();
            UIManager.GetUI<MainSceneBottomUI>().Hide();
            if (CoreDataManager.Instance.GuidanceIndex <= 5)
            {
                Guidance.instance.GuideanceEnter(CoreDataManager.Instance.GuidanceIndex);
            }
            else
            {
                Guidance.instance.GuideanceEnter(5);
            }
        }
        else
        {
            UIManager.GetUI<LoginViewUI>().Hide();
            UIManager.GetUI<MainSceneBottomUI>().ShowUp();
            UIManager.GetUI<MainSceneTopUI>().ShowUp();
        }
        UIManager.Instance.EnergyTimeDown();
        // This flag is set last so the checks above still see its value from before this login.
        CoreDataManager.LoginSucces = true;

    }
}
