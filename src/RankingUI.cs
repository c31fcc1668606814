/*
 * Shows the leaderboard from CoreDataManager.RankInfo in a recycled UIWrapContent list, with the
 * player's own rank above it. Each ShowUp re-reads the ranking, fills the self-rank panel, springs
 * the scroll view back and refreshes the slots through RankingInitialize. The entrance effects
 * play once per showing, guarded by isCloseUIEff, which Hide clears along with the spawned effect
 * objects.
 */
using UnityEngine;

public class RankingUI
{
    bool isCloseUIEff;

    GameObject m_ThisObj;
    UIItemManager m_UIItemManager;

    GameObject MainViewObj;
    GameObject GridObj;
    GameObject SelfRankingObj;
    GameObject[] CoinItemObj;
    UIWrapContent WrapContent;
    GameObject MainPageEffPa;
    GameObject BackBtnObj;
    GameObject BtnLObj;
    GameObject GearEffPa;

    Vector3 BtnLObjPos;
    Vector3 BackBtnObjPos;



    S2C_RankInfo m_rankInfo;

    public RankingUI()
    {
        m_ThisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/Mainscene/RankingUI"));
        m_UIItemManager = m_ThisObj.GetComponent<UIItemManager>();

        SelfRankingObj = m_UIItemManager["Obj_SelfRanking"] as GameObject;
        MainViewObj = m_UIItemManager["Obj_MainView"] as GameObject;
        GridObj = m_UIItemManager["Obj_Grid"] as GameObject;
        MainPageEffPa = m_UIItemManager["Obj_MainPageEffPa"] as GameObject;
        BackBtnObj = m_UIItemManager["Obj_BackBtn"] as GameObject;
        BtnLObj = m_UIItemManager["Obj_BtnL"] as GameObject;
        GearEffPa = m_UIItemManager["Obj_GearEffPa"] as GameObject;

        WrapContent = GridObj.GetComponent<UIWrapContent>();
        m_UIItemManager["Btn_Back"] = new EventDelegate(delegate
        {
            Hide();
            UIManager.GetUI<MainSceneBottomUI>().ShowUp();
        });
        m_UIItemManager["Btn_Bag"] = new EventDelegate(delegate
        {
            Hide();
            UIManager.GetUI<BagUI>().ShowUp();
        });

        BtnLObjPos = BtnLObj.transform.localPosition;
        BackBtnObjPos = BackBtnObj.transform.localPosition;
    }

    public void ShowUp()
    {
        m_ThisObj.SetActive(true);
        Init();
    }

    public void Hide()
    {
        m_ThisObj.SetActive(false);
        ResetUI();
    }

    void Init()
    {
        // RankInfo is read again on every showing, so updated ranking data appears the next time
        // the page opens; rankList must be non-null here.
        m_rankInfo = CoreDataManager.RankInfo;
        Debug.Log(" rank lst count :" + m_rankInfo.rankList.Length);

        InitSelfRanking();

        // Springs the scroll view back to local position (0, 210) on every showing.
        SpringPanel.Begin(MainViewObj, new Vector3(0f, 210f), 8f);
        WrapContent.SortBasedOnScrollMovement();
        // MaxIndex follows rankList, so the list scrolls across every entry;
        // RankingInitialize hides any slot beyond rankList.
        WrapContent.MaxIndex = m_rankInfo.rankList.Length - 1;
        if (WrapContent.onInitializeItem == null)
        {
            WrapContent.mFirstTime = true;
            WrapContent.onInitializeItem += RankingInitialize;
        }
        else
        {
            WrapContent.mFirstTime = true;
            WrapContent.WrapContent();
        }

        if (!isCloseUIEff)
        {
            UIAnimationManager.Instance.UIEffect_001(BtnLObj, BackBtnObj, BtnLObjPos, BackBtnObjPos, new Vector3(-700f, -850, 0f), new Vector3(700f, -850, 0), 0f);
            UIAnimationManager.Instance.UIEffect_004(MainPageEffPa, "排行榜");
            UIAnimationManager.Instance.UIEffect_005(GearEffPa, new Vector3(0f, -1000f, 0f), 0f);
            isCloseUIEff = true;
        }
    }

    void ResetUI()
    {
        isCloseUIEff = false;
        // Effects are destroyed under both parents so the next Init, with isCloseUIEff cleared,
        // builds them afresh.
        UIAnimationManager.Instance.DestoryEffObj(GearEffPa);
        UIAnimationManager.Instance.DestoryEffObj(MainPageEffPa);
    }

    void RankingInitialize(GameObject obj, int wrapIndx, int realIndex)
    {
        // Negative indices and indices at or beyond rankList's length are hidden, not destroyed,
        // so this method can reactivate the slot on a later pass.
        if (realIndex < 0 || realIndex >= m_rankInfo.rankList.Length)
        {
            obj.SetActive(false);
        }
        else
        {
            obj.SetActive(true);
            UIItemManager t_UIItemManager = obj.GetComponent<UIItemManager>();
            // Places are one-based: realIndex 0 is shown as place 1 together with that entry's
            // score.
            t_UIItemManager["Label_Description"] = "第" + (realIndex + 1).ToString() + "名" + "得分 : " + m_rankInfo.rankList[realIndex].score;
            t_UIItemManager["Label_NickName"] = m_rankInfo.rankList[realIndex].nickName;
            // The top three places use the sprites img_rank_number_1 to img_rank_number_3; from
            // realIndex 3 on, a plain label shows the number, e.g. 4.
            if (realIndex <= 2)
            {
                (t_UIItemManager["Obj_NumPic"] as GameObject).SetActive(true);
                (t_UIItemManager["Obj_NumLabel"] as GameObject).SetActive(false);
                t_UIItemManager["Sprite_Num"] = "img_rank_number_" + (realIndex + 1);
            }
            else
            {
                (t_UIItemManager["Obj_NumPic"] as GameObject).SetActive(false);
                (t_UIItemManager["Obj_NumLabel"] as GameObject).SetActive(true);
                t_UIItemManager["Label_Num"] = realIndex + 1;
            }
        }
    }

    void InitSelfRanking()
    {
        UIItemManager t_UIItemManager = SelfRankingObj.GetComponent<UIItemManager>();

        // lastRank comes from PlayerRankInfo, separately from the list, so it stays visible even
        // when rankList is empty.
        t_UIItemManager["Label_Description"] = "当前排名 : " + CoreDataManager.PlayerRankInfo.lastRank;
        t_UIItemManager["Btn_Chest"] = new EventDelegate(delegate { GetChest(); });
    }

    void GetChest()
    {
    }
}
