/// <summary>
/// One VIP level: the endless-run bonus rates (in ten-thousandths) and the make-up sign-ins
/// allowed.
/// </summary>
public class StaticVipData
{
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute("level")]
    public int level;

    [ColumnMatachingAttribute("expPercent")]
    public int expPercent;

    [ColumnMatachingAttribute("goldPercent")]
    public int goldPercent;

    [ColumnMatachingAttribute("addNumber")]
    public int addNumber;

    /// <summary>
    /// What vip/getInfos sends (the client's Vipinfo): the money (tenths of a yuan) this level
    /// needs, its perks and its one-time gift.
    /// </summary>
    [ColumnMatachingAttribute("experience")]
    public int experience;
    [ColumnMatachingAttribute("powerLimitAdd")]
    public int powerLimitAdd;
    [ColumnMatachingAttribute("reliveCost")]
    public int reliveCost;
    [ColumnMatachingAttribute("roleId")]
    public int roleId;
    [ColumnMatachingAttribute("energyBottle")]
    public int energyBottle;
    [ColumnMatachingAttribute("gold")]
    public int gold;
    [ColumnMatachingAttribute("materialId1")]
    public int materialId1;
    [ColumnMatachingAttribute("materialNum1")]
    public int materialNum1;
    [ColumnMatachingAttribute("materialId2")]
    public int materialId2;
    [ColumnMatachingAttribute("materialNum2")]
    public int materialNum2;
    [ColumnMatachingAttribute("materialId3")]
    public int materialId3;
    [ColumnMatachingAttribute("materialNum3")]
    public int materialNum3;

    public int getAddNumber()
    {
        return addNumber;
    }
}
