/*
 * Reads a drop group row: the id, a ushort count, and then count DropItem entries. Each entry
 * takes four cells in order from the same DataRow: item id, difficulty, item count and rate.
 */
using UnityEngine;

public class StaticDropGroupData
{
    public int id;
    public ushort count;
    public DropItem[] dropLst;

    public StaticDropGroupData(DataRow _data)
    {
        id = _data.Pull(id);
        // The count is a ushort, so a negative or too-large cell throws before the array is made.
        count = _data.Pull(count);
        dropLst = new DropItem[count];
        for(int i = 0; i < count;i++)
        {
            dropLst[i] = new DropItem(_data);
        }
    }
}

public class DropItem
{
    public int itemId;
    public ushort diffculty;
    public ushort itemCount;
    public int rate;

    public DropItem(DataRow _data)
    {
        itemId = _data.Pull(itemId);
        // A cell outside the ushort range, such as 70000, makes Convert.ToUInt16 throw
        // OverflowException.
        diffculty = _data.Pull(diffculty);
        itemCount = _data.Pull(itemCount);
        rate = _data.Pull(rate);
    }
}
