using UnityEngine;
using System;

public abstract class CharacterBase : ObjectBase
{
    public abstract class CharacterInfo : ObjectBase.ObjectInfo
    {

        // 角色自身 

        /// <summary>
        /// 角色的id 包括所有的角色id
        /// </summary>
        public int ID;
        /// <summary>
        /// 血量 * 1000
        /// </summary>
        public float _hp;
        /// <summary>
        /// 角色最大血量 * 1000
        /// </summary>
        public int max_hp;
        

        /// <summary>
        /// 攻击力
        /// </summary>
        public int _attack;
        /// <summary>
        /// 角色最大攻击力
        /// </summary>
        public int max_Attack;


        /// <summary>
        /// 恢复内力
        /// </summary>
        public uint recoverPower;
        public int max_RecoverPower;

        /// <summary>
        /// 暴击几率
        /// </summary>
        public int _critRate;
        /// <summary>
        /// 角色最大暴击几率
        /// </summary>
        public int max_CritRate;

        /// <summary>
        /// 暴击力
        /// </summary>
        public int _critlDamage;
        /// <summary>
        /// 角色最大暴击力
        /// </summary>
        public int max_CritDamage;

        /// <summary>
        /// 角色闪避几率
        /// </summary>
        public int _dodge;
        /// <summary>
        /// 角色最大闪避几率
        /// </summary>
        public int max_Dodge;
      

        /// <summary>
        /// 是否有护盾
        /// </summary>
        public bool IsShield;

        /// <summary>
        /// 角色格挡数
        /// </summary>
        public float block;


        /// <summary>
        /// 更新HP值
        /// </summary>
        /// <param name="value">正数 表示 加血 /负数 表示 掉血</param>
        /// <returns>true 表示 存活 false 表示 阵亡</returns>
        public virtual bool UpdateHP(int value)
        {
            // Going to 0 or below is not clamped; the caller treats false as death.
            _hp += value;

            if (_hp <= 0)
            {
                return false;
            }

            if (_hp > max_hp)
            {
                _hp = max_hp;
            }
            return true;
        }
        //是否暴击
        public virtual bool isCritical()
        {
            // Crit rate is in units of 1/10000; example: 2500 = 25%.
            int i = UnityEngine.Random.Range(0, 10000);
            if (i < _critRate)
            {
                //暴击
                return true;
            }
            //不暴击
            return false;
        }
        public virtual int GetAttack(out NumericalType type, StaticSkillProperty _skillProperty)
        {
            int _attackRange = 0;
            _attackRange = _attack;
            if (_skillProperty.e_baseValueType == SkillBaseValueType.FixedValue)
            {
                _attackRange += _skillProperty.n_baseValue;
            }
            else if (_skillProperty.e_baseValueType == SkillBaseValueType.Percentage)
            {
                // n_baseValue is in units of 1/10000; for example 5000 adds half the attack.
                _attackRange += _attackRange * _skillProperty.n_baseValue / 10000;
            }
            if (isCritical())
            {
                type = NumericalType.Critical;
                // A crit multiplies the value computed above, skill bonus included; example:
                // attack 200 and crit damage 15000 give 300.
                _attackRange = _attackRange * _critlDamage / 10000;
            }
            else
            {
                type = NumericalType.Attack;
            }

            return _attackRange;
        }
    }

    public CharacterBase()
    {
        // Starts OverBusy, the same state the AI coroutines set when they finish.
        lastType = CharacterType.OverBusy;
        type = CharacterType.OverBusy;
    }

    public CharacterInfo characterInfo;
    public CharacterType lastType = CharacterType.OverBusy;
    public CharacterType type;
    public AnimationCtrl animation;
    public Collider collider;
    public Transform[] skillTParents;
    public bool animIgorneTime = false;

    public MonoBehaviour mono;
    public virtual void UpdateType() { }

    public virtual void CharacterPause() { }
    /// <summary>
    /// 效果值显示
    /// </summary>
    public virtual void Hit(int effectID, int value, NumericalType nt) { }
    public float shieldTime = 0;

}
