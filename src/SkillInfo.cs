/*
 * Turns the static data of one skill, looked up by id, into runtime values: cooldown, release
 * speed, release chance and trigger types, plus a current cooldown and a flag for passive use.
 */
using UnityEngine;

public class SkillInfo
{
    /// <summary>
    /// 技能数据缓存
    /// </summary>
    public readonly StaticSkillData skillBase;

    /// <summary>
    /// 技能释放类型
    /// </summary>
    public SkillTiggerType[] skillTiggerTypes;

    public bool passiveSkillCanUse;

    private float m_currentCD;

    /// <summary>
    /// 技能cd
    /// </summary>
    public readonly float skillCD;
    /// <summary>
    /// 技能释放速度
    /// </summary>
    public readonly float skillReleaseSpeed;
    /// <summary>
    /// 技能释放几率
    /// </summary>
    public readonly float skillReleaseOpportunity;

    public int animIndex;

    public SkillInfo(int skillID)
    {
        skillBase = CoreStaticDataManager.instance.GetSkillInfoByID(skillID);
        // With no data for the id, the constructor stops here, leaving passiveSkillCanUse false,
        // both cooldowns 0 and skillTiggerTypes null.
        if (skillBase == null)
            return;
        passiveSkillCanUse = true;
        // A nonzero stored cooldown below 10 is multiplied by 100 on the record itself, so 5
        // becomes 500 before the division by 1000.
        if (skillBase.s_skillCD < 10&&skillBase.s_skillCD!=0)
        {
            Debug.LogError("呆逼策划！！毫秒！毫秒！！！你麻痹哟~~~~" + skillBase.n_skillID);
            skillBase.s_skillCD *= 100;
        }
        skillCD = skillBase.s_skillCD/1000;
        currentCD = skillCD;
        // The stored speed is scaled by 1/10000, so 5000 gives 0.5.
        skillReleaseSpeed = skillBase.n_skillReleaseSpeed/10000f;
        skillReleaseOpportunity = skillBase.n_skillReleaseOpportunity;

        animIndex = 0;
        // One trigger type per base property, taking the first s_skillBaseCount entries.
        skillTiggerTypes =new SkillTiggerType[skillBase.s_skillBaseCount];
        for (int i = 0; i < skillTiggerTypes.Length; i++)
        {
            skillTiggerTypes[i] = skillBase.skillBasePropertys[i].e_tigerType;
        }
    }

    /// <summary>
    /// 当前CD时间
    /// </summary>
    public float currentCD
    {
        get { return m_currentCD; }
        set { m_currentCD = value; }
    }
}
