/*
 * Reads a QTE prop group from a row: the group id, a count, and then count cells. Each cell is
 * passed whole to a QTEPropInfo constructor.
 */
using UnityEngine;

public class StaticQTEPropData
{
    public int qtePropGroup_ID;
    public int qteProp_Count;
    public QTEPropInfo[] qteTrigger_Data;

    public StaticQTEPropData(DataRow data)
    {
        qtePropGroup_ID = data.Pull(qtePropGroup_ID);
        qteProp_Count = data.Pull(qteProp_Count);
        qteTrigger_Data = new QTEPropInfo[qteProp_Count];
        for (int i = 0; i < qteProp_Count; ++i)
        {
            // Each cell is one string, so the text cannot contain a tab. The array name matches
            // the one in StaticQTEData, but it holds QTEPropInfo.
            qteTrigger_Data[i] = new QTEPropInfo(data.Pull());
        }
    }
}
