/*
 * Runs the level-failed popup: it plays a sound, reports the failed level through Umeng, shows the
 * score and coins, and drives a countdown bar. When the countdown ends or Close is pressed,
 * ShowBtn02 stops the bar, reveals a second button group and may schedule a payment request.
 * Again02 hides that group and restarts the bar with 10 seconds. Back and PlayAgain release the
 * game data and reload MainScene, setting loginAction so the main scene knows what to open after
 * loading.
 */
using UnityEngine;
using System.Collections;

public class GameFailUI
{
    private GameObject m_thisObj;
    private UIItemManager m_uiItemManager;

    private bool isInThisView = false;
    private float loadTime;
    private bool isStop = false;
    private bool isInPay = false;

    public GameFailUI()
    {
        m_thisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/MainGame/GameFailUI"));

        m_uiItemManager = m_thisObj.GetComponent<UIItemManager>();
        m_uiItemManager["Btn_BuyPack"] = new EventDelegate(() => { WoCaoNiMa(); });
        m_uiItemManager["Btn_Back02"] = new EventDelegate(() => { Back(); });
        m_uiItemManager["Btn_Again"] = new EventDelegate(() => { PlayAgain(); });
        m_uiItemManager["Btn_Close"] = new EventDelegate(() => { ShowBtn02(); });
        m_uiItemManager["Btn_Again02"] = new EventDelegate(() => { closePop(); });

        // Length in seconds of the first countdown; closePop raises it to 10 and Hide restores it
        // to 3.
        loadTime = 3f;
    }

    public void ShowUp()
    {
        SoundManager.instance.PlaySound(120002);

        Umeng.GA.FailLevel(CoreDataManager.Instance.BattleData.id.ToString());
        isInThisView = true;
        (m_uiItemManager["Obj_Btn02"] as GameObject).SetActive(false);
        UIAnimationManager.Instance.Effect_ViewTwScale(m_thisObj);
        Init();
    }

    public void Hide()
    {
        loadTime = 3f;
        isInPay = false;
        isInThisView = false;
        m_thisObj.SetActive(false);
    }

    private void Init()
    {
        m_uiItemManager["Label_Score"] = CoreDataManager.FinalScore.score;
        m_uiItemManager["Label_BaseCoin"] = CoreDataManager.FinalScore.coin;
        m_uiItemManager.StartCoroutine(TimeDown(loadTime));

    }

    /// <summary>
    /// Battle type 2 reloads MainScene without setting a loginAction. Other types set it to show
    /// the battle map, and battle id 4 also restores SelectedRoleData from RealRoleData before the
    /// reload.
    /// </summary>
    private void Back()
    {
        if (CoreDataManager.Instance.BattleData.type == 2)
        {
            GameManager.instance.ReleaseGameData();
            Application.LoadLevel("MainScene");
            return;
        }
        GameManager.instance.ReleaseGameData();
        CoreDataManager.Instance.loginAction = UIManager.Instance.LoginShowBattleMap;
        if (CoreDataManager.Instance.BattleData.id == 4)
        {
            CoreDataManager.SelectedRoleData = CoreDataManager.RealRoleData;
        }
        Application.LoadLevel("MainScene");
    }

    private void PlayAgain()
    {
        // At least 5 power is needed to replay; below that only a warning is shown and the scene
        // stays.
        if (CoreDataManager.PlayerInfoData.power < 5)
        {
            UIManager.GetUI<WarnManager>().ShowUp("体力值不足", null);
        }
        else
        {
            GameManager.instance.ReleaseGameData();
            // MainScene.LoginSuccess runs this action after the reload and then clears it.
            CoreDataManager.Instance.loginAction = UIManager.Instance.LoginRePlayBattle;
            Application.LoadLevel("MainScene");
        }
    }

    private void ShowBtn02()
    {
        // isStop ends a running TimeDown loop on its next step; closePop clears it before starting
        // a new countdown.
        isStop = true;
        (m_uiItemManager["Obj_Btn02"] as GameObject).SetActive(true);   
        // The same 1 to 99 roll as the exit popup: PopPointRate sets the chance that payment 50002
        // is requested two seconds later.
        int randomNum = Random.Range(1, 100);
        if (randomNum <= SDKSwitch.Instance.PopPointRate)
        {
            TimerControl timer = new TimerControl(2, 0);
            m_uiItemManager.StartCoroutine(TimerControl.Timer(timer, null, null, () =>
            {
                WoCaoNiMa();
            }));
        }
    }

    private void WoCaoNiMa()
    {
        // Pay proceeds if the view is open or isInPay is already set. The first callback passed to
        // Pay clears isInPay.
        if (!isInThisView && !isInPay)
        {
            return;
        }
        isInPay = true;
        IAPController.instance.Pay(50002, delegate() { isInPay = false; }, null);
    }

    /// <summary>
    /// Each fixed update subtracts Time.deltaTime and sets the bar to the remaining fraction; for
    /// example, 1.5 of 3 seconds left gives 0.5. The loop exits without calling ShowBtn02 if the
    /// view closes or isStop is set, so only running down to zero reaches ShowBtn02.
    /// </summary>
    private IEnumerator TimeDown(float _maxTime)
    {
        if (!isInThisView)
        {
            yield break;
        }
        float maxTime = _maxTime;
        float time = maxTime;
        while (time > 0)
        {
            if (!isInThisView)
            {
                yield break;
            }
            if (isStop)
            {
                yield break;
            }
            time -= Time.deltaTime;
            m_uiItemManager["FillAmt_Bar"] = time / maxTime;
            yield return new WaitForFixedUpdate();
        }
        ShowBtn02();
    }

    private void closePop()
    {
        isStop = false;
        loadTime = 10f;
        (m_uiItemManager["Obj_Btn02"] as GameObject).SetActive(false);
        m_uiItemManager.StartCoroutine(TimeDown(loadTime));
    }
}
