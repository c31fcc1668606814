/*
 * Builds a monster's runtime state from a MonsterCtrl, turns its distance to the player into a
 * behaviour state, applies hits and damage, and runs death, drops and removal. The constructor
 * wires the controller's transform, animation and collider, picks BossAI or MonsterAI, then calls
 * ReMonster to start entry, so those fields must be set before it runs. Hit lowers HP through
 * UpdateHP; when MonsterInfo reports failure the type becomes Dead, which MonsterAI.RunningAI
 * turns into one call to Dead. Dead starts drop coroutines that throw items onto shuffled grid
 * points, and DeadAnim sinks the body before Map destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Monster :CharacterBase{
    
    /// <summary>
    /// Same object as the base class's characterInfo, set in the constructor; holds the table row
    /// (monsterData), HP, ranges and the boss flag.
    /// </summary>
    public MonsterInfo monsterInfo;

    /// <summary>
    /// 怪物出现在地图上
    /// </summary>
    public bool isInMap = false;

    /// <summary>
    /// 等待标志
    /// </summary>
    public bool Wait = false;

    /// <summary>
    /// 检查玩家存活
    /// </summary>
    public bool startCheckPlayer = false;

    /// <summary>
    /// 怪物出现的计数器，第1次是左，第2次上，第2次下
    /// </summary>
    public ushort outMapCount;

    /// <summary>
    /// 怪物的Ai
    /// </summary>
    public MonsterAI monsterAI;
    /// <summary>
    /// type and lastType both start as OverBusy, which passes MonsterAI.RunningAI's gate so the
    /// first state change is acted on.
    /// </summary>
    public Monster(int index, MonsterCtrl msCtrl)
    {
        monsterInfo = new MonsterInfo(index);
        this.characterInfo = monsterInfo;
        this.skillTParents = msCtrl.skillTParents;
        this.mono = msCtrl;
        this.thisT = msCtrl.thisTransform;
        this.type = CharacterType.OverBusy;
        this.lastType = CharacterType.OverBusy;
        this.animation = msCtrl.animCtrl;
        this.collider = msCtrl.gameObject.GetComponent<Collider>();

        
        if (monsterInfo.isBoss)
        {
            monsterAI = new BossAI(this);
        }
        else
        {
            monsterAI = new MonsterAI(this);
        }

        // ReMonster reads monsterAI, collider and animation, so it must come after all the
        // assignments above.
        ReMonster();

        // Reads the table fields n_skill_0 to n_skill_5 by reflection; the data type must declare
        // each as a public int field for GetField and the cast to work. A value of 0 means no
        // skill in that slot and is skipped.
        for (int i = 0; i <6; i++)
        {
            var valueOB = monsterInfo.monsterData.GetType().GetField("n_skill_" + i.ToString());

            if ((int)valueOB.GetValue(monsterInfo.monsterData) != 0)
            {
                this.characterInfo.skills.Add(new SkillInfo((int)valueOB.GetValue(monsterInfo.monsterData)));
                // The skill just added is the last element, so Count - 1 addresses it.
                this.characterInfo.skills[this.characterInfo.skills.Count - 1].currentCD = 0;
            }
        }
    }

    /// <summary>
    /// Searched again under the monster's transform on every read; the result is not cached.
    /// </summary>
    public UIItemManager thisItemManger
    {
        get {
            return thisT.gameObject.GetComponentInChildren<UIItemManager>();
        }
    }

    public override void UpdateType()
    {
        // A dead monster's type is frozen so range checks cannot move it back to a live state.
        if (this.type == CharacterType.Dead)
        {
            return;
        }

        UpdateCharaterType(this.monsterInfo.atkRange, this.monsterInfo.alertRange, this.monsterInfo.runRange);
    }

    /// <summary>
    /// Ranges are tested in order attack, alert, run and the first match wins, so where ranges
    /// overlap the earlier state takes priority; when none matches, type keeps its previous value.
    /// </summary>
    private void UpdateCharaterType(int atkRange, int alertRange, int runRange)
    {
        // When Map reports the monster past the alert check at offset -5, type is left as it is.
        if (Map.instance.IsOverAlertRangeByPos(this, -5f))
        {
            return;
        }

        if (Map.instance.IsInAlertRangeByPos(this, atkRange))
        {
            this.type = CharacterType.Attack;
        }
        else if (Map.instance.IsInAlertRangeByPos(this, alertRange))
        {
            this.type = CharacterType.Alert;
        }
        else if (Map.instance.IsInAlertRangeByPos(this, runRange))
        {
            this.type = CharacterType.Run;
        }
    }

    public override void Hit(int _effectID,int value,NumericalType nt)
    {
        // Hits on a monster marked Dead in either field are ignored, so no sound, effect, combo or
        // damage is counted after death.
        if (this.type == CharacterType.Dead || this.lastType== CharacterType.Dead)
        {
            return;
        }
        
        EffectCtrl eCrl=null;
        SoundManager.instance.PlaySound(150001);
        // Effect id 0 means no hit effect is spawned.
        if (_effectID != 0)
        {
            eCrl = EffectManager.instance.GetEffect(_effectID);
            eCrl.thisT.position = this.thisT.position;
        }
        // Every accepted hit counts toward the hit total and combo, and LiveTimeMark is reset to
        // LiveTime, before damage is applied.
        GameManager.gameBase.HitEnermy += 1;
        GameManager.gameBase.StarDataChange(eStarCondition.ComboCount, 1);
        UIManager.GetUI<MainGameUI>().ShowCombo(GameManager.gameBase.comboNum);
        GameManager.gameBase.LiveTimeMark = GameManager.gameBase.LiveTime;
        
        if (!monsterInfo.isBoss)
        {
            UpdateHP(-value,nt);
        }
        else
        {
            // Bosses always take damage as NumericalType.Attack, whatever nt was passed, and the
            // boss HP bar is refreshed afterwards.
            UpdateHP(-value, NumericalType.Attack);
            UIManager.GetUI<MainGameUI>().UpdateBossHp(monsterInfo._hp/ monsterInfo.max_hp);
        }
    }
    
    /// <summary>
    /// value is a signed change; Hit passes negated damage. When MonsterInfo.UpdateHP returns false
    /// the monster becomes Dead, and lastType is set to OverBusy so RunningAI's Dead case sees a
    /// change and calls Dead() once.
    /// </summary>
    public virtual void UpdateHP(int value,NumericalType nt)
    {
        if (!monsterInfo.UpdateHP(value)) 
        {
            this.lastType = CharacterType.OverBusy;
            this.type = CharacterType.Dead;
        }
        else
        {
        }

        
    }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    public virtual void Dead()
    {
        GameManager.gameBase.StarDataChange(eStarCondition.KillNpc,monsterInfo.monsterData.n_NpcID);
        GameManager.gameBase.StarDataChange(eStarCondition.Score,monsterInfo.GetPoint());

        // Normal monsters leave Map's list at once; a boss is removed only later, in the BossDrop
        // completion below.
        if (!monsterInfo.isBoss)
        {
            //普通怪的队列移除 和 消失
            Map.instance.RemoveMonster(this);
        }
        else
        {
            // Boss death clears all bullets and stops the special spawning; battles 3 and 6 also
            // show a chat line.
            BullteManager.DestroyAllBullte();
            MonsterGenerateCtrl.Instance.StopSpecialGenerate();

            if (CoreDataManager.Instance.BattleData.id == 3)
            {
                ChatManager.instance.ShowChat(14, null);
            }
            if (CoreDataManager.Instance.BattleData.id == 6)
            {
                ChatManager.instance.ShowChat(18, null);
            }
        }

        // Stops the controller's running coroutines, such as AI moves, before DeadAnim and the
        // drops are started below, so those later coroutines are not cut off.
        mono.StopAllCoroutines();
        // With the collider off, no further hits can land on the dying monster.
        collider.enabled = false;
        // The death effect may come back null; it is positioned only if one is returned.
        EffectCtrl effect = EffectManager.instance.GetEffect(monsterInfo.monsterData.n_dead_EffectID_1);
        if (effect != null)
        {
            effect.transform.position = mono.transform.position;
        }
        if (!monsterInfo.isBoss)
        {

            animation.AnimPlayOnce(monsterInfo.monsterData.n_dead_actID_0, () =>
            {
                // For NpcID 1109 the callback does nothing, so DeadAnim does not sink or destroy
                // that monster here.
                if (monsterInfo.monsterData.n_NpcID != 1109)
                {
                    mono.StartCoroutine(DeadAnim());
                }
            });

            // Drops start at once, alongside the death animation, with no completion callback.
            mono.StartCoroutine(MonsterDrop(null));
        }
        else
        {
            // Role 0 keeps isHit true through the whole boss death and drop sequence; the timer
            // below clears it.
            GameManager.gameBase.GetRole(0).isHit = true;
            animation.AnimPlayOnceAction(monsterInfo.monsterData.n_dead_actID_0, () =>
            {
                // The boss cleanup runs when BossDrop reaches _onComplete; when n_Drop_id is 0
                // BossDrop calls it at once.
                mono.StartCoroutine(BossDrop(() => {


                    GameManager.gameBase.isBoss = false;
                    GameManager.instance.isShowBossHp(false);
                    // Forward movement resumes only if no skill is in use.
                    if (!SkillManager.isUseSkill)
                    {
                        GameManager.gameBase.CanForwardMove = true;
                    }
                    
                    Map.instance.isBossExit = false;
                    GameManager.gameBase.StarDataChange(eStarCondition.KillBossCount, 1);
                    // isHit on role 0 is cleared only when this TimerControl(2,0) finishes, not
                    // straight away.
                    TimerControl tc = new TimerControl(2,0);
                    GameManager.instance.StartCoroutine(TimerControl.Timer(tc, null, null, () =>
                    {
                        GameManager.gameBase.GetRole(0).isHit = false;
                    }));
                    // The boss leaves Map's list and sinks only after every drop has been thrown.
                    Map.instance.RemoveMonster(this);

                    mono.StartCoroutine(DeadAnim());
                }));
            });

            
        }
    }

    /// <summary>
    /// Sinks the transform at 4 units per second for 0.5 seconds, about 2 units in total, e.g. 30
    /// frames at 60 fps; the loop ends early if thisT becomes null, and Map then destroys the
    /// controller.
    /// </summary>
    public IEnumerator DeadAnim()
    {
        float animTime = 0;
        while (animTime < 0.5f && thisT!=null)
        {
            thisT.Translate(-Vector3.up * Time.deltaTime*4);
            animTime += Time.deltaTime;
            yield return 0;
        }

        Map.instance.DestoryMonster(mono as MonsterCtrl);
    }

    /// <summary>
    /// 重生刷新
    /// </summary>
    private void ReMonster()
    {
        // CreateSelf monsters start with a looping run animation and an active collider; others
        // get a disabled collider and enter through the AI, normal ones via MonsterInMap and
        // bosses via ReadyInMap.
        if ((mono as MonsterCtrl).CreateSelf)
        {
            if (animation != null && monsterInfo.monsterData.n_run_actID != 0)
            {
                animation.AnimPlay(monsterInfo.monsterData.n_run_actID, 1f, WrapMode.Loop);
            }

            collider.enabled = true;
        }
        else
        {
            collider.enabled = false;
            if (!monsterInfo.isBoss)
            {
                monsterAI.MonsterInMap();
            }
            else
            {
                monsterAI.ReadyInMap();
            }
        }
    }

    /// <summary>
    /// Boss掉落
    /// </summary>
    /// <param name="_onComplete"></param>
    /// <returns></returns>
    private IEnumerator BossDrop(System.Action _onComplete)
    {
        if (monsterInfo.monsterData.n_Drop_id == 0)
        {
            if (_onComplete != null)
            {
                _onComplete.Invoke();
            }
            yield break;
        }

        StaticDropGroupData dropData = CoreStaticDataManager.instance.GetDropDataByID(monsterInfo.monsterData.n_Drop_id);

        // Targets come from ReturnPosBehind with range 20 along the player's forward direction;
        // each item dropped takes the next shuffled point from the front of the list.
        List<Vector3> indexLst = ReturnPosBehind(thisT.position, 20, GameManager.instance.playerParent.forward);
        Vector3 fromPos = thisT.position;
        // Each drop entry gets itemCount separate rolls, and only when its diffculty is at or
        // below the current difficulty.
        for (ushort i = 0; i < dropData.count; i++)
        {
            for (ushort j = 0; j < dropData.dropLst[i].itemCount; j++)
            {
                if (dropData.dropLst[i].diffculty <= GameManager.gameBase.DegreeofDifficulty)
                {
                    // rm runs from 1 to 10000 because the upper bound is exclusive, so rate is in
                    // ten-thousandths: rate 2500 drops on about 25 percent of rolls, rate 10000 on
                    // every roll.
                    int rm = UnityEngine.Random.Range(1, 10001);
                    if (dropData.dropLst[i].rate >= rm)
                    {
                        Vector3 toPos = indexLst[0];
                        indexLst.RemoveAt(0);
                        ItemCtrl itemCtrl = Map.instance.CreateItem(dropData.dropLst[i].itemId, fromPos);
                        itemCtrl.StartCoroutine(Map.instance.GameobjectCurveMove(itemCtrl.gameObject, toPos, 0.7f));
                        // Staggers the throws by 0.05 seconds each.
                        yield return new WaitForSeconds(0.05f);
                    }
                }
                    
            }
        }

        if (_onComplete != null)
        {
            // The completion waits 1 second after the last throw before running.
            yield return new WaitForSeconds(1);
            _onComplete.Invoke();
        }
    }

    private IEnumerator MonsterDrop(System.Action _onComplete)
    {
        if (monsterInfo.monsterData.n_Drop_id == 0)
        {
            yield break;
        }

        StaticDropGroupData dropData = CoreStaticDataManager.instance.GetDropDataByID(monsterInfo.monsterData.n_Drop_id);
        List<Vector3> indexLst=new List<Vector3>();

        // During a boss fight items fly to an area around the player with range 4 and a 0.6 second
        // curve; otherwise they land around the monster with range 1 and a 0.1 second curve.
        if (GameManager.gameBase.isBoss)
            {
            indexLst = RetrunPosInCtrlArea(GameManager.instance.playerParent.position, 4, GameManager.instance.playerParent.forward);
        }
        else
        {
              indexLst = ReturnPosArround(thisT.position, 1, GameManager.instance.playerParent.forward);
        }

        Vector3 fromPos = thisT.position;
        for (ushort i = 0; i < dropData.count; i++)
        {
            for (ushort j = 0; j < dropData.dropLst[i].itemCount; j++)
            {
                if (dropData.dropLst[i].diffculty <= GameManager.gameBase.DegreeofDifficulty)
                {
                    int rm = UnityEngine.Random.Range(1, 10001);
                    if (dropData.dropLst[i].rate >= rm)
                    {
                        // break leaves only the itemCount loop, so later entries still roll and
                        // stop here again; no item is created without a target point.
                        if (indexLst.Count == 0){
                            break;
                        }

                        Vector3 toPos = indexLst[0];
                        indexLst.RemoveAt(0);
                        ItemCtrl itemCtrl = Map.instance.CreateItem(dropData.dropLst[i].itemId, fromPos);
                        if (GameManager.gameBase.isBoss)
                        {
                            itemCtrl.StartCoroutine(Map.instance.GameobjectCurveMove(itemCtrl.gameObject, toPos, 0.6f));
                        }
                        else
                        {
                            itemCtrl.StartCoroutine(Map.instance.GameobjectCurveMove(itemCtrl.gameObject, toPos, 0.1f));
                        }
                        yield return new WaitForSeconds(0.05f);
                    }
                }
                    
            }
        }

        // Dead passes null, so from there this wait and callback are skipped.
        if (_onComplete != null)
        {
            yield return new WaitForSeconds(1);
            _onComplete.Invoke();
        }
    }


    /// <summary>
    /// Builds a grid of points one unit apart around _corePos, with the lateral span clamped to
    /// within 3 of the player, and returns a random subset of it.
    /// </summary>
    private List<Vector3> ReturnPosArround(Vector3 _corePos,float _range,Vector3 _dic)
    {
        float xMin = _corePos.x;
        float xMax = _corePos.x;

        // _dic.x == 0 means facing along z, so the lateral span is computed on world x; otherwise
        // the bounds are computed from z values.
        if (_dic.x == 0)
        {
            xMin = _corePos.x - _dic.z * _range >= GameManager.instance.playerParent.position.x - 3 ? _corePos.x - _dic.z * _range : (GameManager.instance.playerParent.position.x - 3);
            xMax = _corePos.x + _dic.z * _range <= GameManager.instance.playerParent.position.x + 3 ? _corePos.x + _dic.z * _range : (GameManager.instance.playerParent.position.x + 3);
        }
        else
        {
            xMin = _corePos.z - _dic.x * _range >= GameManager.instance.playerParent.position.z - 3 ? _corePos.z - _dic.x * _range : (GameManager.instance.playerParent.position.z - 3);
            xMax = _corePos.z + _dic.x * _range <= GameManager.instance.playerParent.position.z + 3 ? _corePos.z + _dic.x * _range : (GameManager.instance.playerParent.position.z + 3);
        }

        // A negative _dic component puts min above max; swapping keeps the loops below counting
        // upward.
        if (xMin > xMax)
        {
            float th = xMin;
            xMin = xMax;
            xMax = th;
        }

        List<float> xlst = new List<float>();
        // Steps of 1 from xMin, keeping values up to xMax. With forward (0,0,1), range 1, core x
        // 1.5 and player x 0, the bounds are 0.5 and 2.5, and i from 0 to 3 yields 0.5, 1.5, 2.5
        // with 3.5 dropped.
        for (int i = 0; i <=(int)(Mathf.Abs(xMax - xMin) + 1); i++)
        {
            float dem = xMin + i;
            if (dem <= xMax)
            {
                xlst.Add(dem);
            }
        }

        float yMin = _corePos.z;
        float yMax = _corePos.z;

        // The second span runs _range units both ways along the facing, without clamping: core z
        // 10 with range 1 gives 9, 10, 11.
        if (_dic.x == 0)
        {
            yMin = _corePos.z - _dic.z * _range;
            yMax = _corePos.z + _dic.z * _range;
        }
        else
        {
            yMin = _corePos.x - _dic.x * _range;
            yMax = _corePos.x + _dic.x * _range;
        }

        if (yMin > yMax)
        {
            float th = yMin;
            yMin = yMax;
            yMax = th;
        }

        List<float> ylst = new List<float>();

        for (int i = 0; i <= (int)(Mathf.Abs(yMax - yMin) + 1); i++)
        {
            float dem = yMin + i;
            if (dem <= yMax)
            {
                ylst.Add(dem);
            }
        }

        List<Vector3> lst = new List<Vector3>();

        for (int i=0;i< xlst.Count; i++)
        {
            for (int j = 0; j < ylst.Count; j++)
            {
                // The core point is skipped only when both floats match exactly; in the example, a
                // 3 by 3 grid with the core at (1.5, 10) leaves 8 points.
                if (!(xlst[i] == _corePos.x && ylst[j] == _corePos.z))
                {
                    lst.Add(new Vector3(xlst[i], _corePos.y, ylst[j]));
                }
                
            }
        }

        List<Vector3> retlst = new List<Vector3>();

        // Each pass moves a random remaining point, but lst shrinks as i grows, so the loop stops
        // when i meets the remaining count: 8 candidates yield 4 points, in random order.
        for (int i=0;i< lst.Count; i++)
        {
            int index = UnityEngine.Random.Range(0, lst.Count);
            retlst.Add(lst[index]);
            lst.Remove(lst[index]);
        }

        return retlst;

    }

    /// <summary>
    /// Same grid method as ReturnPosArround, but the lateral span is the player's position ±3
    /// regardless of _range, and the depth runs one way from _corePos to _range units along _dic.
    /// From BossDrop with forward (0,0,1), player x 0 and boss z 50, 7 lateral values (-3 to 3)
    /// times 21 depth values (50 to 70) give up to 147 candidates before the shuffle halves them.
    /// </summary>
    private List<Vector3> ReturnPosBehind(Vector3 _corePos, float _range, Vector3 _dic)
    {
        float xMin = _corePos.x;
        float xMax = _corePos.x;

        if (_dic.x == 0)
        {
            xMin = GameManager.instance.playerParent.position.x - _dic.z * 3;
            xMax = GameManager.instance.playerParent.position.x + _dic.z * 3;
        }
        else
        {
            xMin = GameManager.instance.playerParent.position.z - _dic.x * 3;
            xMax = GameManager.instance.playerParent.position.z + _dic.x * 3;
        }

        if (xMin > xMax)
        {
            float th = xMin;
            xMin = xMax;
            xMax = th;
        }

        List<float> xlst = new List<float>();
        for (int i = 0; i <= (int)(Mathf.Abs(xMax - xMin) + 1); i++)
        {
            float dem = xMin + i;
            if (dem <= xMax)
            {
                xlst.Add(dem);
            }
        }

        float yMin = _corePos.z;
        float yMax = _corePos.z;

        if (_dic.x == 0)
        {
            yMin = _corePos.z;
            yMax = _corePos.z + _dic.z * _range;
        }
        else
        {
            yMin = _corePos.x;
            yMax = _corePos.x + _dic.x * _range;
        }

        if (yMin > yMax)
        {
            float th = yMin;
            yMin = yMax;
            yMax = th;
        }

        List<float> ylst = new List<float>();

        for (int i = 0; i <= (int)(Mathf.Abs(yMax - yMin) + 1); i++)
        {
            float dem = yMin + i;
            if (dem <= yMax)
            {
                ylst.Add(dem);
            }
        }

        List<Vector3> lst = new List<Vector3>();

        for (int i = 0; i < xlst.Count; i++)
        {
            for (int j = 0; j < ylst.Count; j++)
            {
                if (!(xlst[i] == _corePos.x && ylst[j] == _corePos.z))
                {
                    lst.Add(new Vector3(xlst[i], _corePos.y, ylst[j]));
                }

            }
        }

        List<Vector3> retlst = new List<Vector3>();

        for (int i = 0; i < lst.Count; i++)
        {
            int index = UnityEngine.Random.Range(0, lst.Count);
            retlst.Add(lst[index]);
            lst.Remove(lst[index]);
        }

        return retlst;

    }

    /// <summary>
    /// Lateral span is the player's position ±2 and depth is _corePos ±_range. MonsterDrop passes
    /// the player's position with range 4, so with forward (0,0,1) and the player at x 0, z 0 it
    /// builds 5 by 9 = 45 points, skips the player's own point to leave 44, and the shuffle returns
    /// 22.
    /// </summary>
    private List<Vector3> RetrunPosInCtrlArea(Vector3 _corePos, float _range, Vector3 _dic)
    {
        float xMin = _corePos.x;
        float xMax = _corePos.x;

        if (_dic.x == 0)
        {
            xMin = GameManager.instance.playerParent.position.x - _dic.z * 2;
            xMax = GameManager.instance.playerParent.position.x + _dic.z * 2;
        }
        else
        {
            xMin = GameManager.instance.playerParent.position.z - _dic.x * 2;
            xMax = GameManager.instance.playerParent.position.z + _dic.x * 2;
        }

        if (xMin > xMax)
        {
            float th = xMin;
            xMin = xMax;
            xMax = th;
        }

        List<float> xlst = new List<float>();
        for (int i = 0; i <= (int)(Mathf.Abs(xMax - xMin) + 1); i++)
        {
            float dem = xMin + i;
                if (dem <= xMax)
                {
                    xlst.Add(dem);
                }
        }

        float yMin = _corePos.z;
        float yMax = _corePos.z;

        if (_dic.x == 0)
        {
            yMin = _corePos.z - _dic.z * _range;
            yMax = _corePos.z + _dic.z * _range;
        }
        else
        {
            yMin = _corePos.x - _dic.x * _range;
            yMax = _corePos.x + _dic.x * _range;
        }

        if (yMin > yMax)
        {
            float th = yMin;
            yMin = yMax;
            yMax = th;
        }

        List<float> ylst = new List<float>();

        for (int i = 0; i <= (int)(Mathf.Abs(yMax - yMin) + 1); i++)
        {
            float dem = yMin + i;
                if (dem <= yMax)
                {
                    ylst.Add(dem);
                }
        }

        List<Vector3> lst = new List<Vector3>();

        for (int i = 0; i < xlst.Count; i++)
        {
            for (int j = 0; j < ylst.Count; j++)
            {
                if (!(xlst[i] == _corePos.x && ylst[j] == _corePos.z))
                {
                    lst.Add(new Vector3(xlst[i], _corePos.y, ylst[j]));
                }

            }
        }

        List<Vector3> retlst = new List<Vector3>();

        for (int i = 0; i < lst.Count; i++)
        {
            int index = UnityEngine.Random.Range(0, lst.Count);
            retlst.Add(lst[index]);
            lst.Remove(lst[index]);
        }

        return retlst;

    }

}
