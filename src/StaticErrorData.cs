/// <summary>
///static_errorerror码表
///</summary>
public class StaticErrorData
{
    /// <summary>
    /// Codes are unsigned 16-bit, so a negative code in the table throws while parsing.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "ID" })]
    public ushort id;//error code,Presented in int16_t

    [ColumnMatachingAttribute(new string[] { "description" })]
    public string text;
}
