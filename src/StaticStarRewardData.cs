/// <summary>
/// A reward for a star total (starNumber 0 = the novice reward): up to five rewards, each a type
/// (eMallType), an id and a number.
/// </summary>
public class StaticStarRewardData
{
    /// <summary>
    /// id is the only field here that also carries ColumnKeyMatachingAttribute; every field is read
    /// from the column of its own name.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute("id")]
    public int id;

    /// <summary>
    /// A plain int, so nothing in this class keeps star totals unique or in order across rows.
    /// </summary>
    [ColumnMatachingAttribute("starNumber")]
    public int starNumber;

    /// <summary>
    /// Held as an int, not as text.
    /// </summary>
    [ColumnMatachingAttribute("description")]
    public int description;

    /// <summary>
    /// Reward slots 1 to 5 follow, each three columns: type, id and number. They are separate
    /// fields, not an array, so code handling every slot must name each one.
    /// </summary>
    [ColumnMatachingAttribute("reward1Type")]
    public int reward1Type;
    [ColumnMatachingAttribute("reward1Id")]
    public int reward1Id;
    [ColumnMatachingAttribute("reward1Number")]
    public int reward1Number;

    [ColumnMatachingAttribute("reward2Type")]
    public int reward2Type;
    [ColumnMatachingAttribute("reward2Id")]
    public int reward2Id;
    [ColumnMatachingAttribute("reward2Number")]
    public int reward2Number;

    [ColumnMatachingAttribute("reward3Type")]
    public int reward3Type;
    [ColumnMatachingAttribute("reward3Id")]
    public int reward3Id;
    [ColumnMatachingAttribute("reward3Number")]
    public int reward3Number;

    [ColumnMatachingAttribute("reward4Type")]
    public int reward4Type;
    [ColumnMatachingAttribute("reward4Id")]
    public int reward4Id;
    [ColumnMatachingAttribute("reward4Number")]
    public int reward4Number;

    /// <summary>
    /// The fifth slot is the last; this class has no columns for a sixth reward.
    /// </summary>
    [ColumnMatachingAttribute("reward5Type")]
    public int reward5Type;
    [ColumnMatachingAttribute("reward5Id")]
    public int reward5Id;
    [ColumnMatachingAttribute("reward5Number")]
    public int reward5Number;
}
