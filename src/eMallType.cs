/// <summary>
/// Kinds of mall item, from None at zero to Bonus at eight.
/// </summary>
public enum eMallType
{
    None,
    Coin,
    Power,
    Energy,
    Item,
    RMB,
    Buff,
    Gift,
    Bonus,
}
