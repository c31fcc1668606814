/*
 * Reads one road map row from a DataRow in column order: the id, a count, and then exactly that
 * many road ids.
 */
using UnityEngine;

public class StaticBattleRoadMap
{
    public int Id;
    public int RoadCount;
    public int[] RoadId;

    public StaticBattleRoadMap(DataRow _data)
    {
        Id = _data.Pull(Id);
        RoadCount = _data.Pull(RoadCount);
        RoadId = new int[RoadCount];
        for(int i= 0;i < RoadCount;i++)
        {
            // Passing Id only picks the int overload, and each road id comes from the next cell,
            // not from Id.
            RoadId[i] = _data.Pull(Id);
        }
    }
}
