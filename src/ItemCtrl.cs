/*
 * Per-frame pickup logic: after the game starts, a non-QTE item past the map's alert range is
 * destroyed, and an uncollected item is taken by magnet when the first role is near. A role
 * touching the item is handed to TriggerEvent.
 */
using UnityEngine;

/// <summary>
/// 道具控制
/// </summary>
public class ItemCtrl : MonoBehaviour
{
    public Item item;

    public int itemId;

    public bool isGet;

    public bool IsQteItem = false;

    private void Update()
    {
        if (!MainGameBase.GameStart) return;
        if (item == null || item.thisT == null) return;
        if (!IsQteItem && Map.instance.IsOverAlertRangeByPos(item, -10f))
        {
            Map.instance.DestoryItem(this);
        }

        if (isGet) return;

        if (item.itemInfo.itemType == PropType.TransferGate) return;

        if ((GameManager.gameBase.GetRole(0).characterInfo as RoleInfo).magnet)
        {
            // Near means under 10 units ahead in z and within 10 in x; an item at z 108 with the
            // role at z 100 gives 8, so it is taken.
            if (item.thisT.position.z - GameManager.gameBase.GetRole(0).thisT.position.z < 10
                && Mathf.Abs(item.thisT.position.x - GameManager.gameBase.GetRole(0).thisT.position.x) < 10)
            {
                isGet = true;
                ItemEvent.instance.GetProp(gameObject, GameManager.gameBase.GetRole(0).roleCtrl, this);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<RoleCtrl>() == null) return;

        TriggerEvent.instance.EnterTiggerEevent(gameObject, other.gameObject, itemId);
    }
}
