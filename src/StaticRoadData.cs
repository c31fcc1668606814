using UnityEngine;

/// <summary>
/// Road segment by position: the id, a count, then that many generate entries of six cells each.
/// </summary>
public class StaticRoadData
{
    public int n_RoadID;
    public StaticGenerateInfo[] generateGroups;

    public StaticRoadData(DataRow _data)
    {
        n_RoadID = _data.Pull(n_RoadID);
        int count = _data.Pull(0);
        generateGroups = new StaticGenerateInfo[count];
        for (int i = 0; i < count; i++)
        {
            generateGroups[i] = new StaticGenerateInfo(_data);
        }
    }
}
