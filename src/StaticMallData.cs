/// <summary>
///static_mall商城静态表
///</summary>
public class StaticMallData
{
    /// <summary>
    /// This is the row key. The header names it the product ID.
    /// </summary>
    [ColumnKeyMatachingAttribute]
    [ColumnMatachingAttribute(new string[] { "商品ID" })]
    public int id;//id

    /// <summary>
    /// Price type and price are separate ints, and the class does not limit which price types are
    /// allowed.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "商品价格类型" })]
    public int priceType;//商品价格类型

    [ColumnMatachingAttribute(new string[] { "商品价格" })]
    public int price;//商品价格

    /// <summary>
    /// Six item slots follow. Each slot is a type, a numbered parameter and a lettered parameter,
    /// from 1/a through 6/f.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "物品类型1" })]
    public int objectType1;//物品类型1

    [ColumnMatachingAttribute(new string[] { "参数1" })]
    public int parameter1;//参数1

    [ColumnMatachingAttribute(new string[] { "参数a" })]
    public int parameterA;//参数a

    /// <summary>
    /// Slot 2 has type, parameter2 and parameterB; slots 3 to 6 keep the same three-column order.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "物品类型2" })]
    public int objectType2;//物品类型2

    [ColumnMatachingAttribute(new string[] { "参数2" })]
    public int parameter2;//参数2

    [ColumnMatachingAttribute(new string[] { "参数b" })]
    public int parameterB;//参数b

    [ColumnMatachingAttribute(new string[] { "物品类型3" })]
    public int objectType3;//物品类型3

    [ColumnMatachingAttribute(new string[] { "参数3" })]
    public int parameter3;//参数3

    [ColumnMatachingAttribute(new string[] { "参数c" })]
    public int parameterC;//参数c

    [ColumnMatachingAttribute(new string[] { "物品类型4" })]
    public int objectType4;//物品类型4

    [ColumnMatachingAttribute(new string[] { "参数4" })]
    public int parameter4;//参数4

    [ColumnMatachingAttribute(new string[] { "参数d" })]
    public int parameterD;//参数d

    /// <summary>
    /// Slots 5 and 6 are separate fields like the rest. No array or count says how many slots a
    /// product actually uses.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "物品类型5" })]
    public int objectType5;//物品类型5

    [ColumnMatachingAttribute(new string[] { "参数5" })]
    public int parameter5;//参数5

    [ColumnMatachingAttribute(new string[] { "参数e" })]
    public int parameterE;//参数e

    [ColumnMatachingAttribute(new string[] { "物品类型6" })]
    public int objectType6;//物品类型6

    [ColumnMatachingAttribute(new string[] { "参数6" })]
    public int parameter6;//参数6

    [ColumnMatachingAttribute(new string[] { "参数f" })]
    public int parameterF;//参数f

    /// <summary>
    /// This product type is separate from the six per-slot object types above.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "商品类型" })]
    public int itemType;//商品类型

    /// <summary>
    /// These are the daily and permanent purchase limits. The class defines no value that means
    /// unlimited.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "每日购买上限" })]
    public int daliyLimit;//每日购买上限

    [ColumnMatachingAttribute(new string[] { "永久购买上限" })]
    public int persistenceLimit;//永久购买上限

    /// <summary>
    /// The icon is an int, so it holds a number rather than a resource name.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "IconID" })]
    public int iconId;//IconID

    //一下是增加的字段
    [ColumnMatachingAttribute(new string[] { "标题" })]
    public int descriptionId01;//标题

    /// <summary>
    /// The title above and this description are ints, so they hold numbers rather than text.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "描述" })]
    public int descriptionId02;//描述

    /// <summary>
    /// The pack icon is also an int, and it is the last column in the record.
    /// </summary>
    [ColumnMatachingAttribute(new string[] { "礼包icon" })]
    public int packIcon;//礼包icon

}
