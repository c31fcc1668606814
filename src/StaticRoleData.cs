/// <summary>
/// One hero at one star: stats, skills, and the resource, animation and audio ids it uses.
/// </summary>
public class StaticRoleData
{
    /// <summary>
    /// The role id is the key; each star of a hero is its own row.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute("id")]
    public int id;
    [ColumnMatachingAttribute("name")]
    public string name;
    [ColumnMatachingAttribute("description")]
    public string description;
    [ColumnMatachingAttribute("star")]
    public int star;

    /// <summary>
    /// The role id of the next star (0 at star 5).
    /// </summary>
    [ColumnMatachingAttribute("nextStar_RoleId")]
    public int nextStar_RoleId;
    [ColumnMatachingAttribute("basicAtk")]
    public int basicAtk;
    [ColumnMatachingAttribute("AtkGrowth")]
    public int AtkGrowth;
    [ColumnMatachingAttribute("basicHP")]
    public int basicHP;
    [ColumnMatachingAttribute("HPGrowth")]
    public int HPGrowth;
    [ColumnMatachingAttribute("critRate")]
    public int critRate;
    [ColumnMatachingAttribute("basicSkill")]
    public int basicSkill;
    [ColumnMatachingAttribute("activeSkill")]
    public int activeSkill;
    [ColumnMatachingAttribute("assistBattleSkill")]
    public int assistBattleSkill;
    [ColumnMatachingAttribute("mulSkill01")]
    public int mulSkill01;
    [ColumnMatachingAttribute("mulSkill02")]
    public int mulSkill02;
    [ColumnMatachingAttribute("mulSkill03")]
    public int mulSkill03;
    [ColumnMatachingAttribute("activeSkillCameraId")]
    public int activeSkillCameraId;

    /// <summary>
    /// Resource ids: model, icons, animation clips.
    /// </summary>
    [ColumnMatachingAttribute("modId")]
    public int modId;
    [ColumnMatachingAttribute("iconId")]
    public int iconId;
    [ColumnMatachingAttribute("SignIcon")]
    public int SignIcon;
    [ColumnMatachingAttribute("idleActId")]
    public int idleActId;
    [ColumnMatachingAttribute("runActId")]
    public int runActId;
    [ColumnMatachingAttribute("gethitActId")]
    public int gethitActId;
    [ColumnMatachingAttribute("deadId")]
    public int deadId;
    [ColumnMatachingAttribute("winActID")]
    public int winActID;
    [ColumnMatachingAttribute("qteAttack")]
    public int qteAttack;
    [ColumnMatachingAttribute("qteJump")]
    public int qteJump;
    [ColumnMatachingAttribute("qteRolling")]
    public int qteRolling;
    [ColumnMatachingAttribute("sceneIntoACTID")]
    public int sceneIntoACTID;
    [ColumnMatachingAttribute("clickACTID")]
    public int clickACTID;

    /// <summary>
    /// Audio ids.
    /// </summary>
    [ColumnMatachingAttribute("intoAudioID")]
    public int intoAudioID;
    [ColumnMatachingAttribute("reinforcementsIntoAudioID")]
    public int reinforcementsIntoAudioID;

    /// <summary>
    /// Description ids (0 = none).
    /// </summary>
    [ColumnMatachingAttribute("descriptionId01")]
    public int descriptionId01;
    [ColumnMatachingAttribute("descriptionId02")]
    public int descriptionId02;
}
