/*
 * Turns skill table rows (StaticSkillProperty) into bullets, beams, effects, pickups and stat
 * buffs, and SkillManager decides when those rows fire. The first time Skill.instance is used,
 * Skill's constructor scans its own public instance methods and maps each SkillBase_<number>
 * method to that number. SkillManager.UseSkillBase looks up a row's n_skillType in that map and
 * invokes the method with the character, the row, and the row's index in the skill's property
 * array. SkillManager also starts cooldowns, plays the cast clip and times the release by
 * skillReleaseOpportunity, and it handles passive triggers, pickups and the camera close-up skill,
 * which the static isUseSkill flag guards. Most timed behaviour runs in TimerControl.Timer
 * coroutines started on a character's mono, so bullets, effects and buff state live on in closures
 * after the SkillBase method has returned.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Reflection;
using System;
using UnityEngine;

#region 技能数值结构体

/// <summary>
/// A plain value type: each SkillBase method gets its own copy, and the lambdas it starts capture
/// that copy, so later changes to the stored row do not reach a timer that is already running.
/// </summary>
public struct StaticSkillProperty
{
    public int n_id;           //技能ID
    public int n_skillType;    //技能类型
    public SkillTiggerType e_tigerType; //触发类型
    public int n_targetScope;  //施放目标
    public int n_targetType;   //目标类型
    public int n_targetNum;    //目标数量
    public RangeType e_rangeType;    //范围类型
    public float n_rangeParameter1;  //范围参数1
    public float n_rangeParameter2;  //范围参数2
    public float n_rangeParameter3;  //范围参数3
    public int n_attackEffectID1;//攻击特效ID1
    public int n_attackEffectID2;//攻击特效ID2
    public int n_baseHitEffectID;//攻击命中特效ID
    public int n_baseAudioID;//攻击音效ID
    /// <summary>
    /// Read as a flat amount, or as ten-thousandths when e_baseValueType is Percentage and in the
    /// shop buffs (see SkillBase_2001 and SkillBase_3001).
    /// </summary>
    public int n_baseValue;  //基础数值(特殊)
    public SkillBaseValueType e_baseValueType;   //基础类型
    public int n_parentIndex;//攻击父物体索引
    /// <summary>
    /// The six parameters mean something different in each skill. n_parameter1 is the value passed
    /// to the fire call in most bullet skills but a timer length in SkillBase_1301 and
    /// SkillBase_2008, and n_parameter4 is a spread in SkillBase_1006 but milliseconds in
    /// SkillBase_2001 and SkillBase_2004.
    /// </summary>
    public float n_parameter1;  //参数1
    public float n_parameter2;  //参数2
    public float n_parameter3;  //参数3
    public float n_parameter4;  //参数4
    public float n_parameter5;  //参数5
    public float n_parameter6;  //参数6

}

#endregion

public class Skill
{
    /// <summary>
    /// Created lazily by the instance getter, and creating it runs the reflection scan, so the
    /// first skill cast pays that cost.
    /// </summary>
    static Skill m_instance;

    /// <summary>
    /// Maps the number after "SkillBase_" to its method. It is filled once in the constructor and
    /// only read afterwards through SkillsBase.
    /// </summary>
    Dictionary<int, System.Reflection.MethodInfo> m_SkillsBase;

    /// <summary>
    /// 技能接口
    /// </summary>
    public Skill()
    {
        // 遍历Skill脚本类里的方法 初始化技能数值
        MethodInfo[] methodInfos = this.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance);
        m_SkillsBase = new Dictionary<int, MethodInfo>();
        for (int i = 0; i < methodInfos.Length; i++)
        {
            // 遍历Skill脚本类里的方法 如果方法是以SkillBase开头的 切将这个数值转为字典
            if (methodInfos[i].Name.StartsWith("SkillBase"))
            {
                // The key is the text after the first underscore, so SkillBase_1001 gives 1001.
                // Dictionary.Add throws on a repeated key, and the split or Convert.ToInt32 throws
                // if a matching name has no number there. Any new public method starting with
                // SkillBase must therefore follow SkillBase_<unique number>. Private helpers such
                // as GetPropEffect are not scanned.
                m_SkillsBase.Add(Convert.ToInt32(methodInfos[i].Name.Split('_')[1]), methodInfos[i]);
            }
        }
    }

    #region 属性

    /// <summary>
    /// Skill单例
    /// </summary>
    public static Skill instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new Skill();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 技能集合
    /// </summary>
    public Dictionary<int, MethodInfo> SkillsBase
    {
        get
        {
            return m_SkillsBase;
        }
    }
    #endregion

    #region 普通子弹技能类型

    /// <summary>
    /// 单发
    /// </summary>
    public void SkillBase_1001(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        BullteCtrl bullte = null;
        // _index is the row's position in the skill's property array: row 0 uses attack effect 1,
        // and any later row uses effect 2.
        if (_index == 0)
        {
            // Spawns at the first skill parent and passes thisT as the last argument.
            // SkillBase_1005 differs: it uses n_parentIndex and passes no parent.
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[0].position, _skillProperty, _character.thisT);
        }
        else
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID2, _character, _character.skillTParents[0].position, _skillProperty, _character.thisT);
        }
        // When no bullet comes back, the shot is dropped without any other action.
        if (bullte == null) return;
        // n_parameter1 is the value handed to NormalFire for a single straight shot.
        bullte.bullte.NormalFire(_skillProperty.n_parameter1);
    }

    /// <summary>
    /// 散射
    /// </summary>
    public void SkillBase_1002(CharacterBase _character, StaticSkillProperty _skillProperty, int index)
    {
        int bulletCount = (int)_skillProperty.n_parameter2;
        Vector3 angle = Vector3.zero;
        BullteCtrl bullte = null;
        float offset = 25 / bulletCount;
        // Each bullet gets a yaw angle, and the angles are placed so the fan is centred on the
        // forward direction.
        for (int i = 0; i < bulletCount; i++)
        {
            // Even counts shift by half a step so that no bullet sits on the centre line. With
            // offset 10, four bullets get -15, -5, 5 and 15, and three bullets get -10, 0 and 10.
            if (bulletCount % 2 == 0)
            {
                angle = new Vector3(0f, -offset * bulletCount / 2 + offset * i + offset * 0.5f, 0f);
            }
            else
            {
                angle = new Vector3(0f, -offset * (bulletCount - 1) / 2 + offset * i, 0f);
            }
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[0].position, _skillProperty, _character.thisT);
            bullte.bullte.NormalFire(_skillProperty.n_parameter1, angle);
        }
    }

    /// <summary>
    /// 腰射
    /// </summary>
    public void SkillBase_1003(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        BullteCtrl bullte;

        // Nothing spawns yet. When the timer built from n_parameter4 ends, its end action picks
        // effect 1 or 2 by _index and fires from skillTParents[n_parentIndex] with
        // ThroughAttackFire.
        TimerControl timeCtrl = new TimerControl((float)_skillProperty.n_parameter4, 0);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, null, () =>
        {
            if (_index == 0)
            {
                bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty, _character.thisT);
            }
            else
            {
                bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID2, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty, _character.thisT);
            }
            bullte.bullte.ThroughAttackFire(_skillProperty.n_parameter1);
        }));
    }

    /// <summary>
    /// 狙击
    /// </summary>
    public void SkillBase_1004(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        {
            // n_parameter2 bullets are laid out along x at the first parent's z, and each is fired
            // with n_parameter3 rather than n_parameter1.
            int bulltCount = (int)_skillProperty.n_parameter2;
            Vector3 position;
            BullteCtrl bullte;
            for (int i = 0; i < bulltCount; ++i)
            {
                // x = (7 / count + 1) * (i - 1). With three bullets the step is about 3.33, giving
                // x of about -3.33, 0 and 3.33; y is always 0, whatever the parent's height.
                position = new Vector3(((7f / bulltCount) + 1f) * (i - 1), 0, _character.skillTParents[0].position.z);
                bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, position, _skillProperty, _character.thisT);
                bullte.bullte.ThroughAttackFire(_skillProperty.n_parameter3);
            }
        }

    }

    /// <summary>
    /// 现实单发
    /// </summary>
    public void SkillBase_1005(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Same steps as SkillBase_1001, except the spawn point comes from n_parentIndex and no
        // parent transform is passed.
        BullteCtrl bullte = null;
        if (_index == 0)
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
        }
        else
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID2, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
        }
        if (bullte == null) return;
        bullte.bullte.NormalFire(_skillProperty.n_parameter1);
    }

    /// <summary>
    /// 扇形射击
    /// </summary>
    public void SkillBase_1006(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        int bulletCount = (int)_skillProperty.n_parameter2;
        Vector3 angle;
        // The spread comes from the table: n_parameter4 is divided evenly by the bullet count, so
        // 60 over three bullets gives offset 20 and angles -20, 0 and 20.
        float offset = _skillProperty.n_parameter4 / bulletCount;
        for (int i = 0; i < bulletCount; i++)
        {
            if (bulletCount % 2 == 0)
            {
                angle = new Vector3(0f, -offset * bulletCount / 2 + offset * i + offset * 0.5f, 0f);
            }
            else
            {
                angle = new Vector3(0f, -offset * (bulletCount - 1) / 2 + offset * i, 0f);
            }
            BullteCtrl bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
            bullte.bullte.NormalFire(_skillProperty.n_parameter1, angle);
        }
    }

    /// <summary>
    /// 吸血射击
    /// </summary>
    public void SkillBase_1007(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Same effect selection and spawn point as SkillBase_1005, but the shot uses
        // ThroughAttackFire.
        BullteCtrl bullte = null;
        if (_index == 0)
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
        }
        else
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID2, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
        }
        if (bullte == null) return;
        bullte.bullte.ThroughAttackFire(_skillProperty.n_parameter1);
    }
    #endregion

    #region 追加子弹技能类型

    /// <summary>
    /// 智能追踪子弹
    /// </summary>
    public void SkillBase_1301(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        BullteCtrl bullte;
        if (_index == 0)
        {
            // The bullet is given the parent transform itself as its last argument, where other
            // bullet skills pass thisT or nothing.
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty, _character.skillTParents[_skillProperty.n_parentIndex]);
        }
        else
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID2, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty, _character.skillTParents[_skillProperty.n_parentIndex]);
        }
        if (bullte == null) return;
        // Fired with 0; the timer below then removes it after n_parameter1 instead of leaving it
        // to fly.
        bullte.bullte.ThroughAttackFire(0);

        // bullte is captured by the lambda, so the end action destroys this same instance.
        TimerControl timeCtrl = new TimerControl((float)_skillProperty.n_parameter1, 0);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, null, () =>
        {
            BullteManager.DestroyBullte(bullte);
        }));

    }

    /// <summary>
    /// 慢速弹壳
    /// </summary>
    public void SkillBase_1008(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Same fan layout as SkillBase_1006, but each bullet is fired through ThroughAttackFire
        // with its angle.
        int bulletCount = (int)_skillProperty.n_parameter2;
        Vector3 angle;
        float offset = _skillProperty.n_parameter4 / bulletCount;
        for (int i = 0; i < bulletCount; i++)
        {
            if (bulletCount % 2 == 0)
            {
                angle = new Vector3(0f, -offset * bulletCount / 2 + offset * i + offset * 0.5f, 0f);
            }
            else
            {
                angle = new Vector3(0f, -offset * (bulletCount - 1) / 2 + offset * i, 0f);
            }
            BullteCtrl bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
            bullte.bullte.ThroughAttackFire(_skillProperty.n_parameter1, angle);
        }
    }

    /// <summary>
    /// 平均追踪
    /// </summary>
    public void SkillBase_1009(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
    }

    /// <summary>
    /// 透视
    /// </summary>
    public void SkillBase_1010(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        BullteCtrl bullte = null;
        if (_index == 0)
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
        }
        else
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID2, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
        }
        if (bullte == null) return;
        // The bullet is spawned now but only fired, through TraceFire, when the n_parameter4 timer
        // ends.
        TimerControl timeCtrl = new TimerControl((float)_skillProperty.n_parameter4, 0);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, null, () =>
        {
            bullte.bullte.TraceFire(_skillProperty.n_parameter1);
        }));
    }

    /// <summary>
    /// 超长射击段
    /// </summary>
    public void SkillBase_1011(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Same steps as SkillBase_1005; only the table row differs.
        BullteCtrl bullte = null;
        if (_index == 0)
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
        }
        else
        {
            bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID2, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
        }
        if (bullte == null) return;
        bullte.bullte.NormalFire(_skillProperty.n_parameter1);
    }

    /// <summary>
    /// 散射子弹追加
    /// </summary>
    public void SkillBase_1012(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        int bulletCount = (int)_skillProperty.n_parameter2;
        // Unlike the fan skills, the first and last bullets sit on the edges of the arc.
        // n_parameter4 = 60 with five bullets gives offset 15 and angles -30, -15, 0, 15 and 30.
        float offset = _skillProperty.n_parameter4 / (bulletCount - 1);
        float offsetCount = -_skillProperty.n_parameter4 / 2;
        // The whole volley waits for the n_parameter5 timer. The count and offsets are computed
        // now and captured by the lambda.
        TimerControl timeCtrl = new TimerControl((float)_skillProperty.n_parameter5, 0);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, null, () =>
        {
            for (int i = 0; i < bulletCount; i++)
            {
                Vector3 angle = new Vector3(0f, offsetCount + i * offset, 0f);
                BullteCtrl bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
                bullte.bullte.NormalFire(_skillProperty.n_parameter1, angle);
            }
        }));
    }

    /// <summary>
    /// 张开射击
    /// </summary>
    public void SkillBase_1201(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Same edge-to-edge spread and delay as SkillBase_1012, but each bullet uses DicFire and
        // also receives the caster's position read when the volley fires.
        int bulletCount = (int)_skillProperty.n_parameter2;
        float offset = _skillProperty.n_parameter4 / (bulletCount - 1);
        float offsetCount = -_skillProperty.n_parameter4 / 2;
        TimerControl timeCtrl = new TimerControl((float)_skillProperty.n_parameter5, 0);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, null, () =>
        {
            for (int i = 0; i < bulletCount; i++)
            {
                Vector3 angle = new Vector3(0f, offsetCount + i * offset, 0f);
                BullteCtrl bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[_skillProperty.n_parentIndex].position, _skillProperty);
                bullte.bullte.DicFire(_skillProperty.n_parameter1, angle, _character.thisT.position);
            }
        }));
    }

    /// <summary>
    /// 子弹暂停
    /// </summary>
    public void SkillBase_1013(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        int bulletCount = (int)_skillProperty.n_parameter2;
        float offset = _skillProperty.n_parameter4 / (bulletCount - 1);
        float offsetCount = -_skillProperty.n_parameter4 / 2;

        // The bullets are kept in an array so the timer below can still reach them after this
        // method returns.
        BullteCtrl[] bullts = new BullteCtrl[bulletCount];

        for (int i = 0; i < bulletCount; i++)
        {
            Vector3 angle = new Vector3(0f, offsetCount + i * offset, 0f);
            // Always spawns from skillTParents[0]; n_parentIndex is not used here.
            bullts[i] = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[0].position, _skillProperty);
            bullts[i].bullte.NormalFire(_skillProperty.n_parameter1, angle);
        }
        // The first action clears isFire on every bullet and the end action sets it again. Both
        // times are fixed here rather than read from the table.
        TimerControl timeCtrl = new TimerControl(1f, 0.5f);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, () =>
        {
            for (int j = 0; j < bullts.Length; j++)
            {
                bullts[j].bullte.isFire = false;
            }
        }, null, () =>
        {
            for (int j = 0; j < bullts.Length; j++)
            {
                bullts[j].bullte.isFire = true;
            }
        }));
    }

    /// <summary>
    /// 定点爆炸
    /// </summary>
    public void SkillBase_1014(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // The target is role 0's position when the skill starts. Vector3 is a value type, so the
        // strike stays at that point even if the role moves.
        Vector3 targetPos = GameManager.gameBase.GetRole(0).thisT.position;

        // n_parameter4 is read as the effect id of the marker placed at the target.
        EffectCtrl effect = EffectManager.instance.GetEffect((int)_skillProperty.n_parameter4);
        effect.transform.position = targetPos;


        BullteCtrl bullte = null;

        // The timer spans n_parameter2 + 0.1, with n_parameter2 as its second time. The first
        // action removes the marker and spawns a bullet at the target; the end action shows effect
        // 1 and destroys that bullet.
        TimerControl timeCtrl = new TimerControl(_skillProperty.n_parameter2 + 0.1f, _skillProperty.n_parameter2);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, () =>
        {
            effect.DestroySelf();

            // The bullet is created here rather than earlier, and the end action reaches it
            // through the captured variable.
            bullte = BullteManager.InstanceBullte(0, _character, targetPos, _skillProperty);
            bullte.bullte.TargetAttackFire(targetPos);
        }, null, () =>
        {
            effect = EffectManager.instance.GetEffect(_skillProperty.n_attackEffectID1);
            effect.transform.position = targetPos;

            BullteManager.DestroyBullte(bullte);


        }));

    }

    /// <summary>
    ///定点轰炸
    /// </summary>
    public void SkillBase_1020(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // n_parameter1 is the largest sideways offset from role 0; a random float in ±n_parameter1
        // is drawn.
        float randomPosX = UnityEngine.Random.Range(-_skillProperty.n_parameter1, _skillProperty.n_parameter1);

        //判断随机X坐标

        if (GameManager.gameBase.GetRole(0).thisT.position.x + randomPosX > 3.5f)
        {
            // An offset that would put the target past x 3.5 or -3.5 is dropped, not clamped. For
            // a role at x 2 with offset 2 the sum is 4, so the strike falls at x 2.
            randomPosX = 0;
        }
        else if (GameManager.gameBase.GetRole(0).thisT.position.x + randomPosX < -3.5f)
        {
            randomPosX = 0;
        }

        // The int overload of Random.Range excludes its maximum, so the z offset is -1 or 0.
        Vector3 targetPos = GameManager.gameBase.GetRole(0).thisT.position + new Vector3(randomPosX, 0, UnityEngine.Random.Range(-1, 1));

        EffectCtrl effect = EffectManager.instance.GetEffect((int)_skillProperty.n_parameter4);
        effect.transform.position = targetPos;

        BullteCtrl bullte = null;

        // The timer spans n_parameter2 + 0.2. The first action only removes the marker; the end
        // action spawns the bullet and the impact effect, so the bullet appears after the marker
        // is gone.
        TimerControl timeCtrl = new TimerControl(_skillProperty.n_parameter2 + 0.2f, _skillProperty.n_parameter2);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, () =>
        {
            effect.DestroySelf();
        }, null, () =>
        {
            bullte = BullteManager.InstanceBullte(0, _character, targetPos, _skillProperty);
            bullte.bullte.TargetAttackFire(targetPos);

            effect = EffectManager.instance.GetEffect(_skillProperty.n_attackEffectID1);
            effect.transform.position = targetPos;

            // timeCtrl is reassigned to a new 0.3 timer whose end action destroys the bullet. This
            // happens inside the outer timer's end action.
            timeCtrl = new TimerControl(0.3f, 0);
            _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, null, () => { BullteManager.DestroyBullte(bullte); }));

        }));

    }

    /// <summary>
    /// 扫射
    /// </summary>
    public void SkillBase_1015(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        Debug.LogWarning("扫射");
        //跟腰射类似，只是分段，需要加一个间隔时间
        int bulletCount = (int)_skillProperty.n_parameter2;

        // Same edge-to-edge spread as SkillBase_1012, but swept over time instead of fired at
        // once.
        float offset = _skillProperty.n_parameter4 / (bulletCount - 1);
        // 1是左边，-1是右边 参看SkillConfig表格
        float _direction = _skillProperty.n_parameter5;

        // A positive n_parameter5 starts at +n_parameter4 / 2 and steps in the negative direction;
        // otherwise the sweep starts at the negative edge. With n_parameter4 = 60, four bullets
        // and n_parameter5 = 1, the angles are 30, 10, -10 and -30.
        float offsetCount = _direction > 0 ? _skillProperty.n_parameter4 / 2 : -_skillProperty.n_parameter4 / 2;
        offset = _direction > 0 ? -offset : offset;
        for (int i = 0; i < bulletCount; ++i)
        {
            Vector3 angle = new Vector3(0f, offsetCount + i * offset, 0f);

            // Bullet i waits n_parameter3 * i, so bullet 0 has a zero-length timer. Each lambda
            // captures its own angle, because angle is declared inside the loop.
            TimerControl timeCtrl = new TimerControl((float)_skillProperty.n_parameter3 * i, 0);
            _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, null, () =>
            {
                BullteCtrl bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[0].position, _skillProperty);
                bullte.bullte.NormalFire(_skillProperty.n_parameter1, angle);
            }));
        }
    }

    /// <summary>
    /// 全息射击
    /// </summary>
    public void SkillBase_1016(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Parented to the caster's thisT and removed after n_parameter2 by the timer, not by its
        // flight.
        BullteCtrl bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[0].position, _skillProperty, _character.thisT);
        bullte.bullte.ThroughAttackFire(_skillProperty.n_parameter1);

        TimerControl timeCtrl = new TimerControl(_skillProperty.n_parameter2, 0);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, null, () =>
        {
            BullteManager.DestroyBullte(bullte);
        }));
    }

    /// <summary>
    /// 范围DOT
    /// </summary>
    public void SkillBase_1017(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        Debug.LogWarning("范围DOT");
    }

    /// <summary>
    /// 重击
    /// </summary>
    public void SkillBase_1018(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        BullteCtrl bullte = BullteManager.InstanceBullte(_skillProperty.n_attackEffectID1, _character, _character.skillTParents[0].position, _skillProperty, _character.thisT);
        bullte.bullte.NormalFire(_skillProperty.n_parameter1);
        // After the shot, Hit is called on the casting character itself rather than on a target.
        _character.Hit(0, 10000000, NumericalType.Attack);
    }

    /// <summary>
    /// 高速穿舱
    /// </summary>
    public void SkillBase_1019(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        Vector3 targetPos;

        EffectCtrl effect = null;
        BullteCtrl bullte = null;
        // A ten-second timer with n_parameter1 as its second time. The first action picks x with
        // the int Random.Range, so -2 to 3, and sets z 25 ahead of playerParent.
        TimerControl timeCtrl = new TimerControl(10f, _skillProperty.n_parameter1);
        _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, () =>
        {
            float moveX = UnityEngine.Random.Range(-2, 4);
            targetPos = new Vector3(moveX, 0, GameManager.instance.playerParent.position.z + 25);

            // Effect 1 is placed and played at that point, and a bullet with effect id 0 is
            // spawned at the same spot.
            effect = EffectManager.instance.GetEffect(_skillProperty.n_attackEffectID1);
            effect.transform.position = targetPos;
            effect.PlayEffect();


            bullte = BullteManager.InstanceBullte(0, _character, targetPos, _skillProperty);
            bullte.bullte.ThroughAttackFire(0);
        }, () =>
        {
            // The repeated action keeps the bullet on the effect's movePos while the effect is in
            // use and the bullet's transform still exists. Otherwise it sets overTimer to end the
            // timer, and the end action then destroys the bullet.
            if (effect.isUse && bullte.thisT != null)
            {
                bullte.thisT.position = effect.movePos.position;
            }
            else
            {
                timeCtrl.overTimer = true;
            }

        }, () =>
        {
            BullteManager.DestroyBullte(bullte);
        }));
    }
    #endregion

    #region 激光类型

    /// <summary>
    /// 超能射线四阶段
    /// </summary>
    public void SkillBase_1501(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // The visible beam is effect 1 at the caster, and its child TargetTr marks where the
        // bullet that carries the hit is moved.
        EffectCtrl effect = EffectManager.instance.GetEffect((int)_skillProperty.n_attackEffectID1);
        effect.transform.position = _character.thisT.position;
        effect.PlayEffect();
        Transform targetT = effect.transform.FindChild("TargetTr");

        // The bullet uses effect id 0 and is fired with 0; it is given a fixed name before the
        // timer starts.
        BullteCtrl bullte = BullteManager.InstanceBullte(0, _character, _character.thisT.position, _skillProperty);
        bullte.bullte.ThroughAttackFire(0);

        TimerControl moveTimer = new TimerControl(false, 10f, 0.2f);
        bullte.name = "超能射线";
        _character.mono.StartCoroutine(TimerControl.Timer(moveTimer, null, () =>
        {
            // Once the effect is out of use or the bullet's transform is gone, overTimer ends the
            // timer and the end action destroys the bullet.
            if (effect.isUse && bullte.thisT != null)
            {
                bullte.thisT.position = targetT.position;
            }
            else
            {
                moveTimer.overTimer = true;
            }
        }, () => { BullteManager.DestroyBullte(bullte); }));
    }

    /// <summary>
    /// 超能射线尾随型
    /// </summary>
    public void SkillBase_1502(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Same as SkillBase_1501, except the repeated step checks only effect.isUse before moving
        // the bullet.
        EffectCtrl effect = EffectManager.instance.GetEffect((int)_skillProperty.n_attackEffectID1);
        effect.transform.position = _character.thisT.position;
        effect.PlayEffect();
        Transform targetT = effect.transform.FindChild("TargetTr");

        BullteCtrl bullte = BullteManager.InstanceBullte(0, _character, _character.thisT.position, _skillProperty);
        bullte.bullte.ThroughAttackFire(0);

        TimerControl moveTimer = new TimerControl(false, 10f, 0.2f);
        bullte.name = "超能射线";
        _character.mono.StartCoroutine(TimerControl.Timer(moveTimer, null, () =>
        {
            if (effect.isUse)
            {
                bullte.thisT.position = targetT.position;
            }
            else
            {
                moveTimer.overTimer = true;
            }
        }, () => { BullteManager.DestroyBullte(bullte); }));

    }

    /// <summary>
    /// 超能射线平射型
    /// </summary>
    public void SkillBase_1503(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // No target child is used: while the effect is in use, the bullet is held at x 0, y 0 and
        // the caster's current z.
        EffectCtrl effect = EffectManager.instance.GetEffect((int)_skillProperty.n_attackEffectID1);
        effect.transform.position = _character.thisT.position;
        effect.PlayEffect();


        BullteCtrl bullte = BullteManager.InstanceBullte(0, _character, _character.thisT.position, _skillProperty);
        bullte.bullte.ThroughAttackFire(0);

        TimerControl moveTimer = new TimerControl(false, 10f, 0f);
        _character.mono.StartCoroutine(TimerControl.Timer(moveTimer, null, () =>
        {
            if (effect.isUse)
            {
                bullte.thisT.position = new Vector3(0, 0, _character.thisT.position.z);
            }
            else
            {
                moveTimer.overTimer = true;
            }
        }, () => { BullteManager.DestroyBullte(bullte); }));
    }

    /// <summary>
    /// 超能射线尾随平射型
    /// </summary>
    public void SkillBase_1504(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Follows effect.movePos like SkillBase_1019, but checks bullte.transform rather than
        // thisT before moving.
        EffectCtrl effect = EffectManager.instance.GetEffect((int)_skillProperty.n_attackEffectID1);
        effect.transform.position = _character.thisT.position;
        effect.PlayEffect();


        BullteCtrl bullte = BullteManager.InstanceBullte(0, _character, _character.thisT.position, _skillProperty);
        bullte.bullte.ThroughAttackFire(0);

        TimerControl moveTimer = new TimerControl(false, 10f, 0);
        _character.mono.StartCoroutine(TimerControl.Timer(moveTimer, null, () =>
        {
            if (effect.isUse)
            {
                if (bullte.transform != null)
                {
                    bullte.thisT.position = effect.movePos.position;
                }
            }
            else
            {
                moveTimer.overTimer = true;
            }
        }, () => { BullteManager.DestroyBullte(bullte); }));
    }



    #endregion

    #region 状态属性技能

    /// <summary>
    /// 1 瞬间恢复固定生命值(直接加)
    /// 2 瞬间恢复最大生命值的x%值（直接加）
    /// </summary>
    public void SkillBase_2001(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // The effects are attached to _role, so this skill expects a Role; the heal itself goes
        // through characterInfo.
        Role _role = _character as Role;
        switch (_skillProperty.e_baseValueType)
        {
            case SkillBaseValueType.FixedValue:
                // FixedValue adds n_baseValue directly as HP.
                _character.characterInfo.UpdateHP((int)_skillProperty.n_baseValue);
                // Number pops appear only when MainGameUI exists and is in view; every UI call in
                // this file uses the same guard.
                if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                    UIManager.GetUI<MainGameUI>().JumpNumEff(eGameNumType.HP, (int)_skillProperty.n_baseValue);
                break;
            case SkillBaseValueType.Percentage:
                // Percentage reads n_baseValue as ten-thousandths of max_hp. With max 2000 and a
                // value of 1500, 2000 * 0.15 = 300, truncated to an int.
                int _addHP = (int)(_character.characterInfo.max_hp * (_skillProperty.n_baseValue / 10000f));
                if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                    UIManager.GetUI<MainGameUI>().JumpNumEff(eGameNumType.HP, _addHP);
                _character.characterInfo.UpdateHP(_addHP);
                break;

            default:
                break;
        }


        // 特效
        if (_skillProperty.n_attackEffectID1 != 0)
        {
            // Effect 1 is a one-shot particle parented to the role and destroyed after its
            // duration.
            ParticleSystem particle = MonoBehaviour.Instantiate(ResourcesManager.GetResoure<ParticleSystem>(ResourcesType.Effect, _skillProperty.n_attackEffectID1), _role.thisT.position, Quaternion.identity) as ParticleSystem;
            particle.transform.parent = _role.thisT;
            float delTime = particle.duration;
            MonoBehaviour.Destroy(particle.gameObject, delTime);
        }

        if (_skillProperty.n_attackEffectID2 != 0)
        {
            // Effect 2 marks a timed window whose length is n_parameter4 converted from
            // milliseconds, so 3000 gives 3 s.
            ParticleSystem particle = MonoBehaviour.Instantiate(ResourcesManager.GetResoure<ParticleSystem>(ResourcesType.Effect, _skillProperty.n_attackEffectID2), _role.thisT.position, Quaternion.identity) as ParticleSystem;
            particle.transform.parent = _role.thisT;
            MonoBehaviour.Destroy(particle.gameObject, particle.duration);

            // 处理回血量 - n_parameter4(回血持续时间)
            float n_parameter4 = _skillProperty.n_parameter4 / 1000f;


            float deletime = 0;
            TimerControl timeCtrl = new TimerControl(false, n_parameter4, 0);
            _role.mono.StartCoroutine(TimerControl.Timer(timeCtrl, null, () =>
            {
                // A dead role sets overTimer to end the window early.
                if (_role.type == CharacterType.Dead)
                {
                    timeCtrl.overTimer = true;
                }
                deletime += Time.deltaTime;

            }, () =>
            {
                //瞬间特效ID
                if (_skillProperty.n_baseHitEffectID != 0)
                {
                    // At the end of the window, n_baseHitEffectID plays once on the role if it is
                    // set.
                    ParticleSystem particle1 = MonoBehaviour.Instantiate(ResourcesManager.GetResoure<ParticleSystem>(ResourcesType.Effect, _skillProperty.n_baseHitEffectID), _role.thisT.position, Quaternion.identity) as ParticleSystem;
                    particle1.transform.parent = _role.thisT;
                    MonoBehaviour.Destroy(particle1.gameObject, particle1.duration);
                }

            }));

        }
    }

    /// <summary>
    /// 金币
    /// </summary>
    public void SkillBase_2002(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // n_baseValue is cast to uint before it is added, so it must not be negative.
        GameManager.gameBase.coin += (uint)_skillProperty.n_baseValue;
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().JumpNumEff(eGameNumType.Coin, (int)_skillProperty.n_baseValue);

        // 特效
        GetPropEffect(_skillProperty, _character as Role);

    }

    /// <summary>
    ///  加分
    /// </summary>
    public void SkillBase_2003(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // Score goes through StarDataChange with the Score condition rather than through a direct
        // field.
        GameManager.gameBase.StarDataChange(eStarCondition.Score, (int)_skillProperty.n_baseValue);
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().JumpNumEff(eGameNumType.Score, (int)_skillProperty.n_baseValue);

        // 特效
        GetPropEffect(_skillProperty, _character as Role);
    }

    /// <summary>
    ///  护盾
    /// </summary>
    public void SkillBase_2004(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // The shield icon is added on every pickup, whether the shield is starting or being
        // refreshed.
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_shop_shield", 0);
        // 如果角色存在霸体时间的话 表示已经获得了一个霸体时间 那么只做时间叠加
        if (_character.shieldTime == 0)
        {
            // shieldTime == 0 means no shield is running. n_parameter4 is in milliseconds, so 8000
            // gives 8 s.
            _character.shieldTime = (float)(_skillProperty.n_parameter4 / 1000);
            _character.characterInfo.IsShield = true;
            // 霸体特效
            if (_skillProperty.n_attackEffectID1 != 0)
            {
                ParticleSystem particle = MonoBehaviour.Instantiate(ResourcesManager.GetResoure<ParticleSystem>(ResourcesType.Effect, _skillProperty.n_attackEffectID1), (_character as Role).thisT.position, Quaternion.identity) as ParticleSystem;
                particle.transform.parent = (_character as Role).thisT;
                float delTime = particle.duration;
                MonoBehaviour.Destroy(particle.gameObject, delTime);
            }

            // The timer starts only when effect 2 is set, and that timer is the only code here
            // that later resets shieldTime and IsShield.
            if (_skillProperty.n_attackEffectID2 != 0)
            {
                ParticleSystem particle = MonoBehaviour.Instantiate(ResourcesManager.GetResoure<ParticleSystem>(ResourcesType.Effect, _skillProperty.n_attackEffectID2), (_character as Role).thisT.position, Quaternion.identity) as ParticleSystem;
                particle.transform.parent = (_character as Role).thisT;
                // 处理霸体持续时间的问题
                float n_parameter4 = _character.shieldTime;
                // Built with the full time and the time minus 2; the first action starts the icon
                // blinking, for example at 6 s of an 8 s shield.
                TimerControl timeCtrl = new TimerControl(n_parameter4, n_parameter4 - 2);
                _character.mono.StartCoroutine(TimerControl.Timer(timeCtrl, () =>
                {
                    if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                        UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_shop_shield", true);
                }, () =>
                {
                    // If the character dies, overTimer ends the timer early.
                    if (_character.type == CharacterType.Dead)
                    {
                        timeCtrl.overTimer = true;
                    }
                    // 在拥有护盾的时候获得了护盾 应该重新计算护盾时间
                    if ((_character as Role).GetNewShield)
                    {
                        // A repeat pickup sets GetNewShield. Clearing deltaTime restarts the
                        // count, the pickup effect plays, and the flag is cleared so each pickup
                        // is handled only once.
                        timeCtrl.deltaTime = 0;
                        //特效处理
                        GetPropEffect(_skillProperty, _character as Role);
                        (_character as Role).GetNewShield = false;
                    }

                }, () =>
                {
                    // 直接破碎
                    if (_skillProperty.n_baseHitEffectID != 0)
                    {
                        ParticleSystem particle1 = MonoBehaviour.Instantiate(ResourcesManager.GetResoure<ParticleSystem>(ResourcesType.Effect, _skillProperty.n_baseHitEffectID), (_character as Role).thisT.position, Quaternion.identity) as ParticleSystem;
                        particle1.transform.parent = (_character as Role).thisT;
                        MonoBehaviour.Destroy(particle1.gameObject, particle1.duration);
                    }
                    // At the end: the optional break effect plays, then shieldTime goes to 0 and
                    // IsShield to false so the next pickup takes the first branch again. The
                    // shield particle is destroyed and the icon removed.
                    _character.shieldTime = 0;
                    _character.characterInfo.IsShield = false;
                    MonoBehaviour.Destroy(particle.gameObject);

                    if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                        UIManager.GetUI<MainGameUI>().RemoveBuffIcon("icon_shop_shield");
                }));
            }
        }
        else
        {
            // Refresh path: shieldTime is updated, blinking stops, and GetNewShield tells the
            // running timer to restart.
            _character.shieldTime = (float)(_skillProperty.n_parameter4 / 1000);
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_shop_shield", false);
            (_character as Role).GetNewShield = true;
        }
    }

    /// <summary>
    /// 宝箱
    /// </summary>
    public void SkillBase_2005(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // The effect plays first, then one chest is added on gameBase.
        GetPropEffect(_skillProperty, _character as Role);
        GameManager.gameBase.chest += 1;
    }

    /// <summary>
    /// 获得武器 武器升级
    /// </summary>
    public void SkillBase_2006(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {

        // skillLevel goes up to 4. Each pickup below 4 raises it by one and updates the gun icon
        // with the new level.
        if (((RoleInfo)_character.characterInfo).skillLevel < 4)
        {
            ((RoleInfo)_character.characterInfo).skillLevel += 1;
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            {
                UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_shop_gun", ((RoleInfo)_character.characterInfo).skillLevel);
                UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_shop_gun", false);
            }


            // Levels below 4 need no timer; reaching 4 starts the timed top level.
            if (((RoleInfo)_character.characterInfo).skillLevel < 4)
            {
            }
            else
            {
                // 倒计时不为0 则加时间
                ((RoleInfo)_character.characterInfo).skill_Lv4_Time.deltaTime = 0;

                // 只有武器是满级才会设置具体时间
                _character.mono.StartCoroutine(TimerControl.Timer(((RoleInfo)_character.characterInfo).skill_Lv4_Time, () =>
                {
                    // skill_Lv4_Time is a TimerControl kept on RoleInfo and reused across pickups,
                    // not built here. Its first action starts the icon blinking.
                    if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                        UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_shop_gun", true);
                }, () =>
                  {
                      //在时间到了之前改变了状态，则给他一个强制结束状态
                      if (((RoleInfo)_character.characterInfo).skillLevel != 4)
                      {
                          ((RoleInfo)_character.characterInfo).skill_Lv4_Time.overTimer = true;
                      }
                  }, () =>
                {
                    // The repeated action ends the timer early if the level has already left 4. At
                    // the end, a level still at 4 drops to 3 and the icon shows it, and deltaTime
                    // is cleared so the shared timer starts from zero next time.
                    if (((RoleInfo)_character.characterInfo).skillLevel == 4)
                    {
                        ((RoleInfo)_character.characterInfo).skillLevel -= 1;
                        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                        {
                            UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_shop_gun", ((RoleInfo)_character.characterInfo).skillLevel);
                            UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_shop_gun", false);
                        }
                    }

                    ((RoleInfo)_character.characterInfo).skill_Lv4_Time.deltaTime = 0;

                }));
            }

        }
        else
        {
            // At level 4 or above, a pickup only stops the blinking and clears deltaTime, which
            // extends the running top-level timer.
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_shop_gun", false);

            // 倒计时不为0 则加时间
            ((RoleInfo)_character.characterInfo).skill_Lv4_Time.deltaTime = 0;
        }

        // The pickup effect plays on both paths.
        GetPropEffect(_skillProperty, _character as Role);
    }

    /// <summary>
    /// 增援
    /// </summary>
    public void SkillBase_2007(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // The pickup effect and the icon come first, on every path.
        GetPropEffect(_skillProperty, _character as Role);
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_game_shield", 0);
        // More than one role in the game is taken to mean a reinforcement is already out, so its
        // timer is restarted instead of a second one being added.
        if (GameManager.gameBase.GameRoles().Count > 1)
        {
            ((RoleInfo)_character.characterInfo).Reinforcement_Time.deltaTime = 0;
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_game_shield", false);
            return;
        }
        //找到非当前角色的随机角色
        List<int> roleIds = new List<int>
        {
            (int)_skillProperty.n_parameter2,
            (int)_skillProperty.n_parameter3,
            (int)_skillProperty.n_parameter4,
            (int)_skillProperty.n_parameter5,
        }, roles = new List<int>();
        // Candidates are parameters 2 to 5. Zero entries are skipped, and so are ids whose value
        // divided by 100 equals the caster's id divided by 100: caster 20105 skips 20199 but keeps
        // 20201.
        for (int i = 0; i < roleIds.Count; i++)
        {
            if (roleIds[i] == 0) continue;
            if (roleIds[i] / 100 == _character.characterInfo.ID / 100) continue;
            roles.Add(roleIds[i]);
        }

        // One candidate is drawn with the int Range, whose maximum is excluded, so every index in
        // the list is possible.
        int id = roles[UnityEngine.Random.Range(0, roles.Count)];

        #region 剧情

        // Story case: while the chat_6 key is absent and BattleData.id is 1, the chosen id is
        // replaced and chat 6 is shown.
        if (!PlayerPrefs.HasKey("chat_6") && CoreDataManager.Instance.BattleData.id == 1)
        {
            id = 10301;
            ChatManager.instance.ShowChat(6, () => { });

        }
        #endregion

        // 创建角色
        Role role1 = new Role(new RoleData(id), true);
        // roleIndex is set from the count before AddRole, so it becomes the count minus one.
        role1.roleIndex = GameManager.gameBase.GameRoles().Count - 1; //加入角色不包括模拟体
        MainGameBase.AddRole(role1);

        // If the prefab from roleStaticData.modId is missing, the method returns here, after
        // AddRole has already run.
        RoleCtrl playerC = ResourcesManager.GetResoure<RoleCtrl>(ResourcesType.Role, (role1.characterInfo as RoleInfo).roleStaticData.modId);
        if (playerC == null) return;


        // The entry sound comes from the chosen role's static data; n_baseAudioID plays later.
        SoundManager.instance.PlaySound(CoreStaticDataManager.instance.GetRoleByID(id).reinforcementsIntoAudioID);


        playerC = MonoBehaviour.Instantiate<RoleCtrl>(playerC);
        playerC.gameObject.name = GameManager.gameBase.GameRoles().Count.ToString();
        playerC.Init(role1);
        // The instance is placed 10 units behind RoleMoveCtrl on z and parented to it, so it moves
        // with the player group. Its collider is then turned off.
        playerC.transform.position = RoleMoveCtrl.instance.thisT.position - new Vector3(0, 0, 10);
        playerC.transform.parent = RoleMoveCtrl.instance.thisT;
        playerC.GetComponent<CapsuleCollider>().enabled = false;

        //播放音效
        SoundManager.instance.PlaySound(_skillProperty.n_baseAudioID);

        // 处理计数器
        ((RoleInfo)_character.characterInfo).Reinforcement_Time = new TimerControl((float)(_skillProperty.n_parameter1 / 1000f), (float)(_skillProperty.n_parameter1 / 1000f) - 2);

        // n_parameter1 is in milliseconds, so 20000 gives a 20 s timer that blinks from 18 s. The
        // timer runs on the new role's mono, not the caster's.
        role1.mono.StartCoroutine(TimerControl.Timer(((RoleInfo)_character.characterInfo).Reinforcement_Time, () =>
        {
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_game_shield", true);
        }, null, () =>
            {
                // At the end the reinforcement stops attacking and is unparented. It is then
                // removed from the game and destroyed, and the caster's Reinforcement_Time is
                // cleared.
                role1.canAttack = false;
                role1.thisT.parent = null;
                if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                    UIManager.GetUI<MainGameUI>().RemoveBuffIcon("icon_game_shield");
                MainGameBase.RemoveRole(role1);
                role1 = null;
                MonoBehaviour.Destroy(playerC.gameObject);
                ((RoleInfo)_character.characterInfo).Reinforcement_Time = null;
            }));
    }

    /// <summary>
    /// 磁铁
    /// </summary>
    public void SkillBase_2008(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // magnet on RoleInfo marks a running magnet. A repeat pickup only restarts Magnet_Time and
        // stops the blinking.
        RoleInfo role = _character.characterInfo as RoleInfo;
        if (role.magnet == true)
        {
            // 倒计时不为0 则加时间
            ((RoleInfo)_character.characterInfo).Magnet_Time.deltaTime = 0;
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_game_magnet", false);
            return;
        }

        role.magnet = true;
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_game_magnet", 0);
        //角色拥有吸取金币的效果

        ((RoleInfo)_character.characterInfo).Magnet_Time = new TimerControl(_skillProperty.n_parameter1, _skillProperty.n_parameter1 - 2);
        // Unlike the shield and reinforcement, n_parameter1 is used as it is, not divided by 1000.
        // The blinking starts 2 before the end, and the end action clears magnet and removes the
        // icon.
        _character.mono.StartCoroutine(TimerControl.Timer(((RoleInfo)_character.characterInfo).Magnet_Time, () =>
        {
            if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                UIManager.GetUI<MainGameUI>().BuffTwinkleCtrl("icon_game_magnet", true);
        }, null, () =>
         {
             role.magnet = false;
             if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
                 UIManager.GetUI<MainGameUI>().RemoveBuffIcon("icon_game_magnet");
         }));
    }

    #endregion

    #region 商店增益技能
    /// <summary>
    /// 攻击BUFF
    /// </summary>
    public void SkillBase_3001(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        Debug.LogWarning("（商店）攻击BUFF");
        // 提示开启
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_shop_tough", 0);

        // n_baseValue is ten-thousandths of the current max: 500 with 2000 gives 500 + 100 = 600,
        // and current attack is set to that new max. Each call stacks on the value already raised.
        _character.characterInfo.max_Attack = _character.characterInfo.max_Attack + (int)(_character.characterInfo.max_Attack * (_skillProperty.n_baseValue * 0.0001));
        _character.characterInfo._attack = _character.characterInfo.max_Attack;
    }

    /// <summary>
    ///生命上限增益
    /// </summary>
    public void SkillBase_3002(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        Debug.LogWarning("商店）生命上限变动");
        // 提示开启
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_shop_perseverance", 0);

        // Same scaling applied to max_hp; current HP is then refilled to the new max.
        _character.characterInfo.max_hp = _character.characterInfo.max_hp + (int)(_character.characterInfo.max_hp * (_skillProperty.n_baseValue * 0.0001));
        _character.characterInfo._hp = _character.characterInfo.max_hp;
    }

    /// <summary>
    /// 金币商店增益
    /// </summary>
    public void SkillBase_3003(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // 提示开启
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_shop_coin", 0);
        // Only shows the icon and logs; no coin value changes here.
        Debug.LogWarning("（商店）金钱变动");
    }

    /// <summary>
    /// 得分商店增益
    /// </summary>
    public void SkillBase_3004(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        // 提示开启
        if (UIManager.isContian<MainGameUI>() && UIManager.GetUI<MainGameUI>().IsInThisView)
            UIManager.GetUI<MainGameUI>().AddBuffIcon("icon_shop_jew", 0);
        Debug.LogWarning("（商店）得分变动");
    }

    /// <summary>
    /// 获取商店道具 护盾
    /// </summary>
    public void SkillBase_3005(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        Debug.LogWarning("（商店）护盾道具");
    }

    /// <summary>
    /// 获取商店道具 攻击道具
    /// </summary>
    public void SkillBase_3006(CharacterBase _character, StaticSkillProperty _skillProperty, int _index)
    {
        Debug.LogWarning("（商店）攻击道具");
        // The shop attack item reuses the weapon-upgrade pickup with the same row.
        SkillBase_2006(_character, _skillProperty, _index);
    }


    /// <summary>
    /// 特效表现
    /// 14001-14099:福利
    /// 特效宝箱：15001-15099
    /// 武器获得：16001-16099
    /// 增原特效：17001-17099
    /// 磁铁特效：18001-18099
    /// </summary>
    /// <param name="_skill">加载数据</param>
    /// <param name="_role">当前角色</param>
    private void GetPropEffect(StaticSkillProperty _skill, Role _role)
    {
        if (_skill.n_attackEffectID1 != 0)
        {
            // Effect 1 is requested with the role's transform; the returned control is not used
            // further.
            EffectCtrl particle = EffectManager.instance.GetEffect(_skill.n_attackEffectID1, _role.thisT);
        }
    }


    #endregion

    #region 过场剧情/教程技能

    /// <summary>
    /// 说话技能
    /// </summary>
    public void SkillBase_9980(CharacterBase _character, StaticSkillProperty _skllProperty, int _index)
    {
        Debug.LogWarning("说话...");
    }

    /// <summary>
    /// 放技能，左转
    /// </summary>
    public void SkillBase_9999(CharacterBase _character, StaticSkillProperty _skllProperty, int _index)
    {
        Debug.LogWarning("弯道");
        // While the close-up skill is running, the corner move is not started.
        if (SkillManager.isUseSkill) return;
        GameManager.instance.StartCornerMove();
    }

    #endregion
}

/// <summary>
/// Every skill of a run goes through here: auto-attacks, the active and shield skills, monster
/// skills, pickups, cooldowns and passives. The bodies are Skill's SkillBase_ methods, chosen by
/// each property's n_skillType.
/// </summary>
public class SkillManager
{
    static SkillManager m_instance;

    /// <summary>
    /// True while the active skill's close-up plays.
    /// </summary>
    public static bool isUseSkill;

    /// <summary>
    /// GameManager.ReleaseGameData sets this to null; the next use makes a new one. A close-up cut
    /// off by that teardown would leave isUseSkill set, so a new manager clears it.
    /// </summary>
    public static SkillManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SkillManager();
            }
            return m_instance;
        }
        set { m_instance = value; }
    }

    SkillManager()
    {
        isUseSkill = false;
    }

    /// <summary>
    /// A skill can be used once its cooldown has run out.
    /// </summary>
    public bool CanUseSkill(Role _role, SkillInfo _skill)
    {
        // A null skillBase means there are no rows to fire, so such a skill never counts as ready.
        // currentCD reaches exactly 0 through SkillCDTimer.
        return _skill.skillBase != null && _skill.currentCD <= 0;
    }

    /// <summary>
    /// Fires the passives whose trigger fits the moment: GameStart, Coin, EnergyCan and Score when
    /// neither hit nor attacking (the start of the run), Hit30 on a hit, which it then blocks,
    /// HP30 below 30% HP (once), Attack5 on every fifth attack. A trigger fires with a chance of
    /// skillReleaseOpportunity / 10000.
    /// </summary>
    public void CheckPassiveSkill(Role _role)
    {
        // Being hit comes from the current type, while attacking comes from lastType.
        bool isHit = _role.type == CharacterType.Hit;
        bool isAttack = _role.lastType == CharacterType.Attack;
        // The counter rises once per call made during an attack, so Attack5 can fire at counts 5,
        // 10, 15 and so on.
        if (isAttack) _role.skillCondition.attackCount++;
        foreach (SkillInfo _skill in _role.characterInfo.passiveSkills)
        {
            if (!_skill.passiveSkillCanUse) continue;
            // Trigger i pairs with property row i: the same index picks the row and becomes _index
            // for the SkillBase method.
            for (int i = 0; i < _skill.skillTiggerTypes.Length; i++)
            {
                bool trigger;
                switch (_skill.skillTiggerTypes[i])
                {
                    case SkillTiggerType.GameStart:
                    case SkillTiggerType.Coin:
                    case SkillTiggerType.EnergyCan:
                    case SkillTiggerType.Score:
                        trigger = !isHit && !isAttack;
                        break;
                    case SkillTiggerType.Hit30:
                        trigger = isHit;
                        break;
                    case SkillTiggerType.HP30:
                        trigger = _role.characterInfo._hp < _role.characterInfo.max_hp * 0.3f;
                        break;
                    case SkillTiggerType.Attack5:
                        trigger = isAttack && _role.skillCondition.attackCount % 5 == 0;
                        break;
                    default:
                        trigger = false;
                        break;
                }
                // Random.Range on ints gives 0 to 9999, so an opportunity of 2500 fires when the
                // roll is below 2500, a 25% chance. A value of 10000 or more always fires, and 0
                // or less never does.
                if (!trigger || UnityEngine.Random.Range(0, 10000) >= _skill.skillReleaseOpportunity) continue;
                UseSkillBase(_role, _skill.skillBase.skillBasePropertys[i], i);
                // block is set only after the row has fired, so a Hit30 passive that loses the
                // roll leaves the hit unblocked.
                if (_skill.skillTiggerTypes[i] == SkillTiggerType.Hit30) (_role.characterInfo as RoleInfo).block = 1;
                // HP30 turns the whole skill off for later calls. Later triggers of the same skill
                // in this loop still run, because the flag is checked before the inner loop.
                if (_skill.skillTiggerTypes[i] == SkillTiggerType.HP30) _skill.passiveSkillCanUse = false;
            }
        }
    }

    /// <summary>
    /// During an attack the role plays its attack clip (model name + "_atk1"); a skill cast
    /// outside one (the shield, a revive) fires at once. Either way the role is handed back with
    /// lastType = OverBusy when done.
    /// </summary>
    public void PlayerUseSkill(Role _role, SkillInfo _skill)
    {
        ReleaseSkill(_role, _skill, _role.lastType == CharacterType.Attack ? AttackAnimName(_role, _skill) : null, () =>
        {
            _role.lastType = CharacterType.OverBusy;
        });
    }

    /// <summary>
    /// The monster plays its attack clip (n_atk_actID), fires, goes on cooldown and is handed back.
    /// </summary>
    public void MonsterUseSkill(CharacterBase _monster, SkillInfo _skill)
    {
        int animID = ((MonsterInfo)_monster.characterInfo).monsterData.n_atk_actID;
        // animID 0 means there is no clip, so the rows fire at once; otherwise the resource's name
        // is used as the clip name.
        ReleaseSkill(_monster, _skill, animID == 0 ? null : CoreStaticDataManager.instance.GetResourceById(animID).str_ResourceName, () =>
        {
            _monster.lastType = CharacterType.OverBusy;
        });
    }

    /// <summary>
    /// A pickup's skill applies at once to the role that took it.
    /// </summary>
    public void ItemUseSkill(Role _role, SkillInfo _skill)
    {
        // No cooldown, clip or release timing here, unlike ReleaseSkill; each row fires with its
        // own index.
        for (int i = 0; i < _skill.skillBase.skillBasePropertys.Length; i++)
        {
            UseSkillBase(_role, _skill.skillBase.skillBasePropertys[i], i);
        }
    }

    /// <summary>
    /// Sets the skill's cooldown to its full length and counts it down in scaled time to exactly 0.
    /// </summary>
    public IEnumerator SkillCDTimer(CharacterBase _character, SkillInfo _skill)
    {
        _skill.currentCD = _skill.skillCD;
        while (_skill.currentCD > 0)
        {
            yield return null;
            // The subtraction comes after the yield, so the frame that starts the cooldown does
            // not count. Any overshoot below zero is replaced by 0 on exit.
            _skill.currentCD -= Time.deltaTime;
        }
        _skill.currentCD = 0;
    }

    /// <summary>
    /// The active skill: the camera plays the close-up clip named by cameraId (a resource id) with
    /// the role held at the camera's target, then the role casts the skill. Refused while on
    /// cooldown or while another close-up runs.
    /// </summary>
    public IEnumerator UseCloseupSkill(Role _role, SkillInfo _skill, int cameraId)
    {
        // isUseSkill and CameraCtrl.isCloseUp both block a second close-up. The check and the set
        // happen before the first yield, so two calls in the same frame cannot both pass.
        if (isUseSkill || CameraCtrl.isCloseUp || !CanUseSkill(_role, _skill)) yield break;
        isUseSkill = true;
        _role.type = CharacterType.UseSkill;
        string cameraAnim = CoreStaticDataManager.instance.GetResourceById(cameraId).str_ResourceName;
        // yield return on the nested coroutine waits for the camera clip to finish. ReleaseSkill
        // runs from the camera's callback, and the role's type goes back to Run only in its
        // completion.
        yield return _role.mono.StartCoroutine(GameManager.instance.mainCamera.CloseupAnimPlay(cameraAnim, _role, () =>
        {
            ReleaseSkill(_role, _skill, AttackAnimName(_role, _skill), () =>
            {
                _role.lastType = CharacterType.OverBusy;
                _role.type = CharacterType.Run;
            });
        }));
        // Cleared once the camera coroutine has ended, not when the cast clip finishes.
        isUseSkill = false;
    }

    string AttackAnimName(Role _role, SkillInfo _skill)
    {
        // animIndex is added to the atk1 enum value and the result is printed, so index 0 gives
        // "<model name>_atk1" and higher indexes step to the following AnimationName values.
        return CoreStaticDataManager.instance.GetResourceById((_role.characterInfo as RoleInfo).roleStaticData.modId).str_ResourceName + "_" + (AnimationName.atk1 + _skill.animIndex);
    }

    /// <summary>
    /// Starts the cooldown and plays _animName at the skill's release speed. The properties fire at
    /// skillReleaseOpportunity / 10000 of the clip, or when it ends if that comes first; with no
    /// clip they fire at once. _onComplete runs when the clip ends.
    /// </summary>
    void ReleaseSkill(CharacterBase _character, SkillInfo _skill, string _animName, System.Action _onComplete)
    {
        // The cooldown starts before anything plays, so even an instant cast goes on cooldown.
        _character.mono.StartCoroutine(SkillCDTimer(_character, _skill));
        // released makes the rows fire once, whichever comes first: the timer below or the clip's
        // end callback.
        bool released = false;
        System.Action release = () =>
        {
            if (released) return;
            released = true;
            for (int i = 0; i < _skill.skillBase.skillBasePropertys.Length; i++)
            {
                UseSkillBase(_character, _skill.skillBase.skillBasePropertys[i], i);
            }
        };
        // A null name, or a clip that AnimPlayOnce refuses, fires and completes at once. The
        // short-circuit means AnimPlayOnce is never called without a name.
        if (_animName == null || !_character.animation.AnimPlayOnce(_animName, () => { release(); _onComplete(); }))
        {
            release();
            _onComplete();
            return;
        }
        AnimationState state = _character.animation.anim[_animName];
        state.speed = _skill.skillReleaseSpeed;
        // The delay is in real clip time. A 1.2 s clip at speed 2 lasts 0.6 s, and an opportunity
        // of 5000 fires at 0.3 s.
        _character.mono.StartCoroutine(TimerControl.Timer(new TimerControl(state.length / state.speed * _skill.skillReleaseOpportunity / 10000f), null, null, release));
    }

    void UseSkillBase(CharacterBase _character, StaticSkillProperty _property, int _index)
    {
        MethodInfo method;
        // A row whose n_skillType has no SkillBase method does nothing. Exceptions thrown inside
        // the method come back wrapped in TargetInvocationException.
        if (Skill.instance.SkillsBase.TryGetValue(_property.n_skillType, out method))
        {
            method.Invoke(Skill.instance, new object[] { _character, _property, _index });
        }
    }
}
