/*
 * Builds and runs the bag screen: the constructor instantiates the prefab under the UI root,
 * caches its parts through UIItemManager and binds the fixed buttons, and ShowUp rebuilds one grid
 * cell per held item each time the screen opens. Tapping a cell opens a detail panel, whose sell
 * button opens a sell panel. In the sell panel the add and reduce buttons move a count between 1
 * and the held number, and the sell button sends that count with the chosen item id. Hide
 * deactivates the screen and clears the entry-effect flag and effect objects, so the next ShowUp
 * plays the effects again.
 */
using UnityEngine;
using System.Collections.Generic;
public class BagUI
{
	private const int MaxCountSingleLine = 4;

	private GameObject m_ThisObj;

	private UIItemManager m_uiItemManager;
	private GameObject ItemsPa;
	/// <summary>
	/// Holds a reference to the shared bag list in CoreDataManager, not a copy, so when Init
	/// removes empty entries they are removed from that shared list.
	/// </summary>
	private List<S2C_ItempackInfo> Items;
	private GameObject ItemDetailInfoObj;
	private GameObject ItemSellViewObj;
	private GameObject BtnLObj;
	private GameObject BackBtnObj;
	private GameObject MainPageEffPa;
	private GameObject GearEffPa;
	/// <summary>
	/// Item id chosen in the detail panel; the sell button sends it together with CurrItemCount.
	/// </summary>
	private int currItemId;

	private int CurrItemCount;
	private Vector3 BtnLObjPos;
	private Vector3 BackBtnObjPos;
	/// <summary>
	/// Set when Init plays the entry effects and cleared by ResetUI on Hide, so running Init again
	/// while the screen is open doesn't replay them.
	/// </summary>
	private bool isCloseUIEff;
	private int sellView_CurrCout;
	private int sellView_MaxCount;

	public BagUI ()
	{ 
		Items = CoreDataManager.ItemBack.itemBack;

		GameObject p = Resources.Load ("UI/Mainscene/BagUI")as GameObject;
		
		m_ThisObj = NGUITools.AddChild (GameObject.Find ("UI Root"), p);

		m_uiItemManager = m_ThisObj.GetComponent<UIItemManager> ();

		ItemsPa = m_uiItemManager ["Obj_ItemsPa"]as GameObject;

		ItemDetailInfoObj = m_uiItemManager ["Obj_ItemDetailInfo"]as GameObject;

		ItemSellViewObj = m_uiItemManager ["Obj_ItemSell"]as GameObject;

		MainPageEffPa = m_uiItemManager ["Obj_MainPageEffPa"]as GameObject;
		
		BtnLObj = m_uiItemManager ["Obj_BtnL"]as GameObject;
		
		BackBtnObj = m_uiItemManager ["Obj_Back"]as GameObject;
		
		GearEffPa = m_uiItemManager ["Obj_GearEffPa"]as GameObject;

		m_uiItemManager ["Btn_Back"] = new EventDelegate (() => {
			UIManager.GetUI<MainSceneBottomUI>().ShowUp();
			Hide();
		});
		m_uiItemManager ["Btn_Hero"] = new EventDelegate (() => {	
					Hide();
			UIManager.GetUI<RoleInfoUI>().ShowUp();
		});
		m_uiItemManager ["Btn_ItemInfo_Close"] = new EventDelegate (() => {	
			ItemDetailInfoObj.SetActive(false);
		});
		m_uiItemManager ["Btn_ItemSell_Close"] = new EventDelegate (() => {	
			ItemSellViewObj.SetActive(false);
		});
		m_uiItemManager ["Btn_ItemSell_Sell"] = new EventDelegate (() => {	
			SellItem(currItemId,CurrItemCount);
		});
		m_uiItemManager ["Btn_ItemSell_Use"] = new EventDelegate (() => {	
			Hide();
			UIManager.GetUI<RoleInfoUI>().ShowUp();
		});

		 // Resting positions of the two buttons, read once here and handed to UIEffect_001 on
		 // every entry.
		 BtnLObjPos = BtnLObj.transform.localPosition;
		
		 BackBtnObjPos = BackBtnObj.transform.localPosition;
	}
	public void ShowUp ()
	{
		m_ThisObj.SetActive (true);
		ItemDetailInfoObj.SetActive (false);
		ItemSellViewObj.SetActive (false);
		Init ();
	}

	public void Hide ()
	{
		m_ThisObj.SetActive (false);
		ResetUI();
	}
	public void Init ()
	{
		// Old cells are both destroyed and detached at once, since Unity's Destroy takes effect at
		// the end of the frame and the parent would otherwise still hold them while new cells are
		// added.
		NGUITools.DestroyChildren(ItemsPa.transform);

		ItemsPa.transform.DetachChildren ();
		Items = CoreDataManager.ItemBack.itemBack;
		if (Items != null)
			Items.RemoveAll ((item) => item.number == 0);
		if (Items != null && Items.Count != 0) {
			for (int i = 0; i < Items.Count; i++) {
				GameObject item = NGUITools.AddChild (ItemsPa, Resources.Load ("UI/Items/ItemViewItem")as GameObject);
				// Four cells per row, 200 units apart: for i = 5, x = 1 * 200 = 200 and y = 1 *
				// -200 - 50 = -250, which is the second cell of the second row.
				float x = (i % MaxCountSingleLine) * 200;
				float y = (i / MaxCountSingleLine) * -200 - 50;

				item.transform.localPosition = new Vector3 (x, y, 0);

				StaticItemData staticItemData = CoreStaticDataManager.instance.GetItemByID (Items [i].itemId);

				UIItemManager itemManager = item.GetComponent<UIItemManager> ();
				itemManager ["Label_Count"] = Items [i].number;
				itemManager ["Sprite_Icon"] = CoreStaticDataManager.instance.GetResourceById(staticItemData.iconID).str_ResourceName;

				// A per-iteration copy is needed because every closure would otherwise share the
				// loop variable i and see its final value, Items.Count.
				int index=i;
				itemManager ["Btn_Item"] = new EventDelegate (() => { 
					ShowItemDetaiInfo(index);
				});
			}
		}
		if(!isCloseUIEff)
		{
			isCloseUIEff=true;
		UIAnimationManager.Instance.UIEffect_001(BtnLObj,BackBtnObj,BtnLObjPos,BackBtnObjPos,new Vector3(-700,-850,0),new Vector3(700,-850,0),0.0f);
		UIAnimationManager.Instance.UIEffect_004(MainPageEffPa,"背 包");
		UIAnimationManager.Instance.UIEffect_005(GearEffPa,new Vector3(0f,-1000f,0f),0.2f);
		}
	}
	private void ResetUI()
	{
		isCloseUIEff = false;
		UIAnimationManager.Instance.DestoryEffObj (MainPageEffPa);
		UIAnimationManager.Instance.DestoryEffObj (GearEffPa);
	}
	private void Back ()
	{
		Hide ();
		UIManager.GetUI<MainSceneBottomUI> ().ShowUp ();
	}

	private void ShowItemDetaiInfo (int _index)
	{
		StaticItemData data = CoreStaticDataManager.instance.GetItemByID(Items[_index].itemId);
		currItemId = Items[_index].itemId;
		ItemDetailInfoObj.SetActive (true);
		
		m_uiItemManager ["Sprite_ItemIcon"] = CoreStaticDataManager.instance.GetResourceById(data.iconID).str_ResourceName;
		m_uiItemManager ["Label_ItemName"] = data.name;
		m_uiItemManager ["Label_ItemCount"] = Items[_index].number;
		m_uiItemManager ["Label_ItemDescription"] = data.description;

		GameObject SellButton = m_uiItemManager ["Obj_ItemDetail_Sell"]as GameObject;

		// Clearing the trigger before binding leaves exactly one handler, for the item now shown,
		// instead of stacking one for each item opened before.
		SellButton.GetComponent<UIEventTrigger> ().onClick.Clear ();
		m_uiItemManager ["Btn_ItemSell"] = new EventDelegate (() => {
			
			ShowSellView (_index);
		});
	}

	private void ShowSellView (int _index)
	{
		StaticItemData data = CoreStaticDataManager.instance.GetItemByID(Items[_index].itemId);
		// Each opening resets the sell count to 1 and the return to 1 * price, whatever was chosen
		// last time.
		CurrItemCount = 1;

		ItemSellViewObj.SetActive (true);
		sellView_MaxCount = Items [_index].number;
		sellView_CurrCout = 1;

		m_uiItemManager ["Sprite_ItemSell_Icon"] =CoreStaticDataManager.instance.GetResourceById(data.iconID).str_ResourceName;

		m_uiItemManager ["Label_ItemSell_Name"] = data.name;
		m_uiItemManager ["Label_ItemSell_Count"] = sellView_MaxCount;
		m_uiItemManager ["Label_ItemSell_CurrCount"] = sellView_CurrCout;
		m_uiItemManager ["Label_ItemSell_Price"] = data.price;
		m_uiItemManager ["Label_ItemSell_Return"] =1*data.price;

		GameObject Reducebtn = m_uiItemManager ["Obj_ItemSell_Reduce"]as GameObject;
		GameObject Addbtn = m_uiItemManager ["Obj_ItemSell_Add"]as GameObject;

		Reducebtn.GetComponent<UIEventTrigger> ().onClick.Clear ();
		Addbtn.GetComponent<UIEventTrigger> ().onClick.Clear ();
		m_uiItemManager ["Btn_ItemSell_Reduce"] = new EventDelegate (() => {	

			ChangeSellCount (false,data.price);
			// CurrItemCount copies the clamped count after every press, so the sell button sends
			// the number the label shows.
			CurrItemCount=sellView_CurrCout;

		});

		m_uiItemManager ["Btn_ItemSell_Add"] = new EventDelegate (() => {	
			ChangeSellCount (true,data.price);
			CurrItemCount=sellView_CurrCout;
		});
	}

	private void ChangeSellCount (bool isAdd,int _price)
	{
		// A press past a limit returns before the labels change: with a max of 3 at count 3, add
		// does nothing, and at count 1, reduce does nothing. At count 2 with price 50 the return
		// label shows 100.
		if (isAdd) {
			if (sellView_CurrCout == sellView_MaxCount)
				return;
			else
				sellView_CurrCout++;
		} else {
			if (sellView_CurrCout == 1)
				return;
			else
				sellView_CurrCout--;
		}
		
		m_uiItemManager ["Label_ItemSell_CurrCount"] = sellView_CurrCout;
		m_uiItemManager ["Label_ItemSell_Return"] =sellView_CurrCout*_price;
	}

	private void SellItem (int _id,int _Count)
	{
		ItemBagMessageHandler.SendItemSell (_id,_Count);
	}
}
