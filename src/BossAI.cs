/*
 * Drives a boss monster's reactions to its state. Each RunningAI call adds to a fight timer while
 * the boss is alerting or attacking. When lastType is OverBusy or the boss is dead, the call acts
 * on the current type. Entering Run raises the boss warning. The first Attack pauses the game and
 * plays a closeup and an intro animation, and BetweenAnim then OnFinishBossCamre resume play.
 * Later Attack entries start BossAttack, which either uses a ready skill or starts BossAttackMove.
 */
using UnityEngine;
using System.Collections;

public class BossAI : MonsterAI
{
	/// <summary>
	/// Set on the first Attack entry so the intro plays once; while it is false, entering Alert
	/// blocks all role attacks.
	/// </summary>
	bool m_bossCamera = false;
	float m_bossFightTime = 0;
	/// <summary>
	/// Stays true until OnFinishBossCamre runs; while true, Alert only hands control back instead
	/// of running its behaviour.
	/// </summary>
	bool m_isWait = true;
	/// <summary>
	/// Set after the second guidance step so the skill guidance steps do not repeat.
	/// </summary>
	bool isSkillGuide = false;
	public BossAI (Monster _monster) : base(_monster)
	{
		monster = _monster;
		character = _monster;
		m_bossFightTime = 0;
		GameManager.gameBase.BossFightTime = 0;
	}
	
	public override void RunningAI ()
	{
		if(character.type == CharacterType.Alert || character.type == CharacterType.Attack)
		{
			// Only Alert and Attack time is counted; the total is reported as the kill time on
			// death.
			m_bossFightTime += Time.deltaTime;
		}

		// OverBusy means the previous action has finished; Dead passes regardless so death is
		// handled even mid-action.
		if((monster.lastType == CharacterType.OverBusy || monster.type == CharacterType.Dead))
		{
			switch (character.type)
			{
				case CharacterType.Run:
				{
					// The isBoss flag makes the warning show only once.
					if(GameManager.gameBase.isBoss)
						break;
					GameManager.gameBase.isBoss = true;
					GameManager.instance.IsShowWarnning = true;
					GameManager.instance.ShowBossWarnning(true);
					break;
				}
				case CharacterType.Alert:
				{
					if (monster.lastType == CharacterType.Alert)
						break;
					// Storing the type makes later frames skip this case until something resets
					// lastType to OverBusy.
					monster.lastType = CharacterType.Alert;
					if (!m_bossCamera)
					{
                        GameManager.gameBase.GameRoles().ForEach(_role => { _role.canAttack = false; });
					}
					if (m_isWait)
					{
						// Going back to OverBusy lets this case run again next frame, so Alert
						// keeps polling until m_isWait clears.
						monster.lastType = CharacterType.OverBusy;
						break;
					}
                    
                    MonsterBehav((NpcBehaviour)(character as Monster).monsterInfo.monsterData.npcBehaviour_alert);
					break;
				}
				case CharacterType.Attack:
				{
					if (monster.lastType == CharacterType.Attack)
						break;
				    GameManager.gameBase.CanForwardMove = false;
					monster.lastType = CharacterType.Attack;
					if(!m_bossCamera)
					{
						// First attack entry: the closeup uses the n_Param01 resource and the
						// intro uses n_Param02. lastType stays Attack until the intro callback
						// chain calls OnFinishBossCamre.
						MainGameBase.GamePause = true;
						m_bossCamera = true;
						GameManager.instance.ShowBossWarnning(false);
						GameManager.instance.isShowBossHp(true);
                        string animName = CoreStaticDataManager.instance.GetResourceById(monster.monsterInfo.monsterData.n_Param01).str_ResourceName;
						SoundManager.instance.PlaySound(141002);
						monster.mono.StartCoroutine(GameManager.instance.mainCamera.ClseupAnimPlay(animName ));
						
						BullteManager.DestroyAllBullte();

                        character.animation.AnimPlayOnce(CoreStaticDataManager.instance.GetResourceById(monster.monsterInfo.monsterData.n_Param02).str_ResourceName, ()=>{
							BetweenAnim();
						});
						break;
					}
						// Each later Attack entry starts one BossAttack coroutine.
						GameManager.instance.StartCoroutine(BossAttack());
						break;
				}
				case CharacterType.Dead:
				{
					if (monster.lastType == CharacterType.Dead)
						break;
					// Reported before Dead() so the star condition gets the final fight time.
					GameManager.gameBase.StarDataChange(eStarCondition.BossKillTime, m_bossFightTime);
					monster.lastType = CharacterType.Dead;
					monster.Dead();
					// Raising the difficulty makes later MonsterInfo stats scale up.
					GameManager.gameBase.DegreeofDifficulty++;
					break;
				}
				default:
					break;
			}
		}
	}
	
	/// <summary>
	/// For battle id 6, chat 17 is shown first, and the intro finishes only in the chat callback,
	/// which also sets timeScale to 1.
	/// </summary>
	public void BetweenAnim()
	{
		// 播放Boss后撤动作
		character.animation.AnimPlayOnce(((MonsterInfo)character.characterInfo).monsterData.n_run_actID);
		if(CoreDataManager.Instance.BattleData.id == 6)
		{
			ChatManager.instance.ShowChat(17, () =>
			                          {
				OnFinishBossCamre();
				Time.timeScale = 1;
			});
		}
		else{
			OnFinishBossCamre();
		}
	}
	
	public void OnFinishBossCamre()
	{
		// Clearing m_isWait lets Alert run its behaviour; OverBusy reopens state handling.
		m_isWait = false;
		monster.lastType = CharacterType.OverBusy;
		monster.collider.enabled = true;
		MainGameBase.GamePause = false;
		GameManager.instance.IsShowWarnning = false;
        GameManager.gameBase.GameRoles().ForEach(_role => { _role.canAttack = true; });
	}
	
	public IEnumerator BossAttack ()
	{
		// Scans from the last skill down. With 4 skills, index 3 is tried first; the first skill
		// with currentCD 0 is used and the coroutine ends.
		int currentAction = character.characterInfo.skills.Count-1;
		while(currentAction >= 0)
		{
			if(character.characterInfo.skills[currentAction].currentCD == 0)
			{
				// Makes a running BossAttackMove stop on its next step.
				breakRest = true;
				SkillManager.instance.MonsterUseSkill(character, character.characterInfo.skills[currentAction]);
				// With 4 skills during guidance, using index 2 enters guide 8 after 0.8 s, and
				// index 1 enters guide 9 after 2 s.
				if(Guidance.instance.IsInGuidance && !isSkillGuide)
				{
					if(currentAction == character.characterInfo.skills.Count-2)
					{
						yield return new WaitForSeconds(0.8f);
						Guidance.instance.GuideanceEnter(8);
					}
					if(currentAction == character.characterInfo.skills.Count-3)
					{
						yield return new WaitForSeconds(2);
						Guidance.instance.GuideanceEnter(9);
						isSkillGuide = true;
					}

				}
				yield break;
			}
			currentAction--;
		}
		// If no skill is ready and a move is running, control is only handed back; otherwise one
		// move is started.
		if(isMonsterMove)
		{
			character.lastType = CharacterType.OverBusy;
			yield break;
		}
		breakRest = false;
		isMonsterMove =true;
		character.mono.StartCoroutine(BossAttackMove());
		monster.lastType = CharacterType.OverBusy;
	}
	
	/// <summary>
	/// Moves 0.05 units per fixed update toward a random map point until within 0.1. It stops early
	/// on closed AI or breakRest, and every exit clears isMonsterMove.
	/// </summary>
	public IEnumerator BossAttackMove()
	{
		float speed = 0.05f;
		Vector3 targetPoint = Map.instance.ReturnBossRandowPos(character);
		// 播放Boss移动动作
		character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1f, WrapMode.Loop);
		while(Vector3.Distance(character.thisT.position, targetPoint) > 0.1f)
		{
			if (GameManager.gameBase.bCloseMonsterAI)
			{
				monster.lastType = CharacterType.OverBusy;
				isMonsterMove = false;
				breakRest = false;
				yield break;
			}
			if(breakRest)
			{
				isMonsterMove = false;
				breakRest = false;
				yield break;
			}
			character.thisT.position = Vector3.MoveTowards(character.thisT.position, targetPoint, speed);
			yield return new WaitForFixedUpdate();
		}
		isMonsterMove = false;
	}
	
	// 暂时没有使用
	public void BossInMap()
	{
		// Same intro sequence as the first Attack entry, without clearing bullets.
		MainGameBase.GamePause = true;
		m_bossCamera = true;
		GameManager.instance.ShowBossWarnning(false);
		GameManager.instance.isShowBossHp(true);
        string animName = CoreStaticDataManager.instance.GetResourceById(monster.monsterInfo.monsterData.n_Param01).str_ResourceName;
		SoundManager.instance.PlaySound(141002);
		monster.mono.StartCoroutine(GameManager.instance.mainCamera.ClseupAnimPlay(animName));
        character.animation.AnimPlayOnce(CoreStaticDataManager.instance.GetResourceById(monster.monsterInfo.monsterData.n_Param02).str_ResourceName, () =>
           {
			BetweenAnim();
		});
	}
}
