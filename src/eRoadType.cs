/// <summary>
/// Direction a map road tile faces. None is the default zero value.
/// </summary>
public enum eRoadRotation
{
    None,
    Up,
    Down,
    Left,
    Right,
}

/// <summary>
/// Content of a map road tile. None is the default zero value.
/// </summary>
public enum eRoadType
{
    None,
    EndlessMonster,         //普通怪物
    Item,                   //物品奖励
    Boss,                   //boss
    Empty,                  //空白
    Reward,                 //翻牌
    BattleMonster,          //必打怪
    TransferGate,           //传送门
    NBMonster,
}
