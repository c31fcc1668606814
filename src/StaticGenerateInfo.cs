using UnityEngine;

/// <summary>
/// One thing a road segment spawns: its type, the NPC or prop id (0 = skip), the offset, the time
/// and the lowest difficulty it appears at, taking six cells.
/// </summary>
public class StaticGenerateInfo
{
    public GenerateObjType e_type;
    public int n_generateObjID;
    public float f_delX;
    public float f_delY;
    public float f_time;
    public int u_diffcuty;

    public StaticGenerateInfo(DataRow _data)
    {
        e_type = (GenerateObjType)_data.Pull(e_type);
        n_generateObjID = _data.Pull(n_generateObjID);
        f_delX = _data.Pull(f_delX);
        f_delY = _data.Pull(f_delY);
        f_time = _data.Pull(f_time);
        u_diffcuty = _data.Pull(u_diffcuty);
    }
}
