/// <summary>
/// One day of a sign-in round; the key is the row id, rows are grouped by round in file order.
/// </summary>
public class StaticSignInData
{
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute("id")]
    public int id;

    [ColumnMatachingAttribute("round")]
    public int round;

    [ColumnMatachingAttribute("startDate")]
    public string startDate;

    [ColumnMatachingAttribute("endDate")]
    public string endDate;

    /// <summary>
    /// Reward type: 1 coin, 2 energy can, 3 power, 4 item, 5 hero (itemId is then a role id).
    /// </summary>
    [ColumnMatachingAttribute("type")]
    public int type;

    [ColumnMatachingAttribute("itemId")]
    public int itemId;

    [ColumnMatachingAttribute("count")]
    public int count;

    [ColumnMatachingAttribute("vipLevel")]
    public int vipLevel;

    [ColumnMatachingAttribute("vipMultipe")]
    public int vipMultipe;
}
