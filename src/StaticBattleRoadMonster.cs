/*
 * Reads a monster entry from a row: the id, a count, and then exactly that many monster part ids,
 * in order.
 */
using UnityEngine;

public class StaticBattleRoadMonster
{
    public int Id;
    public int MonsterCount;
    public int[] MonsterPart;

    public StaticBattleRoadMonster(DataRow _data)
    {
        Id = _data.Pull(Id);
        MonsterCount = _data.Pull(MonsterCount);
        MonsterPart = new int[MonsterCount];
        // A negative count makes the array allocation throw OverflowException, and zero leaves
        // MonsterPart empty.
        for (int i = 0; i < MonsterCount; i++)
        {
            MonsterPart[i] = _data.Pull(MonsterPart[i]);
        }
    }
}
