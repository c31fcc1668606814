/*
 * Scene controller for one run of the game. Awake publishes the static instance. GameStart builds
 * a NormalGame from CoreDataManager battle data and grants buff passives. The StartGame coroutine
 * then plays the camera intros before setting MainGameBase.GameStart, showing the UI and wiring
 * the corner-path callbacks. While the game is started, Update refreshes the HUD and expires
 * combos. StartCornerMove and EndCornerMove move role 0 onto the cornerMove path and back, locking
 * and unlocking its movement and attack. ReleaseGameData resets the static state so another run
 * can begin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// Both statics are cleared in ReleaseGameData. gameBase is created again by GameStart,
    /// instance by the next Awake.
    /// </summary>
    public static GameManager instance;
    public static MainGameBase gameBase;

    /// <summary>
    /// 是否显示警告线
    /// </summary>
    public bool IsShowWarnning;
    /// <summary>
    /// The main camera.
    /// </summary>
    public CameraCtrl mainCamera;

    //角色放置父类
    public Transform playerParent;

    public uint LevelID;

    public AnimationCurve monsterJumpCurve;

    [HideInInspector]
    public PathDatas cornerData;

    public PathMover cornerMove;
    public Vector3 enterCornerPos;
    public QTECamera QTECamera;
    /// <summary>
    /// ParkourCtrl.Update reads this through CornerRun to decide whether to step cornerMove and
    /// read touches.
    /// </summary>
    bool isCornerRun;

    public bool CornerRun
    {
        get { return isCornerRun; }
    }

    /// <summary>
    /// Gates UpdateGameUI. It turns true only after the opening camera sequences finish.
    /// </summary>
    bool showUI = false;
    public void Awake()
    {
        instance = this;
        // Resets the time scale so a run starts at normal speed even if a previous state left it
        // changed.
        Time.timeScale = 1;
        Debug.Log(QTEManager.instance);
    }

    public void ReleaseGameData()
    {
        // Stops coroutines on every role before ClearRole drops them.
        gameBase.GameRoles().ForEach(obj => {
            obj.roleCtrl.StopAllCoroutines();
        });
        // 重置相机
        CameraCtrl.isCloseUp = false;
        mainCamera.skyMat.SetColor("_Tint", Color.gray);
        
        MainGameBase.ClearRole();
        SkillManager.instance = null;

        MainGameBase.GameStart = false;
        MainGameBase.GameOver = false;
        MainGameBase.GamePause = false;
        QTEManager.Clear();
		Map.instance.GameBegin = false;
		// GameBegin is cleared before the reference is dropped, because it cannot be reached
		// through Map.instance afterwards.
		Map.instance = null;
		BullteManager.monsterBulltes.Clear();

		ChatManager.instance.Stop();


        // Until Awake and GameStart run again, the static instance and gameBase are null and
        // cannot be used.
        instance = null;

        gameBase = null;
        showUI = false;

        Debug.Log("restart game .....");
    }

    public void GameStart()
    {
        
        gameBase = new NormalGame(CoreDataManager.Instance.BattleData.id);
        gameBase.DegreeofDifficulty = CoreDataManager.Instance.BattleData.difficulty;
        Umeng.GA.StartLevel(CoreDataManager.Instance.BattleData.id.ToString());
        gameBase.Init();
        Map.instance.Init();

        // Starts a fresh passive list for each run, so buffs from an earlier run are not carried
        // over.
        gameBase.GetRole(0).characterInfo.passiveSkills = new List<SkillInfo>();
        if (!Guidance.instance.IsInGuidance)
        {
            foreach (BuffInfo info in CoreDataManager.InGameBufLst)
            {
                Debug.Log(info.buffId + "||" + info.number);
                // Entries with buff id 0 or count 0 are skipped.
                if (info.buffId == 0 || info.number == 0)
                {
                    continue;
                }
                gameBase.GetRole(0).characterInfo.passiveSkills.Add(new SkillInfo(info.buffId));
            }
            if (CoreDataManager.RandomBuff != null)
            {
                if (CoreDataManager.RandomBuff.buffId != 0)
                {
                    gameBase.GetRole(0).characterInfo.passiveSkills.Add(new SkillInfo(CoreDataManager.RandomBuff.buffId));
                    // The random buff is nulled after it is granted, so it applies to one run
                    // only. A buff with id 0 is left in place.
                    CoreDataManager.RandomBuff = null;
                }
            }
        }

	    // The rest of the setup waits for the coroutine, so MainGameBase.GameStart stays false
	    // until the intros end.
	    StartCoroutine(StartGame());
    }

	IEnumerator StartGame()
	{
		RoadManager.Instance.InitMapData(CoreDataManager.Instance.BattleData);
		gameBase.CanForwardMove = true;
		SoundManager.instance.StopLoopSound(110101);
		SoundManager.instance.PlayBGMusic(110001);
		// Each yield waits for its camera sequence to finish, so the two intros run one after the
		// other.
		yield return StartCoroutine (mainCamera.StartGameCamera ());
		yield return StartCoroutine (mainCamera.openingAmin.StartAnim (gameBase.GetRole (0).thisT));
		MainGameBase.GameStart = true;
        showUI = true;
        gameBase.StartGame();//开始
        // Needs a scene object named "CameraIdelPoint". The lookup runs once per run.
        mainCamera.MyTransform.position = GameObject.Find("CameraIdelPoint").gameObject.transform.position;
        UIManager.GetUI<MainGameUI>().ShowUp ();
		Map.instance.StartGame ();
        gameBase.StartPassivSkill();
        RegisterCornerEvent();
	}

   /// <summary>
   /// True starts the boss HP effect and false hides it. For battle type 1, the progress bar is
   /// also updated with the current object index and the part count of the monster group.
   /// </summary>
   public void isShowBossHp(bool _flag)
   {
        if (_flag)
        {
            StartCoroutine(UIManager.GetUI<MainGameUI>().BossHPEff());
            if (CoreDataManager.Instance.BattleData.type == 1)
            {
                // The first argument is the opposite of _flag, in both branches.
                UIManager.GetUI<MainGameUI>().BattleProgressCtrl(false, (int)Map.instance.currObjIndex, CoreStaticDataManager.instance.GetBattleMonsterByID(Map.instance.sceneRoadData.monsterGroup).MonsterPart.Length);
            }
        }
        else
        {
            UIManager.GetUI<MainGameUI>().HideBossHp();
            if (CoreDataManager.Instance.BattleData.type == 1)
            {
                UIManager.GetUI<MainGameUI>().BattleProgressCtrl(true, (int)Map.instance.currObjIndex, CoreStaticDataManager.instance.GetBattleMonsterByID(Map.instance.sceneRoadData.monsterGroup).MonsterPart.Length);
            }
        }
   }

    public void ShowBossWarnning( bool _isShow)
    {
        UIManager.GetUI<MainGameUI>().ShowWarnning(_isShow);
    }

    /// <summary>
    /// Saves the role's parent and world position before reparenting, so EndCornerMove can restore
    /// them. Zeroing the local transform then places the role exactly on the mover.
    /// </summary>
    public void StartCornerMove()
    {
        UIManager.GetUI<MainGameUI>().CornerAnim();
        gameBase.CanForwardMove = false;
        gameBase.bCanHorizontalMove = false;
        gameBase.GetRole(0).canAttack = false;
        cornerMove.childTransformParent = gameBase.GetRole(0).thisT.parent;
        enterCornerPos = gameBase.GetRole(0).thisT.position;
        
        QTECamera.enabled = true;
        gameBase.GetRole(0).thisT.parent = cornerMove.myTransform;
        

        QTECamera.target = cornerMove.myTransform;
        // cornerData must be assigned before this runs, because the mover is placed at its
        // position and follows its path.
        cornerMove.myTransform.position = instance.cornerData.transform.position;
        gameBase.GetRole(0).thisT.localEulerAngles = Vector3.zero;
        gameBase.GetRole(0).thisT.localPosition = Vector3.zero;
        cornerMove.StartMove(instance.cornerData);
        // A role in the Hit state keeps it; any other state is forced to Run.
        if (gameBase.GetRole(0).type != CharacterType.Hit)
        {
            gameBase.GetRole(0).type = CharacterType.Run;
        }
        
        ParkourCtrl.instance.StartParkourStyel();
        // Copies the mover's flag after StartMove, so a path that does not start leaves CornerRun
        // false and ParkourCtrl idle.
        isCornerRun = cornerMove.moving;
        QTECamera.ResetPosition();
    }

    /// <summary>
    /// Undoes StartCornerMove: the world position is set first, then the parent is restored, which
    /// keeps the saved world position.
    /// </summary>
    public void EndCornerMove()
    {
        ParkourCtrl.instance.EndParkourStyel();
        isCornerRun = false;
        QTECamera.enabled = false;
        mainCamera.ResetGameCamera();

        gameBase.GetRole(0).thisT.position = enterCornerPos;
        gameBase.GetRole(0).thisT.parent = cornerMove.childTransformParent;
        gameBase.GetRole(0).thisT.localEulerAngles = Vector3.zero;
        gameBase.CanForwardMove = true;
        gameBase.bCanHorizontalMove = true;
        gameBase.GetRole(0).canAttack = true;
        UIManager.GetUI<MainGameUI>().CornerAnim();
        Map.instance.OutCurveRoad();
        QTEManager.Clear();
    }

    private void RegisterCornerEvent()
    {
        // Jump, Attack and Glide points do nothing. Hurt applies the same contact damage as
        // ParkourCtrl.Hit.
        cornerMove.Jump = delegate(BehaviourPoint point) { };
        cornerMove.Attack = delegate(BehaviourPoint point) { };
        cornerMove.Glide = delegate(BehaviourPoint point) {  };
        // Requires the point's hitObject to carry a MonsterCtrl.
        cornerMove.Hurt = delegate(BehaviourPoint point) {
                MonsterCtrl monster = point.hitObject.GetComponent<MonsterCtrl>();
                int harmValue = monster.monster.monsterInfo.GetColliderAttack;
                gameBase.GetRole(0).Hit(12901, harmValue, NumericalType.Attack);
        };
        // Reaching the end of the path triggers EndCornerMove, which restores normal control.
        cornerMove.PathCompleted = EndCornerMove;
    }

    void Update()
    {
        if (!MainGameBase.GameStart)
            return; //	游戏未开始直接返回不执行以下代码
       
        if (showUI) {
            UpdateGameUI();
        }
        if (MainGameBase.GameStart && !MainGameBase.GamePause && !MainGameBase.GameOver)
        {
            // Uses scaled time and only counts while the game is neither paused nor over.
            gameBase.LiveTime += Time.deltaTime;   //生存时间
            if (gameBase.comboNum > 0)
            {
                // A combo expires once more than 3 s have passed since LiveTimeMark. For example,
                // with the mark at 10 and LiveTime at 13.02, the combo resets and the combo UI
                // hides.
                if (gameBase.LiveTime - gameBase.LiveTimeMark > 3f)
                {
                    if (gameBase.comboNum != 0)
                    {
                        UIManager.GetUI<MainGameUI>().HideCombo();
                    }
                    gameBase.comboNum = 0;
                }
              
            }
            
            
            
        }
    }

	private void UpdateGameUI(){
		UIManager.GetUI<MainGameUI>().UpdateGrades (gameBase.Score);
		UIManager.GetUI<MainGameUI>().UpdateHp (gameBase.GetRole(0).characterInfo._hp, gameBase.GetRole(0).characterInfo.max_hp);
		UIManager.GetUI<MainGameUI>().SkillCD(gameBase.GetRole(0).characterInfo.skills[0].currentCD,gameBase.GetRole(0).characterInfo.skills[0].skillCD);

        // The shield cooldown is shown only while shield buffs remain. For example, 2 owned and 1
        // used gives 1 > 0, so it shows. characterInfo must be a RoleInfo here.
        if (CoreDataManager.ShieldBuffCount - gameBase.UseShieldCount > 0)
        {
            UIManager.GetUI<MainGameUI>().ShieldCD((gameBase.GetRole(0).characterInfo as RoleInfo).shieldSkill.currentCD, (gameBase.GetRole(0).characterInfo as RoleInfo).shieldSkill.skillCD);
        }
    }
}
