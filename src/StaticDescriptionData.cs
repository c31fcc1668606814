/// <summary>
///Static_Description描述表
///</summary>
public class StaticDescriptionData
{
    /// <summary>
    /// This int key maps to the text in description. The header here is upper-case ID, while
    /// several other tables use id.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "ID" })]
    public int id;

    [ColumnMatachingAttribute(new string[] { "内容" })]
    public string description;
}
