/// <summary>
/// Holds one row of static item data, with each public field tagged by the column header it is
/// matched to; id alone also carries the key-column attribute.
/// </summary>
public class StaticItemData
{
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute("道具ID")]
    public int id;

    [ColumnMatachingAttribute("道具名称")]
    public string name;

    [ColumnMatachingAttribute("道具介绍")]
    public string description;

    [ColumnMatachingAttribute("道具类型")]
    public ushort itemType;

    [ColumnMatachingAttribute("道具出售价格")]
    public int price;

    [ColumnMatachingAttribute("道具品阶")]
    public byte rank;

    [ColumnMatachingAttribute("icon名称")]
    public uint iconID;

    /// <summary>
    /// Stored as a ushort, so the stack limit can only range from 0 to 65535.
    /// </summary>
    [ColumnMatachingAttribute("堆叠上限")]
    public ushort maxCount;
}
