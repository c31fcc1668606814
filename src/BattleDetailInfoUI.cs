/*
 * Shows the detail panel for one battle level. ShowUp takes the level from
 * CoreDataManager.Instance.BattleData, fills in its name, star texts, reward icons and earned
 * stars, and brings up the battle map behind it while hiding the top bar. The start button
 * proceeds only when CanFight, set by the battle map before opening, is true; it then stores the
 * level, swaps the map for the market view and closes the panel.
 */
using UnityEngine;

public class BattleDetailInfoUI
{
	private GameObject m_thisObj;
	
	private UIItemManager m_uiItemManager;
	
	/// <summary>
	/// Guards ShowUp and Hide so repeated calls do nothing; the battle map hides this panel first
	/// so that it is refilled for another level.
	/// </summary>
	public bool IsInThisView = false;
	
	public StaticBattleSceneData BattleData;

	public GameObject StartObj;
	public bool CanFight;
	public BattleDetailInfoUI ()
	{
		m_thisObj = NGUITools.AddChild (GameObject.Find ("UI Root"), Resources.Load ("UI/Mainscene/BattleDetailInfoUI") as GameObject);
		
		m_uiItemManager = m_thisObj.GetComponent<UIItemManager> ();

		StartObj =m_uiItemManager ["Obj_Start"]as GameObject;
		m_uiItemManager ["Btn_Close"] = new EventDelegate (() => {
			Close ();
		});
		m_uiItemManager ["Btn_Start"] = new EventDelegate (() => {
			ReadyGame ();
		});
	}
	public void ShowUp ()
	{
		if (IsInThisView) {
			return;
		}
		IsInThisView = true;
		UIManager.UpdateLastView<BattleDetailInfoUI> ();
		BattleData = CoreDataManager.Instance.BattleData;
		// Levels 3 and 6 also start a chat with these ids before the panel is filled.
		if(BattleData.id==3)
		{
			ChatManager.instance.ShowChat(13, null);
		}
		if(BattleData.id==6)
		{
			ChatManager.instance.ShowChat(16, null);
		}
		Init ();
		m_thisObj.SetActive (true);
		UIManager.GetUI<BattleMapUI>().ShowUp();
		UIManager.GetUI<MainSceneTopUI>().Hide();

	}

	public void Hide ()
	{
		if (!IsInThisView) {
			return;
		}
		IsInThisView = false;
		m_thisObj.SetActive (false);
	}

	private void Init ()
	{
		// For level 4 the selected role is replaced by the one GetCatWomen returns, and the bottom
		// bar's current role is kept in RealRoleData; every other level uses the current role
		// directly.
		if(BattleData.id == 4){
			CoreDataManager.SelectedRoleData=CoreDataManager.Instance.GetCatWomen();
			CoreDataManager.RealRoleData = UIManager.GetUI<MainSceneBottomUI>().CurrRole;
		}else{
		CoreDataManager.SelectedRoleData = UIManager.GetUI<MainSceneBottomUI>().CurrRole;
		}
		m_uiItemManager ["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById (BattleData.battlInfoIcon).str_ResourceName;

		m_uiItemManager ["Label_Name"] = BattleData.name;

		m_uiItemManager ["Label_Star01"] = CoreStaticDataManager.instance.GetDescriptionByID (BattleData.oneStarDescription).description;
			m_uiItemManager ["Label_Star02"] = CoreStaticDataManager.instance.GetDescriptionByID (BattleData.twoStarDescription).description;
			m_uiItemManager ["Label_Star03"] = CoreStaticDataManager.instance.GetDescriptionByID (BattleData.threeStarDescription).description;

		// A reward icon id of 0 hides that reward slot.
		if (BattleData.rewardIcon01 != 0) {
			(m_uiItemManager ["Obj_Reward01"]as GameObject).SetActive (true);
			m_uiItemManager ["Sprite_Reward01"] = CoreStaticDataManager.instance.GetResourceById (BattleData.rewardIcon01).str_ResourceName;
				}else {
			(m_uiItemManager ["Obj_Reward01"]as GameObject).SetActive (false);
		}

		if (BattleData.rewardIcon02 != 0)  {
			(m_uiItemManager ["Obj_Reward02"]as GameObject).SetActive (true);
			m_uiItemManager ["Sprite_Reward02"] = CoreStaticDataManager.instance.GetResourceById (BattleData.rewardIcon02).str_ResourceName;
			
		}
		else {
			(m_uiItemManager ["Obj_Reward02"]as GameObject).SetActive (false);
		}

		if (BattleData.rewardIcon03 != 0)  {
			(m_uiItemManager ["Obj_Reward03"]as GameObject).SetActive (true);
			m_uiItemManager ["Sprite_Reward03"] = CoreStaticDataManager.instance.GetResourceById (BattleData.rewardIcon03).str_ResourceName;
				}
		else {
			(m_uiItemManager ["Obj_Reward03"]as GameObject).SetActive (false);
		}

		// Star slots 1 to 3 light up while i is below the earned count: with 2 stars, Obj_Star01
		// and Obj_Star02 show and Obj_Star03 is hidden.
		for (int i = 0; i < 3; i++) {
			int star =UIManager.GetUI<BattleMapUI>().ReturnBattleStar(BattleData.id);
			if(i<star)
			{
				(m_uiItemManager ["Obj_Star0"+(i+1)]as GameObject).SetActive(true);
			}else
			{
				(m_uiItemManager ["Obj_Star0"+(i+1)]as GameObject).SetActive(false);
			}

		}

	}

	private void Close ()
	{
		Hide ();
	}
	private void ReadyGame ()
	{
		// A locked level shows a warning and leaves the panel open.
		if (!CanFight) {
			UIManager.GetUI<WarnManager>().ShowUpNoClose("关卡未解锁",null);
			return;
		}
		CoreDataManager.Instance.BattleData = BattleData;

		UIManager.GetUI<BattleMapUI>().Hide();
		UIManager.GetUI<MarketViewUI>().ShowUp();

		Hide ();
	}
}
