/// <summary>
/// Mall view kinds, with None at zero followed by five views.
/// </summary>
public enum eMallViewType
{
    None,
    Recharge,
    Coin,
    Energy,
    Buff,
    Gift,
}
