/*
 * Runs the end-of-battle settlement screen: it counts up the score and coins, deals six face-down
 * reward cards and lets the player flip one, take all of them, or leave. The constructor builds
 * the view and one GameRewardCard per child card, and ShowUp starts the deal. Card buttons are
 * only wired after the deal animation ends. Cards, the countdown and the pop-up button share the
 * flags isGetAll, isStop, isInThisView and choiceCount. GameRewardCard reaches its owning screen
 * through UIManager.GetUI, so the screen must stay registered there while cards are clicked. In
 * guidance battles (type 4), six pre-generated coin rewards replace the server's reward cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Callback = EventDelegate.Callback;

public class GameSettlementUI
{
	/// <summary>
	/// rewardType values on S2C_RewardCard; ShowGet treats only value 1 (Coin) as coins to add to
	/// the coin counter.
	/// </summary>
	private enum eRewardType{
		Coin = 1,
		EnergyCan = 2,
		Item = 3
	}
	/// <summary>
	/// One reward card view. Its child object's name, parsed as an int, picks its reward from the
	/// reward list and fixes its place in the sorted card list.
	/// </summary>
	public class GameRewardCard{
		public UIItemManager uiManager;
		public GameObject uiObj;
		public Animation anim;
		public bool isShow;
		public bool isGet;
		public bool isVipCard;
		public S2C_RewardCard cardInfo;
		/// <summary>
		/// Static running coin total from flipped cards, shared by all cards, so each coin card's
		/// count-up starts where the last one ended. The screen's constructor resets it to 0.
		/// </summary>
		public static int CardCoin = 0;
		public GameRewardCard(UIItemManager _manager){
			isShow = false;
			isGet = false;
			uiManager = _manager;
			uiObj = _manager.gameObject;
			anim = uiObj.GetComponent<Animation> ();
			// Guidance battles read the list filled by InitGuidanceReward, so that must run before
			// any card is built.
			if(CoreDataManager.Instance.BattleData.type == 4){
				cardInfo = CoreDataManager.GuidanceCoinRward[int.Parse(uiObj.name)];
			}else{
				cardInfo = CoreDataManager.RewardCards.cards[int.Parse(uiObj.name)];
			}


			// The card named "5" is the VIP card, which only VIP players may claim.
			if(uiObj.name == "5")
			{
				isVipCard =true;
			}
		}

		public void SetBtnEvent(){
			uiManager ["Btn_Normal"] = new EventDelegate(() => {
				BtnNormalAction();
			});
		}
		/// <summary>
		/// Flips a card. Non-VIP cards are limited to one pick through choiceCount. The VIP card
		/// bypasses that limit and is refused for players whose vipLevel is 0 or below.
		/// </summary>
		public void BtnNormalAction(){
			UIManager.GetUI<GameSettlementUI> ().SelectCard = true;
			if(isVipCard)
			{
				if(CoreDataManager.PlayerInfoData.vipLevel <= 0)
				{
					UIManager.GetUI<WarnManager>().ShowUp("您不是VIP玩家，\n不能领取VIP专属奖励。",new EventDelegate(()=>{
						IAPController.instance.Pay(10005, null, null);
					}),"成为VIP");					
				}
				else
				{
					ShowCard (cardInfo);
					uiManager.StartCoroutine (TimerControl.Timer (new TimerControl (anim.GetClip ("Normal_Animation").length, 0), null, null, () => {
						ShowGet();
					}));
				}	

				return ;		
			}
			if (UIManager.GetUI<GameSettlementUI> ().choiceCount > 0) {
				return;
			}
			UIManager.GetUI<GameSettlementUI> ().choiceCount ++;



			// Swaps rewards with card 0, so the first pick always shows card 0's original reward.
			// If card 0 itself is clicked, the swap changes nothing.
			S2C_RewardCard tempCardInfo = cardInfo;
			cardInfo = UIManager.GetUI<GameSettlementUI> ().gameRewardCard[0].cardInfo;
			ShowCard (cardInfo);
			UIManager.GetUI<GameSettlementUI> ().gameRewardCard[0].cardInfo = tempCardInfo;

			if(CoreDataManager.Instance.BattleData.type != 4){
				UIManager.GetUI<GameSettlementUI> ().ClearShowAllBtn();
			}



			// Waits the length of the flip animation, then claims this card and reveals the rest.
			// ShowCard returns at once for cards already shown.
			uiManager.StartCoroutine (TimerControl.Timer (new TimerControl (anim.GetClip ("Normal_Animation").length, 0), null, null, () => {
				ShowGet ();
				for(int i = 0 ; i < UIManager.GetUI<GameSettlementUI> ().gameRewardCard.Count ; i ++){
					UIManager.GetUI<GameSettlementUI> ().gameRewardCard[i].ShowCard(UIManager.GetUI<GameSettlementUI> ().gameRewardCard[i].cardInfo);
					// After a pick, VIP players get the VIP card claimed for them. Non-VIP players
					// get a warning that offers the same purchase.
					if(CoreDataManager.PlayerInfoData.vipLevel > 0 && 
					   UIManager.GetUI<GameSettlementUI> ().gameRewardCard[i].isVipCard)
					{
						UIManager.GetUI<GameSettlementUI> ().gameRewardCard[i].ShowGet();

					}

					else if(CoreDataManager.PlayerInfoData.vipLevel <= 0 && 
					   UIManager.GetUI<GameSettlementUI> ().gameRewardCard[i].isVipCard)
					{
						UIManager.GetUI<GameSettlementUI> ().gameRewardCard[i].uiManager["Btn_Normal"] = new EventDelegate(() => {
							UIManager.GetUI<WarnManager>().ShowUp("您不是VIP玩家，\n不能领取VIP专属奖励。",new EventDelegate(()=>{
								IAPController.instance.Pay(10005, null, null);
							}),"成为VIP");	
						});					
					}
				}

				if(CoreDataManager.Instance.BattleData.type != 4){
					uiManager.StartCoroutine (UIManager.GetUI<GameSettlementUI> ().TimeDown (UIManager.GetUI<GameSettlementUI> ().loadTime));
				}

				if(Guidance.instance.IsInGuidance){
					Guidance.instance.CardGuide();
				}

				UIManager.GetUI<GameSettlementUI>().ResetShowAllBtn();
				UIManager.GetUI<GameSettlementUI>().ResetBackBtn();

			}));
		}
		/// <summary>
		/// Shows the reward face, at most once per card because of isShow. It clears the face's
		/// click handler so the card cannot be flipped again.
		/// </summary>
		public void ShowCard(S2C_RewardCard _cardInfo){
			if (isShow) {
				return;
			}
			SoundManager.instance.PlaySound(120011);
			isShow = true;
			(uiManager ["Obj_Normal"] as GameObject).GetComponent<UIEventTrigger> ().onClick.Clear ();
			uiManager["Sprite_Icon"] = new UIIconData().IconSpriteName(_cardInfo.rewardId,(eMallType)_cardInfo.rewardType);
			uiManager["Label_Count"] = _cardInfo.rewardAmount;
			anim.GetComponent<Animation>().Play("Normal_Animation");
		}
		/// <summary>
		/// Claims the reward, at most once per card because of isGet. Example: if CardCoin is 0 and
		/// cards worth 200 and then 150 are claimed, the coin label counts 0 to 200, then 200 to
		/// 350, each shown after the battle coins and " + ".
		/// </summary>
		public void ShowGet(){
			if (isGet) {
				return;
			}
			isGet = true;

			if (cardInfo.rewardType == 1) {
				UIManager.GetUI<GameSettlementUI>().m_coinEff.orginNum = CardCoin;
				CardCoin += cardInfo.rewardAmount;
				UIManager.GetUI<GameSettlementUI>().m_coinEff.tarNum = CardCoin;
				if(Guidance.instance.IsInGuidance){
					uiManager.StartCoroutine(NumberChangeEff.UIEffect_GameRewardCoinNumChange(UIManager.GetUI<GameSettlementUI>().m_coinEff,0 + " + "));
				}else{
					uiManager.StartCoroutine(NumberChangeEff.UIEffect_GameRewardCoinNumChange(UIManager.GetUI<GameSettlementUI>().m_coinEff,CoreDataManager.FinalScore.coin + " + "));
				}
			}
						
			(uiManager ["Obj_Get"] as GameObject).SetActive (true);
		}
	}

	GameObject m_thisObj;
	UIItemManager m_uiItemManager;
	public GameObject BackBtnObj;
	public GameObject AllGetObj;
	NumberChangeEff m_numEff;
	public NumberChangeEff m_coinEff;
	public GameObject CardObj;
	public int choiceCount;
	GameObject cardsParent;
	/// <summary>
	/// Cards sorted by their numeric object names; index i holds the card named i. CardAnim and
	/// RnadomGetCard assume at least six entries.
	/// </summary>
	public List<GameRewardCard> gameRewardCard;
	public bool SelectCard;	
	bool isInThisView;
	/// <summary>
	/// Countdown length in seconds before the pop-up button appears; 5 on ShowUp and 10 after
	/// closePop.
	/// </summary>
	public float loadTime;
	bool isGetAll;
	bool isStop;

	public GameSettlementUI(){


		InitGuidanceReward();

		choiceCount = 0;
		GameRewardCard.CardCoin = 0;
		m_thisObj = NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load<GameObject>("UI/MainGame/GameSettlementUI"));
		m_uiItemManager = m_thisObj.GetComponent<UIItemManager>();
		m_uiItemManager["Btn_Back02"] = new EventDelegate(()=>{
			Back2Map();
		});
		m_uiItemManager["Btn_ClosePop"] = new EventDelegate(()=>{
			closePop();
		});
		CardObj = m_uiItemManager["Obj_Card"] as GameObject;
		BackBtnObj = m_uiItemManager["Obj_Back"] as GameObject;
		cardsParent = m_uiItemManager["Card_Parent"] as GameObject;
		AllGetObj = m_uiItemManager["Obj_AllGet"] as GameObject;
		m_numEff = new NumberChangeEff (m_uiItemManager, "Label_Score");
		m_coinEff = new NumberChangeEff (m_uiItemManager, "Label_Coin");
		UIItemManager[] cards = cardsParent.GetComponentsInChildren<UIItemManager> ();
		gameRewardCard = new List<GameRewardCard> ();
		for (int i = 0; i < cards.Length; i++) {
			gameRewardCard.Add(new GameRewardCard(cards[i]));
		}

		// Sorting by parsed name gives index order regardless of hierarchy order; both keys are
		// the same.
		gameRewardCard = gameRewardCard.OrderBy (card => int.Parse(card.uiObj.name)).ThenBy (card => int.Parse(card.uiObj.name)).ToList ();

		// The guidance battle always shows three stars and skips the real star count.
		if(Guidance.instance.IsInGuidance){
			(m_uiItemManager["Obj_Star_"+1] as GameObject).GetComponent<UI2DSprite>().enabled = true;
			(m_uiItemManager["Obj_Star_"+2] as GameObject).GetComponent<UI2DSprite>().enabled = true;
			(m_uiItemManager["Obj_Star_"+3] as GameObject).GetComponent<UI2DSprite>().enabled = true;
			return;
		}

		// Lights one star per earned star; e.g. CurrBattleStar 2 lights stars 1 and 2 and turns
		// off star 3.
		for (int i = 0; i < 3; i++) {
			if(i<CoreDataManager.CurrBattleStar){
				(m_uiItemManager["Obj_Star_"+(i+1)] as GameObject).GetComponent<UI2DSprite>().enabled = true;
			}else{
				(m_uiItemManager["Obj_Star_"+(i+1)] as GameObject).GetComponent<UI2DSprite>().enabled = false;
			}
		}

	}

	void Init(){
	}

	/// <summary>
	/// Unregisters the screen from UIManager before destroying its object, so later GetUI calls do
	/// not reach a destroyed view.
	/// </summary>
	public void Hide () {
		loadTime = 5;
		isInPay = false;
		isGetAll = false;
		m_thisObj.SetActive(false);
		UIManager.RemoveOneUI<GameSettlementUI>();
		GameObject.Destroy(m_thisObj);
	}
	/// <summary>
	/// Starts the screen. Each call counts a play and reports the level id as finished.
	/// </summary>
	public void ShowUp () {
		CoreDataManager.Instance.GamePlayTimes ++;
		Umeng.GA.FinishLevel(CoreDataManager.Instance.BattleData.id.ToString());
		SoundManager.instance.PlaySound (120001);

		loadTime = 5;
		isInThisView = true;
		isGetAll = false;
		(m_uiItemManager["Obj_Btn02"] as GameObject).SetActive (false);
		m_uiItemManager["Sprite_BtnLaebl"] = "btn_game_green_xl_word_receive";
		m_uiItemManager["Label_Price"] = CoreDataManager.Instance.BattleData.costGetAllCards;
		// The price is hidden only when IsShowDiamonds is 2; every other value shows it.
		if(SDKSwitch.Instance.IsShowDiamonds == 1){
			(m_uiItemManager["Obj_Price"] as GameObject).SetActive (true);
		}else if(SDKSwitch.Instance.IsShowDiamonds == 2){
			(m_uiItemManager["Obj_Price"] as GameObject).SetActive (false);
		}else{
			(m_uiItemManager["Obj_Price"] as GameObject).SetActive (true);
		}

		if(Guidance.instance.IsInGuidance){
			m_uiItemManager["Btn_Back"] = new EventDelegate(()=>{
				ShowBtn02();
			});
		}else{
			Init();
		}
		if (CoreDataManager.Instance.BattleData.type == 2) {
			(m_uiItemManager["Obj_History"] as GameObject).SetActive(CoreDataManager.HistoryScore<=CoreDataManager.FinalScore.score?true:false);
		} else {
			(m_uiItemManager["Obj_History"] as GameObject).SetActive (false);
		}
		TweenScale tw = UIAnimationManager.Instance.Effect_GetViewTwScale (m_thisObj);
		tw.onFinished.Clear ();
		tw.AddOnFinished (new EventDelegate (() => {
			(m_uiItemManager ["Obj_Title"] as GameObject).GetComponent<Animation> ().Play ();
		}));
		m_uiItemManager.StartCoroutine (CardAnim ());
	
	}

	/// <summary>
	/// Builds the six guidance rewards: five coin cards that sum to exactly 1000 and a sixth worth
	/// 600. Each of the first four draws 180 to 219, and the fifth takes the remainder. For
	/// example, 200, 190, 210 and 205 leave 195 for the fifth.
	/// </summary>
	void InitGuidanceReward(){
		List<S2C_RewardCard> rewardGameCoin = new List<S2C_RewardCard>();

		int sumCoin = 1000;
		int totelCoin = sumCoin;
		for(int i = 0 ; i < 5 ; i ++){
			if(i == 4){
				rewardGameCoin.Add(new S2C_RewardCard(1,0,totelCoin));
			}else{
				int num = Random.Range(sumCoin/5-20,sumCoin/5+20);
				totelCoin -= num;
				rewardGameCoin.Add(new S2C_RewardCard(1,0,num));
			}
			
		}

		rewardGameCoin.Add(new S2C_RewardCard(1,0,600));
		CoreDataManager.GuidanceCoinRward = rewardGameCoin;
	}

	/// <summary>
	/// Deals the six cards 0.25 s apart. Only then does it wire the card buttons, start the score
	/// and coin count-ups, and in normal play let the back button pick a random card.
	/// </summary>
	IEnumerator CardAnim () {
		for (int i = 0; i < 6; i++) {
			gameRewardCard[i].anim.Play();
			yield return new WaitForSeconds(0.25f);
		}


		if(Guidance.instance.IsInGuidance){
			Guidance.instance.GuideanceEnter(10);	
		}

		for(int i = 0 ; i < gameRewardCard.Count ; i ++){
			gameRewardCard[i].SetBtnEvent();
		}
		m_numEff.orginNum = 0;
		if (Guidance.instance.IsInGuidance) {
			m_numEff.tarNum = GameManager.gameBase.Score;
		} else {
			m_numEff.tarNum = CoreDataManager.FinalScore.score;
		}
		m_uiItemManager.StartCoroutine (NumberChangeEff.UIEffect_NumChange (m_numEff));
		m_coinEff.orginNum = 0;
		if(Guidance.instance.IsInGuidance){
			m_coinEff.tarNum = 0;
		}else{
			m_coinEff.tarNum = CoreDataManager.FinalScore.coin;
		}
		m_uiItemManager.StartCoroutine (NumberChangeEff.UIEffect_NumChange (m_coinEff));
		if(!Guidance.instance.IsInGuidance){
			ClearShowAllBtn();
			ResetShowAllBtn();
			m_uiItemManager["Btn_Back"] = new EventDelegate(()=>{
				RnadomGetCard();
			});
		}
		
	}
	/// <summary>
	/// Handler for the take-all button. After everything is shown it becomes a return to the map.
	/// In normal play it only sends a request and reveals nothing itself.
	/// </summary>
	public void ShowAllBtn () {
		if (isGetAll) {
			Back2Map();
		} else {
			if(Guidance.instance.IsInGuidance){
				isGetAll = true;
				ShowAllCard();
				return;
				
			}
			GameMessageHandler.SendGetAllCards();
		}
	}
	public void ClearShowAllBtn () {
		AllGetObj.GetComponent<UIEventTrigger>().onClick.Clear();
	}
	public void ResetShowAllBtn () {
		m_uiItemManager["Btn_FullGet"] = new EventDelegate (()=>{
			ShowAllBtn();
		});
	}
	public void ResetBackBtn () {
		BackBtnObj.GetComponent<UIEventTrigger>().onClick.Clear();
		m_uiItemManager["Btn_Back"] = new EventDelegate(()=>{
			ShowBtn02();
		});
	}
	/// <summary>
	/// Reveals every card, then claims each one after the flip animation plus 0.5 s. For non-VIP
	/// players, the VIP card is left unclaimed and only shows the warning, without the purchase
	/// offer.
	/// </summary>
	public void ShowAllCard () {
		isGetAll = true;
		for (int i = 0; i < UIManager.GetUI<GameSettlementUI>().gameRewardCard.Count; i++) {
			gameRewardCard[i].ShowCard(gameRewardCard[i].cardInfo);
		}

		m_uiItemManager.StartCoroutine (TimerControl.Timer (new TimerControl (gameRewardCard[0].anim.GetClip("Normal_Animation").length + 0.5f,0), () => {
			if(CoreDataManager.Instance.BattleData.type != 4){
				UIManager.GetUI<GameSettlementUI>().ClearShowAllBtn();
			}
		}, null, () => {
			for(int i = 0 ; i < gameRewardCard.Count ; i ++){
				if(CoreDataManager.PlayerInfoData.vipLevel <= 0 && gameRewardCard[i].isVipCard){
					UIManager.GetUI<GameSettlementUI> ().gameRewardCard[i].uiManager["Btn_Normal"] = new EventDelegate(() => {
						UIManager.GetUI<WarnManager>().ShowUp("您不是VIP玩家，\n不能领取VIP专属奖励。",null,"成为VIP");
					});
				}else{
				gameRewardCard[i].ShowGet();
				}
			}	
			ResetBackBtn();
			ClearShowAllBtn();
			m_uiItemManager["Btn_FullGet"] = new EventDelegate (()=>{
				ShowAllBtn();
			});
			if(Guidance.instance.IsInGuidance){
				Guidance.instance.GuideanceEnter(11);	
			}
		}));

		m_uiItemManager["Sprite_BtnLaebl"] = "btn_game_red_xl_word_back";
		(m_uiItemManager["Obj_FullGetLabel"] as GameObject).GetComponent<UISprite> ().MakePixelPerfect ();
	}
	/// <summary>
	/// Picks one of cards 0 to 4 (Random.Range with ints excludes 5), so the VIP card is never
	/// chosen. Does nothing once any card was selected.
	/// </summary>
	void RnadomGetCard () {
		if (!SelectCard) {
			int id = Random.Range(0,5);
			gameRewardCard[id].BtnNormalAction();
		}else{

		}
	}
	/// <summary>
	/// Each branch releases the game data before loading MainScene. The loginAction set here
	/// decides what the main scene opens: the novice pack after guidance, or the battle map for
	/// ordinary levels.
	/// </summary>
	void Back2Map () {
		if (CoreDataManager.Instance.BattleData.type == 2) {
			GameManager.instance.ReleaseGameData();
			Application.LoadLevel("MainScene");
		} else if (CoreDataManager.Instance.BattleData.type == 4) {
			GameManager.instance.ReleaseGameData();

			CoreDataManager.Instance.IsWaitGuidance = true;
			CoreDataManager.Instance.loginAction = new CoreDataManager.LoginAction(UIManager.Instance.LoginShowNovicePack);

			Application.LoadLevel("MainScene");
		}  else if(CoreDataManager.Instance.BattleData.id == 2 && !Guidance.instance.LevelUpGuide){
			GameManager.instance.ReleaseGameData();
			Application.LoadLevel("MainScene");
		}else if(CoreDataManager.Instance.BattleData.id == 3 && !Guidance.instance.EndlessBattleGuide){
			GameManager.instance.ReleaseGameData();
			Application.LoadLevel("MainScene");
		}else{
			if (CoreDataManager.Instance.BattleData.id == 4) {
				CoreDataManager.SelectedRoleData = CoreDataManager.RealRoleData;
			}

			GameManager.instance.ReleaseGameData();
			CoreDataManager.Instance.loginAction = new CoreDataManager.LoginAction(UIManager.Instance.LoginShowBattleMap);
			Application.LoadLevel("MainScene");
		}
	}
	/// <summary>
	/// Stops the running countdown through isStop and shows the pop-up button. Guidance battles
	/// skip all of this and go straight back to MainScene.
	/// </summary>
	void ShowBtn02(){
		isStop = true;
		if (CoreDataManager.Instance.BattleData.type == 4) {
			GameManager.instance.ReleaseGameData();
			CoreDataManager.Instance.IsWaitGuidance = true;
			CoreDataManager.Instance.loginAction = new CoreDataManager.LoginAction(UIManager.Instance.LoginShowNovicePack);
			Application.LoadLevel("MainScene");
			return;
		}
		(m_uiItemManager["Obj_Btn02"] as GameObject).SetActive (true);
		if (isGetAll) {
			return;
		}
		// Int Random.Range(1, 100) gives 1 to 99. With PopPointRate 30, values 1 to 30 schedule
		// the purchase call two seconds later.
		int rand = Random.Range (1, 100);			
		if (rand <= SDKSwitch.Instance.PopPointRate) {
			TimerControl tc = new TimerControl(2,0);
			m_uiItemManager.StartCoroutine(TimerControl.Timer(tc,null,null,()=>{
				WoCaoNiMa();
			}));
		}
	}
	private bool isInPay = false;
	void WoCaoNiMa(){
		// Returns only when the screen is out of view and no purchase is in progress; otherwise it
		// marks a purchase in progress and opens it.
		if(!isInThisView && !isInPay){
			return;
		}
		isInPay = true;
		IAPController.instance.Pay (10005, null, null);
	}
	/// <summary>
	/// Drains the progress bar over _maxTime seconds; e.g. with 5 s, the fill is 0.5 after 2.5 s.
	/// It stops early on leaving the view, taking all cards, or isStop. If the time runs out, it
	/// shows the pop-up button.
	/// </summary>
	public IEnumerator TimeDown (float _maxTime) {
		if (!isInThisView) {
			yield break;
		}
		float maxTime = _maxTime;
		float time = maxTime;
		while(time > 0) {
			if(!isInThisView || isGetAll){
				yield break;
			}
			if(isStop){
				yield break;
			}
			time -= Time.deltaTime;
			m_uiItemManager["FillAmt_Bar"] = time/maxTime;
			yield return new WaitForFixedUpdate();
		}

		ShowBtn02 ();
	}
	/// <summary>
	/// Closes the pop-up and clears isStop so a new 10-second countdown can run to its end.
	/// </summary>
	void closePop () {
		isStop = false;
		loadTime = 10;
		(m_uiItemManager["Obj_Btn02"] as GameObject).SetActive (false);
		m_uiItemManager.instance.StartCoroutine (TimeDown (loadTime));
	}
}
