/*
 * Builds a pickup from its ItemCtrl: loads the prop data by id, adds that prop's single skill, and
 * switches the object's collider on.
 */
using UnityEngine;

public class Item : NoCharacterBase
{
    public ItemInfo itemInfo;
    public ItemCtrl itemCtrl;

    public Item(int _id, ItemCtrl _itemCtrl)
    {
        itemInfo = new ItemInfo(_id);
        itemCtrl = _itemCtrl;
        thisT = _itemCtrl.transform;
        itemInfo.skills.Add(new SkillInfo(itemInfo.propData.n_SkillID));
        collider = _itemCtrl.GetComponent<Collider>();
        collider.enabled = true;
    }
}
