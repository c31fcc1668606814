/*
 * Runs the level-selection map. The constructor binds one map item per normal battle in static
 * data and hands those items, plus drag input, to the scene's SelectLevel component. Each Init
 * rebuilds every item from static data and the player's starGet records (digits, icon, stars,
 * select button) and counts the playable levels in canFightIndex. Selecting a level sets the
 * shared battle data and CanFight, then reopens BattleDetailInfoUI. The reward button finds the
 * first reward whose starNumber exceeds starRewardGet and checks it against the summed stars.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleMapUI
{
	private GameObject m_thisObj;

	private UIItemManager m_uiItemManager;
	/// <summary>
	/// Set in Init and cleared in LeaveThisView; while it is set, ShowUp does nothing and the entry
	/// effects are not replayed.
	/// </summary>
	private bool isInThisView = false;
	private GameObject[] mapItemObjs;

	private SelectLevel selectMap;

	public GameObject FirstBattle;

	private int battleCount = 0;

	private GameObject rewardBtnObj;
	private GameObject trialBtnObj;

	private GameObject backBtnObj;
	private GameObject RewardEffpa;

	private Vector3 rewardBtnObjPos;
	private Vector3 trialBtnObjPos;
	
	private Vector3 backBtnObjPos;

	/// <summary>
	/// Number of levels shown with their icon: 1 plus one per starred level, capped at the battle
	/// count. Levels with a higher id open with CanFight false.
	/// </summary>
	private int canFightIndex;

	public BattleMapUI ()
	{
		m_thisObj = NGUITools.AddChild (GameObject.Find ("UI Root"), Resources.Load ("UI/Mainscene/BattleMapUI") as GameObject);
		
		m_uiItemManager = m_thisObj.GetComponent<UIItemManager> ();

		rewardBtnObj = m_uiItemManager ["Obj_GetRewardBtn"]as GameObject;

		trialBtnObj=m_uiItemManager ["Obj_TrialBtn"]as GameObject;

			backBtnObj=m_uiItemManager ["Obj_BackBtn"]as GameObject;
		
		RewardEffpa = m_uiItemManager ["Obj_GetRewardPa"]as GameObject;
		 rewardBtnObjPos = rewardBtnObj.transform.localPosition;
		 trialBtnObjPos = trialBtnObj.transform.localPosition;
		 backBtnObjPos = backBtnObj.transform.localPosition;

		m_uiItemManager ["Btn_Back"] = new EventDelegate (() => {
			Back ();
		});
		m_uiItemManager ["Btn_GetReward"] = new EventDelegate (() => {
			ShowStarReward ();
		});
		battleCount = CoreStaticDataManager.instance.m_dicStaticNormalBattleData.Count;
		// Items are taken from the MapItems group by position, so item i stands for battle i.
		mapItemObjs = new GameObject[battleCount];
	
		for (int i = 0; i < battleCount; i++) {
			mapItemObjs [i] = m_uiItemManager.GetObjects ("MapItems") [i] as GameObject;
		}
		FirstBattle = mapItemObjs [0].GetComponent<UIItemManager> () ["Obj_Main"] as GameObject;
		
		selectMap = GameObject.Find ("SelectLevel").GetComponent<SelectLevel> ();

		
		selectMap.mapItemObjs = mapItemObjs;

		(m_uiItemManager ["Obj_Drag"]as GameObject).GetComponent<UIEventListener>().onDrag=new UIEventListener.VectorDelegate(selectMap.DragMap);

		// Jumps the map to canFightIndex as computed by the latest Init.
		m_uiItemManager ["Btn_CurrentLevel"] = new EventDelegate (() => {
			selectMap.GotoCurrentLevel(canFightIndex);
		});

	}

	public void ShowUp ()
	{
		if (isInThisView) {
			return;
		}
		m_thisObj.transform.localScale = new Vector3 (1, 1, 1);
		m_thisObj.SetActive (true);

		Init ();
	}

	public void Hide ()
	{
		if (!isInThisView) {
			return;
		}
 
		m_thisObj.SetActive (false);
		LeaveThisView ();
	}
	
	private void Init ()
	{
		(m_uiItemManager ["Obj_NoticeStars"] as GameObject).SetActive (false);
		canFightIndex = 1;
		List<StaticBattleSceneData> battleDatas = CoreStaticDataManager.instance.m_dicStaticNormalBattleData;
		for (int i = 0; i < battleCount; i++) {
			mapItemObjs [i].transform.localScale = Vector3.zero;
			StaticBattleSceneData _battleData = battleDatas [i];

			UIItemManager itemManager = mapItemObjs [i].GetComponent<UIItemManager> ();

			// Only type 1 levels show digits. list.Count picks 1, 2 or 3 slots, and the last list
			// entry goes to the leftmost slot. For two entries [a, b], b sits at x = -25 and a at
			// x = 25 in blue; three entries use x = -50, 0 and 50 in red. Other counts leave the
			// slots as they were.
			if (_battleData.battleSceneTyoe == 1)
			{
				List<int> list =UIAnimationManager.Instance.ReturnNumBit(_battleData.id);
				switch(list.Count)
				{
				case 1:	(itemManager ["Obj_Num01"]as GameObject).SetActive(true);
					(itemManager ["Obj_Num01"]as GameObject).transform.localPosition=new Vector3(0,30,0);
					 itemManager ["Sprite_Num01"] = "img_game_batter_number_"+list[0]+"_blue";
					(itemManager ["Obj_Num02"]as GameObject).SetActive(false);
					(itemManager ["Obj_Num03"]as GameObject).SetActive(false);
					break;
				case 2:	(itemManager ["Obj_Num01"]as GameObject).SetActive(true);
					(itemManager ["Obj_Num01"]as GameObject).transform.localPosition=new Vector3(-25,30,0);
					itemManager ["Sprite_Num01"] = "img_game_batter_number_"+list[1]+"_blue";
					(itemManager ["Obj_Num02"]as GameObject).SetActive(true);
					(itemManager ["Obj_Num02"]as GameObject).transform.localPosition=new Vector3(25,30,0);
					itemManager ["Sprite_Num02"] = "img_game_batter_number_"+list[0]+"_blue";
					(itemManager ["Obj_Num03"]as GameObject).SetActive(false);
					break;
				case 3:(itemManager ["Obj_Num01"]as GameObject).SetActive(true);
					(itemManager ["Obj_Num01"]as GameObject).transform.localPosition=new Vector3(-50,30,0);
					itemManager ["Sprite_Num01"] = "img_game_batter_number_"+list[2]+"_red";
					(itemManager ["Obj_Num02"]as GameObject).SetActive(true);
					(itemManager ["Obj_Num02"]as GameObject).transform.localPosition=new Vector3(0,30,0);
					itemManager ["Sprite_Num02"] = "img_game_batter_number_"+list[1]+"_red";
					(itemManager ["Obj_Num03"]as GameObject).SetActive(true);
					(itemManager ["Obj_Num03"]as GameObject).transform.localPosition=new Vector3(50,30,0);
					itemManager ["Sprite_Num03"] = "img_game_batter_number_"+list[0]+"_red";
					break;
				default :
					
					break;
				}
			}else
			{

				(itemManager ["Obj_Num01"]as GameObject).SetActive(false);
				(itemManager ["Obj_Num02"]as GameObject).SetActive(false);
				(itemManager ["Obj_Num03"]as GameObject).SetActive(false);
			}

			int star = ReturnBattleStar (_battleData.id);

			// Each starred level adds 1 unless that would pass the battle count: with 10 levels
			// and 3 starred, canFightIndex ends at 4; with all 10 starred it stops at 10.
			if (star > 0) {
				canFightIndex += canFightIndex+1>battleDatas.Count?0:1;
				itemManager ["Sprite_Main"] = CoreStaticDataManager.instance.GetResourceById (_battleData.battleIcon).str_ResourceName;

			} else if (_battleData.battleSceneTyoe == 2) {
				itemManager ["Sprite_Main"] = CoreStaticDataManager.instance.GetResourceById (_battleData.battleIcon).str_ResourceName;
			} else {
				itemManager ["Sprite_Main"] ="img_round_mark_02";
			}
			if(_battleData.id == 4)
			{
				itemManager ["Sprite_Main"] ="img_round_mark_kittygirl";
			}
		
			for (int j = 0; j < 3; j++) {
				if(j<star)
				{
					(itemManager ["Obj_Star0"+(j+1)]as GameObject).SetActive(true);
				}else
				{
					(itemManager ["Obj_Star0"+(j+1)]as GameObject).SetActive(false);
				}
			}
			(itemManager ["Obj_Main"] as GameObject).GetComponent<UISprite>().MakePixelPerfect();
			// _battleData is declared inside the loop body, so each button keeps its own level.
			itemManager ["Btn_Select"] = new EventDelegate (() => {
				ShowBattleDetailInfo (_battleData);
			});
		}

		// The first canFightIndex items get their battle icon even without stars, which reveals
		// the next unplayed level; the fourth item keeps its own sprite.
		for (int j= 0;j<canFightIndex;j++)
		{
			mapItemObjs [j].GetComponent<UIItemManager> ()["Sprite_Main"] =CoreStaticDataManager.instance.GetResourceById (battleDatas[j].battleIcon).str_ResourceName;
			if(j==3)
			{
				mapItemObjs [j].GetComponent<UIItemManager> ()["Sprite_Main"] ="img_round_mark_kittygirl";
			}
		}

		// The notice shows when the next reward's starNumber is at most the summed stars.
		if (ReturnStarRewardData () != null && ReturnStarRewardData ().starNumber <= ReturnCurrStar ()) {
			(m_uiItemManager ["Obj_NoticeStars"]as GameObject).SetActive(true);

		} else {
			(m_uiItemManager ["Obj_NoticeStars"]as GameObject).SetActive(false);
		}

		if (!isInThisView) {
			isInThisView=true;
			UIAnimationManager.Instance.UIEffect_001 (trialBtnObj, backBtnObj, trialBtnObjPos, backBtnObjPos, new Vector3 (-700, -850, 0), new Vector3 (700, -850, 0), 0.0f);
			UIAnimationManager.Instance.UIEffect_002 (rewardBtnObj, rewardBtnObjPos, RewardEffpa,new Vector3 (0f, -1000f, 0f), 0.0f);
		}
		// The map camera is moved to SelectLevel's target pose before InitSeletMap runs.
		selectMap.mapCamera.transform.position=selectMap.cameraTargetPos.position;
		selectMap.mapCamera.transform.localEulerAngles=selectMap.cameraTargetPos.localEulerAngles;
		selectMap.InitSeletMap ();
	}
	private void LeaveThisView ()
	{
		isInThisView = false;
		UIAnimationManager.Instance.DestoryEffObj (RewardEffpa);
	}
	private void Back ()
	{
		GameManager.instance.mainCamera.ResetMainSenceCamera ();
		Hide ();
		UIManager.GetUI<MainSceneBottomUI> ().ShowUp ();
		UIManager.GetUI<MainSceneTopUI> ().ShowUp ();
	}

	//返回当前选择的关卡获得的星星数
	public int ReturnBattleStar (int _id)
	{	//判断starGet不为空
		// A player with no star records has 0 on every level; a level without a record also gives
		// 0.
		if(CoreDataManager.PlayerInfoData.starGet==null){
			return 0;
		}
		for (int i = 0; i < CoreDataManager.PlayerInfoData.starGet.Count; i++) {

			if (CoreDataManager.PlayerInfoData.starGet [i].sceneId == _id) {
				return CoreDataManager.PlayerInfoData.starGet [i].star;
			}
		}
		return 0;
	}

	private void ShowBattleDetailInfo (StaticBattleSceneData _data)
	{
		// Stored before the checks because BattleDetailInfoUI.ShowUp reads this shared field.
		CoreDataManager.Instance.BattleData = _data;

		if (CoreDataManager.PlayerInfoData.starGet == null && _data.id > 1) {
			return;
		}

		// Levels beyond one past the number of star records are ignored: with 3 records, id 4
		// opens and id 5 does nothing.
		if (CoreDataManager.PlayerInfoData.starGet != null && _data.id > CoreDataManager.PlayerInfoData.starGet.Count + 1) {
			return;
		}
		// The level still opens when its id passes canFightIndex, but marked locked, so its start
		// button only warns.
		if(_data.id> canFightIndex)
		{
			UIManager.GetUI<BattleDetailInfoUI>().CanFight=false;
		}else
		{
			UIManager.GetUI<BattleDetailInfoUI>().CanFight=true;
		}
		// A detail view already open for another level is closed first, so it shows the level
		// CanFight was set for.
		UIManager.GetUI<BattleDetailInfoUI>().Hide ();
		UIManager.GetUI<BattleDetailInfoUI>().ShowUp ();
	}
	//返回能领取的关卡星星奖励
	private StaticStarRewardData ReturnStarRewardData ()
	{
		int currStar=ReturnCurrStar();

		List<StaticStarRewardData> datas = CoreStaticDataManager.instance.m_lstStaticStarRewardData;
		// Rewards are checked in list order, and the first whose starNumber is above starRewardGet
		// is returned. With starRewardGet 10 and rewards at 5, 10 and 20, the 20-star reward is
		// returned; null means none is left.
		for (int i = 0; i < datas.Count; i++) {
			if (datas [i].starNumber>CoreDataManager.PlayerInfoData.starRewardGet) {

				return datas[i];
			}
		}
		return null;
		
	}
	//返回当前已经获得的星数
	private int ReturnCurrStar()
	{
		int currStar = 0;
		if (CoreDataManager.PlayerInfoData.starGet == null) {
			return currStar;
		}
		for (int i = 0; i < CoreDataManager.PlayerInfoData.starGet.Count; i++) {
			
			// Only positive star values are added to the total.
			if(CoreDataManager.PlayerInfoData.starGet[i].star>0){
				currStar+=CoreDataManager.PlayerInfoData.starGet[i].star;
			}
		}
		return currStar;

	}
	
	private void ShowStarReward ()
	{
		StaticStarRewardData rewardData = ReturnStarRewardData ();
		if (rewardData == null) {
			return;
		}
		List<string> iconSpriteNameList = new List<string> ();
		List<int> iconCountList = new List<int> ();
		// Parallel lists: each reward slot with a nonzero type adds one icon name and its count at
		// the same index.
		if (rewardData.reward1Type != 0) {

			iconSpriteNameList.Add (new UIIconData ().IconSpriteName (rewardData.reward1Id, (eMallType)rewardData.reward1Type));
			iconCountList.Add (rewardData.reward1Number);
		}
		if (rewardData.reward2Type != 0) {

			iconSpriteNameList.Add (new UIIconData ().IconSpriteName (rewardData.reward2Id, (eMallType)rewardData.reward2Type));
			iconCountList.Add (rewardData.reward2Number);
		}
		if (rewardData.reward3Type != 0) {

			iconSpriteNameList.Add (new UIIconData ().IconSpriteName (rewardData.reward3Id, (eMallType)rewardData.reward3Type));
			iconCountList.Add (rewardData.reward3Number);
		}
		// The text ends with progress, such as (7/10) for 7 summed stars against a 10-star reward.
		string info = CoreStaticDataManager.instance.GetDescriptionByID(rewardData.description).description + "(" + ReturnCurrStar () + "/" + rewardData.starNumber + ")";
		// A reachable reward gets a claim button bound to GetStarReward; otherwise ShowUpUnabel
		// gets the same text and icons with no callback.
		if (ReturnStarRewardData () != null && ReturnStarRewardData ().starNumber <= ReturnCurrStar ()) {
			
			UIManager.GetUI<RewardViewUI>().ShowUp(info,"领取",new EventDelegate(() => { 
				GetStarReward ();
			}), iconSpriteNameList, iconCountList);

		} else {
			UIManager.GetUI<RewardViewUI>().ShowUpUnabel(info,"领取",iconSpriteNameList, iconCountList);
			   


		}
	}

	private void GetStarReward ()
	{
		// The condition is checked again on press, and only a reward meeting it is requested by
		// id; otherwise a warning shows.
		if (ReturnStarRewardData () != null && ReturnStarRewardData ().starNumber <= ReturnCurrStar ()) {
		GameMessageHandler.SendGetStarReward (ReturnStarRewardData ().id);
		} else {
			UIManager.GetUI<WarnManager>().ShowUp("累积星星不足",null);
				
		}
	}

	public void GetStarRewardSucced ()
	{
		// Rebuilds the reward view and the notice from the current player data, so both show the
		// next reward once starRewardGet has moved past the claimed one.
		ShowStarReward ();
		if (ReturnStarRewardData () != null && ReturnStarRewardData ().starNumber <= ReturnCurrStar ()) {
			(m_uiItemManager ["Obj_NoticeStars"]as GameObject).SetActive(true);
			
		} else {
			(m_uiItemManager ["Obj_NoticeStars"]as GameObject).SetActive(false);
		}
	}
}
