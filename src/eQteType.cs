/// <summary>
/// QTE input kinds: none, a click, or one of four directions.
/// </summary>
public enum eQteType
{
    none,
    click,
    up,
    down,
    left,
    right,
}
