/*
 * Fetches a prop's static record by id and copies out its name, type and effect time.
 */
using UnityEngine;

public class ItemInfo : ObjectBase.ObjectInfo
{
    public readonly StaticPropData propData;
    public string itemName;
    public float effectTime;
    public PropType itemType;

    public ItemInfo(int _id)
    {
        propData = CoreStaticDataManager.instance.GetPropByID(_id);

        itemName = propData.str_PropName;
        // Float division, so 2500 gives 2.5.
        effectTime = (float)propData.n_TimeInfo / 1000;

        itemType = (PropType)propData.e_PropType;
    }
}
