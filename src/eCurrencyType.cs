/// <summary>
/// Currency kinds, with None at zero and Max one past Diamond, the last.
/// </summary>
public enum eCurrencyType
{
    eCurrencyType_None,
    eCurrencyType_Money,    //金币
    eCurrencyType_Diamond,  //钻石
    eCurrencyType_Max
}
