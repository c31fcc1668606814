/*
 * Models the player character as a state machine over type and lastType. RoleCtrl.Update calls
 * CherckType each frame, which picks the next type from health, game-over, QTE, hit and
 * nearby-monster checks; UpdateType then acts on it, with lastType recording what has already
 * started so loops and attacks are not restarted every frame. Hit, death, victory and revival also
 * drive camera, UI, bullets and game flags. RoleInfo builds stats and skill lists from static data
 * on creation and revival.
 */
using UnityEngine;
using System.Reflection;


public class Role : CharacterBase
{
    public int roleIndex;
    public int role_ID;
    /// <summary>
    /// Kept so ResurgenceTimer can rebuild characterInfo from the same data.
    /// </summary>
    private RoleData m_RoleData;

    public RoleCtrl roleCtrl;

    /// <summary>标记是否拿到了盾牌</summary>
    public bool GetNewShield;

    /// <summary>标记是否被打中了</summary>
    public bool isHit;
    /// <summary>
    /// When false, CherckType keeps the role running or idle even with monsters to check.
    /// </summary>
    public bool canAttack = true;
    /// <summary>If canMove value false ,the roles can't move.</summary>
    public bool canMove = true;

    public Role(RoleData _roleData)
    {
        m_RoleData = _roleData;
        role_ID = _roleData.roleId;
        characterInfo = new RoleInfo(_roleData, false);
    }

    public Role(RoleData _roleData, bool isReinforcements)
    {
        m_RoleData = _roleData;
        role_ID = _roleData.roleId;
        characterInfo = new RoleInfo(m_RoleData, isReinforcements);
    }

    /// <summary>
    /// Wires the collider, animation, transform and skill parents that the other methods use, so it
    /// must run before any state update.
    /// </summary>
    public void Init(RoleCtrl _roleCtrl)
    {
        roleCtrl = _roleCtrl;
        collider = _roleCtrl.thisCollider;
        mono = roleCtrl;
        animation = roleCtrl.animCtrl;
        thisT = roleCtrl.myTransform;
        skillTParents = _roleCtrl.skillParents;
    }

    public void BeginsSkillCD()
    {
        mono.StartCoroutine(SkillManager.instance.SkillCDTimer(this, characterInfo.skills[0]));
    }

    public void CherckType()
    {
        // Interlude freezes state, and death is tested on both fields so a dead role stays dead.
        if (type == CharacterType.Interlude) return;
        if (type == CharacterType.Dead || lastType == CharacterType.Dead) return;

        // UpdateHP(0) applies no damage; a false result is treated as death.
        if (!(characterInfo as RoleInfo).UpdateHP(0))
        {
            type = CharacterType.Dead;
            lastType = CharacterType.Dead;
            UpdateType();
            return;
        }
        // Victory runs once: lastType is set first so later frames return here without replaying
        // it.
        if (type == CharacterType.Winner)
        {
            if (lastType != CharacterType.Winner)
            {
                lastType = CharacterType.Winner;
                Winner();
            }
            return;
        }

        if (MainGameBase.GameOver)
        {
            type = CharacterType.Idle;
        }
        else if (type == CharacterType.QTEAttack || type == CharacterType.QTEJump || type == CharacterType.QTERolling)
        {

        }
        else if (type != CharacterType.Hit && type != CharacterType.UseSkill)
        {
            // With no monsters to check or attacking blocked, the role runs when forward movement
            // is allowed and idles otherwise, except in a corner run where type is left unchanged.
            if (RoleMoveCtrl.instance.checkMonsters.Count <= 0 || !canAttack)
            {
                if (!GameManager.instance.CornerRun)
                    if (type != CharacterType.Winner)
                        type = GameManager.gameBase.CanForwardMove ? CharacterType.Run : CharacterType.Idle;
            }
            else
            {
                if (type != CharacterType.Attack)
                {
                    // OverBusy is the token AutoAttack waits for, so the first shot fires in this
                    // frame's UpdateType.
                    type = CharacterType.Attack;
                    lastType = CharacterType.OverBusy;
                }
            }
        }
        UpdateType();
    }

    public override void UpdateType()
    {
        // After a win nothing more is applied, so the victory animation is not overridden.
        if (lastType == CharacterType.Winner)
        {
            return;
        }
        if (type == CharacterType.Dead || lastType == CharacterType.Dead)
        {
            StartDead();
            return;
        }
        switch (type)
        {
            case CharacterType.Idle:
                Idel();
                break;
            case CharacterType.Run:
                Run();
                break;
            case CharacterType.Attack:
                AutoAttack();
                break;
            case CharacterType.Hit:
                break;
            case CharacterType.UseSkill:
                break;
            case CharacterType.Dead:
                StartDead();
                break;
            case CharacterType.QTEAttack:
                // type already holds QTEAttack, so the test returns once the animation has
                // started; its completion callback hands control back to Run with OverBusy.
                if (lastType == (type = CharacterType.QTEAttack)) return; lastType = CharacterType.QTEAttack;
                animation.AnimPlayOnce(((RoleInfo)characterInfo).roleStaticData.qteAttack, () =>
                {
                    lastType = CharacterType.OverBusy;
                    type = CharacterType.Run;
                });
                break;
            case CharacterType.QTEJump:
                if (lastType == (type = CharacterType.QTEJump)) return; lastType = CharacterType.QTEJump;
                animation.AnimPlayOnce(((RoleInfo)characterInfo).roleStaticData.qteJump, () =>
                {
                    lastType = CharacterType.OverBusy;
                    type = CharacterType.Run;
                });
                break;
            case CharacterType.QTERolling:
                if (lastType == (type = CharacterType.QTERolling)) return; lastType = CharacterType.QTERolling;
                animation.AnimPlayOnce(((RoleInfo)characterInfo).roleStaticData.qteRolling, () =>
                {
                    lastType = CharacterType.OverBusy;
                    type = CharacterType.Run;
                });
                break;
            default:
                Debug.LogWarning("Role type wrong!!!__" + type);
                break;
        }
    }

	public void AutoAttack (){
		int i = 0;
		// Picks the attack skill for the weapon level: level n uses index n-1 and a level above
		// the list count uses index 0, so skillLevel 3 with 4 skills uses index 2.
		if (((RoleInfo)characterInfo).skillLevel > characterInfo.attackLevelSkills.Count) {
			i = 0;
		} else {
			i = ((RoleInfo)characterInfo).skillLevel - 1;
		}
		// Acts only on the OverBusy token; while lastType is Attack a new shot waits.
		if (lastType != CharacterType.OverBusy)
			return;
		// Readiness is checked on the base skill at index 0; if it is not ready the role falls
		// back to Run.
		if (!SkillManager.instance.CanUseSkill (this, characterInfo.attackLevelSkills [0])) {
			type = CharacterType.Run;
			lastType = CharacterType.OverBusy;
			return;
		}
		lastType = CharacterType.Attack;
		SkillManager.instance.CheckPassiveSkill (this);
		SkillManager.instance.PlayerUseSkill (this, characterInfo.attackLevelSkills [i]);
	}

    public virtual void Run()
    {
        // The run loop and dust effect start only on the change into Run.
        if (lastType == CharacterType.Run) return;
        lastType = CharacterType.Run;
		roleCtrl.dustEffect.Play ();
        animation.AnimPlay(((RoleInfo)characterInfo).roleStaticData.runActId, 1f, WrapMode.Loop);
    }

    public void Idel()
    {
        if (lastType == CharacterType.Idle) return;
        lastType = CharacterType.Idle;
        animation.AnimPlay(((RoleInfo)characterInfo).roleStaticData.idleActId, 1f, WrapMode.Loop);
        roleCtrl.dustEffect.Stop();
    }

    public override void Hit(int _effectID, int _value, NumericalType _nt)
    {
        // isHit blocks further hits until the timer after the hit animation clears it.
        if (isHit) return;
        if (lastType == CharacterType.Hit ||  type == CharacterType.Dead) return;

        SoundManager.instance.PlaySound(150001);
        (characterInfo as RoleInfo).block = 0;
        isHit = true;
        type = CharacterType.Hit;
        lastType = CharacterType.Hit;
        SkillManager.instance.CheckPassiveSkill(this);
        if ((characterInfo as RoleInfo).block == 1)
        {
            lastType = CharacterType.OverBusy;
            type = CharacterType.Run;
            isHit = false;
            return;
        }
        // A shield takes the hit with no HP loss and returns the role to Run.
        if ((characterInfo as RoleInfo).IsShield)
        {
            lastType = CharacterType.OverBusy;
            type = CharacterType.Run;
            isHit = false;
        }
        else if (!(characterInfo as RoleInfo).UpdateHP(-System.Convert.ToInt32(_value)))
        {
            // Lethal damage only clears the combo here; type stays Hit and CherckType's health
            // check switches to Dead on the next frame.
            UIManager.GetUI<MainGameUI>().HideCombo();
            GameManager.gameBase.comboNum = 0;
            return;
        }
        else
        {
            GameManager.gameBase.GetHitCount++;
            UIManager.GetUI<MainGameUI>().GetHitEff();
            EffectCtrl eff = EffectManager.instance.GetEffect(_effectID, thisT);
            if (eff != null)
            {
                eff.PlayEffect();
            }
            // Each non-lethal hit lowers weapon level by one, not below 1, and refreshes the gun
            // buff icon when the main view is shown.
            if (((RoleInfo)characterInfo).skillLevel > 1)
            {
                ((RoleInfo) characterInfo).skillLevel--;
                if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                    UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_shop_gun", ((RoleInfo)characterInfo).skillLevel);
            }
            UIManager.GetUI<MainGameUI>().HideCombo();
            GameManager.gameBase.comboNum = 0;

            animation.AnimPlayOnce(((RoleInfo)characterInfo).roleStaticData.gethitActId, () =>
            { 
				
                lastType = CharacterType.OverBusy;
                type = CharacterType.Run;
         
            });
            // isHit is cleared by a timer of the hit animation's length, apart from the callback
            // that returns state to Run.
            mono.StartCoroutine(TimerControl.Timer(new TimerControl(animation.GetAnimTime(((RoleInfo)characterInfo).roleStaticData.gethitActId), 0), null, null, () => { isHit = false; }));
        }
    }

    private void StartDead()
    {
		Debug.Log (this.thisT.name+"||"+type);
        // Death stops movement, disables the collider so no more hits land, and clears every
        // bullet before the death animation.
        canMove = false;
        GameManager.gameBase.CanForwardMove = false;
        thisT.GetComponent<CapsuleCollider>().enabled = false;
        BullteManager.DestroyAllBullte();
        SoundManager.instance.PlaySound(120002);
        roleCtrl.dustEffect.Stop();
        // In a corner run the path mover and QTE camera are paused; ResurgenceTimer resumes them.
        if (GameManager.instance.CornerRun)
        {
            GameManager.instance.cornerMove.Pause();
            GameManager.instance.QTECamera.enabled = false;
        }
        Dead();
    }

    private void Winner()
    {
        GameManager.gameBase.CanForwardMove = false;
        GameManager.gameBase.bCanHorizontalMove = false;
        thisT.GetComponent<CapsuleCollider>().enabled = false;
        BullteManager.DestroyAllBullte();
        roleCtrl.dustEffect.Stop();
        mono.StartCoroutine(RoleMoveCtrl.instance.SetCloseupTargetPoint(0));
        animation.AnimPlayOnce((characterInfo as RoleInfo).roleStaticData.winActID, () =>
        {
            // BattleData type 4 opens the settlement UI; any other type ends the game through
            // OverGame(1).
            if (CoreDataManager.Instance.BattleData.type == 4)
            {
                UIManager.GetUI<GameSettlementUI>().ShowUp();
            }
            else
                GameManager.gameBase.OverGame(1);
        });
		string animName = "cm_victory_show";
		GameManager.instance.mainCamera.cameraAnim.Play (animName);
    }

    private void Dead()
    {
        animation.AnimPlayOnce(((RoleInfo)characterInfo).roleStaticData.deadId, null);
        // Relive runs only if role index 0 is dead; in a corner run it runs at once, otherwise
        // after the camera's death animation.
        System.Action func = () =>
            {
                if (GameManager.gameBase.GetRole(0).type == CharacterType.Dead)
                {
                    GameManager.gameBase.bIsCharacterAllDead = true;
                    GameManager.gameBase.Relive();
                }
            };
        if (GameManager.instance.CornerRun)
        {
            func();
        }
        else
        {
            mono.StartCoroutine(GameManager.instance.mainCamera.DeadAnim(func));
        }
    }

    private void DeadCameraAnim()
    {
    }

    public void ResurgenceTimer()
    {
        // Forward movement returns except in boss fights and corner runs; characterInfo is then
        // rebuilt from m_RoleData, so HP, weapon level and skills go back to their starting
        // values.
        MainGameBase.GameOver = false;
        if (!GameManager.gameBase.isBoss && !GameManager.instance.CornerRun)
            GameManager.gameBase.CanForwardMove = true;
        EffectCtrl effect = EffectManager.instance.GetEffect(100066, thisT);
        mono.StartCoroutine(GameManager.instance.mainCamera.ResetCameraAnim(null));
        effect.PlayEffect();
        characterInfo = new RoleInfo(m_RoleData, false);
        // Called after characterInfo is replaced, so it uses the new shield skill.
        ReleaseShieldSkill();
        if (!GameManager.instance.CornerRun)
            roleCtrl.dustEffect.Play();
        characterInfo.skills[0].currentCD = 0f;
        roleCtrl.animCtrl.gameObject.SetActive(true);
        if (GameManager.instance.CornerRun)
        {
            type = CharacterType.Run;
            lastType = CharacterType.OverBusy;
            GameManager.instance.cornerMove.Resume();
            GameManager.instance.QTECamera.enabled = true;
        }
        else
        {
            // Outside corner runs the role goes straight to attacking; OverBusy lets AutoAttack
            // fire at once.
            type = CharacterType.Attack;
            lastType = CharacterType.OverBusy;
        }
        thisT.GetComponent<CapsuleCollider>().enabled = true;
        canMove = true;
        isHit = false;
    }

    #region Move
    public void OnUpdate()
    {
    }
    /// <summary>
    /// Set current role pos
    /// </summary>
    /// <param name="_targetPoint">Target point</param>
    public void HorizontalMove(Transform _targetPoint)
    {
        if (canMove)
        {
            // Lerp factor deltaTime*20 closes about a third of the gap per frame at 60 fps.
            thisT.localPosition = Vector3.Lerp(thisT.localPosition, _targetPoint.localPosition, Time.deltaTime * 20);
        }
    }

    public virtual void ReleaseMainSkill()
    {
        mono.StartCoroutine(SkillManager.instance.UseCloseupSkill(this, characterInfo.skills[0], (characterInfo as RoleInfo).roleStaticData.activeSkillCameraId));
       
    }
    public virtual void ReleaseShieldSkill()
    {
        SkillManager.instance.PlayerUseSkill(this, ((RoleInfo)characterInfo).shieldSkill);
    }
    #endregion
}

public class RoleInfo : CharacterBase.CharacterInfo
{
    /// <summary>武器的等级</summary>
    public int skillLevel = 1;
	public bool magnet;
    public TimerControl Reinforcement_Time;
    public TimerControl Magnet_Time;
    public TimerControl skill_Lv4_Time = new TimerControl(5, 3);

    public SkillInfo shieldSkill;
    public readonly StaticRoleData roleStaticData;

    public RoleInfo(RoleData _roleData, bool isReinforcements)
    {
        roleStaticData = CoreStaticDataManager.instance.GetRoleByID(_roleData.roleId);
        ID = _roleData.roleId;
        max_hp = _roleData.HP;
		// During guidance the role gets a fixed high HP and 1.7 times attack, so 100 attack
		// becomes 170.
		if(Guidance.instance.IsInGuidance)
			max_hp = 1000000;
        _hp = max_hp;
        max_Attack = _roleData.Atk;
		if(Guidance.instance.IsInGuidance)
			max_Attack = (int)(1.7*max_Attack);
        _attack = max_Attack;
        _critRate = roleStaticData.critRate;
        if (isReinforcements)
        {
            // Reinforcements get only the assist attack skill, with no active, shield or passive
            // skills.
            attackLevelSkills.Add(new SkillInfo(roleStaticData.assistBattleSkill));
            attackLevelSkills[0].currentCD = 0;
        }
        else
        {
            attackLevelSkills.Add(new SkillInfo(roleStaticData.basicSkill));
            attackLevelSkills[0].currentCD = 0;
            for (int i = 1; i < 5; i++)
            {
                // Reads Lv1_skillid to Lv4_skillid from the basic skill's data by reflection and
                // appends each nonzero id that differs from the basic skill, so list order follows
                // level order.
                FieldInfo field = attackLevelSkills[0].skillBase.GetType().GetField(string.Format("Lv{0}_skillid", i.ToString()));
                if ((int)field.GetValue(attackLevelSkills[0].skillBase) != 0 && (int)field.GetValue(attackLevelSkills[0].skillBase) != roleStaticData.basicSkill)
                    attackLevelSkills.Add(new SkillInfo((int)field.GetValue(attackLevelSkills[0].skillBase)));

            }
            skills.Add(new SkillInfo(roleStaticData.activeSkill));
            foreach (var item in skills)
            {
                item.currentCD = 0;
            }
            shieldSkill = new SkillInfo(80009);
            shieldSkill.currentCD = 0;

            //被动技能
            if (roleStaticData.mulSkill01 != 0)
            {
                // A zero mulSkill id is an empty slot; up to three passives are added.
                passiveSkills.Add(new SkillInfo(roleStaticData.mulSkill01));
            }
            if (roleStaticData.mulSkill02 != 0)
            {
                passiveSkills.Add(new SkillInfo(roleStaticData.mulSkill02));
            }
            if (roleStaticData.mulSkill03 != 0)
            {
                passiveSkills.Add(new SkillInfo(roleStaticData.mulSkill03));
            }

        }

    }
}
