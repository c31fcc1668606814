/*
 * Reads one road part from a row: the id, a road type enum, a monster id, a special monster count,
 * and then that many special monster ids.
 */
using UnityEngine;

public class StaticGenerateOnePart
{
    public int ID;
    public eRoadType Type;
    public int MonsterId;
    public int SpecialMonsterCount;
    public int[] SpecialMonsterId;

    public StaticGenerateOnePart(DataRow _data)
    {
        ID = _data.Pull(ID);
        Type = (eRoadType)_data.Pull(Type);
        MonsterId = _data.Pull(MonsterId);
        SpecialMonsterCount = _data.Pull(SpecialMonsterCount);
        SpecialMonsterId = new int[SpecialMonsterCount];
        // Zero leaves SpecialMonsterId empty, and a negative count throws when the array is
        // allocated.
        for (int i = 0; i < SpecialMonsterCount; ++i)
        {
            SpecialMonsterId[i] = _data.Pull(SpecialMonsterId[i]);
        }
    }

    /// <summary>
    /// The parameterless constructor leaves every field at its default: zeros, the enum's zero
    /// value and a null array.
    /// </summary>
    public StaticGenerateOnePart() { }
}
