/// <summary>
/// Kinds of game number: none, HP, coin or score.
/// </summary>
public enum eGameNumType
{
    None,
    HP,
    Coin,
    Score,
}
