/// <summary>
/// Icon category for display. None is the default zero value.
/// </summary>
public enum eIconType
{
    None,
    Role,
    Item,
    Materials,
    Coin,//金币
    EnergyCan,//活力罐子

}
