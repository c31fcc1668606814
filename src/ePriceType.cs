/// <summary>
/// Currency a price is paid in. None is the default zero value.
/// </summary>
public enum ePriceType
{
    None,
    EnergyCan,//活力罐子
    Coin,//金币
}
