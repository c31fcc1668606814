/// <summary>
/// One hero of the recruit store: the hero, two prices and up to three tasks to finish first
/// (0 = none).
/// </summary>
public class StaticRoleStoreData
{
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute("id")]
    public int id;

    [ColumnMatachingAttribute("roleId")]
    public int roleId;

    [ColumnMatachingAttribute("priceType1")]
    public int priceType1;

    [ColumnMatachingAttribute("price1")]
    public int price1;

    [ColumnMatachingAttribute("priceType2")]
    public int priceType2;

    [ColumnMatachingAttribute("price2")]
    public int price2;

    [ColumnMatachingAttribute("preTaskId1")]
    public int preTaskId1;

    [ColumnMatachingAttribute("preTaskId2")]
    public int preTaskId2;

    [ColumnMatachingAttribute("preTaskId3")]
    public int preTaskId3;
}
