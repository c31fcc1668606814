/*
 * Reads a QTE group from a row: the id, a count, and then count cells. Each cell is passed whole
 * as one string to a QTEInfo constructor.
 */
using UnityEngine;

public class StaticQTEData
{
    public int qte_ID;
    public int qte_Count;
    public QTEInfo[] qteTrigger_Data;

    public StaticQTEData(DataRow data)
    {
        qte_ID = data.Pull(qte_ID);
        qte_Count = data.Pull(qte_Count);
        qteTrigger_Data = new QTEInfo[qte_Count];
        for (int i = 0; i < qte_Count; ++i)
        {
            // Each QTEInfo gets exactly one cell, so its text cannot contain a tab, which would
            // split it across two cells.
            qteTrigger_Data[i] = new QTEInfo(data.Pull());
        }
    }
}
