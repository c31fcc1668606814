/// <summary>
/// Star condition type of a story level (BattleScene N星条件类型). The numbers are the server's
/// GeneralConstant codes; 3 is GET_HIT, which only the server checks.
/// </summary>
public enum eStarCondition
{
    KillBossCount = 1,
    ReliveCount = 2,
    Score = 4,
    ComboCount = 5,
    BossKillTime = 6,
    KillNpc = 7,
    GetItem = 8,
}
