/// <summary>
/// Comparison operator for a condition check. None means no comparison is applied.
/// </summary>
public enum eOperation
{
    None,        //无
    More,       //大于
    MoreOrEqual,//大于等于
    Equal,      //等于
    Less,       //小于
    LessOrEqual,//小于等于
}
