/*
 * Lazily created singleton that carries out a pickup: it records the star-condition progress and
 * turns off the collider. A transfer gate's skill is then used at once; any other prop flies to
 * the role, and on arrival its skill is used and it is removed from the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具事件
/// </summary>
public class ItemEvent
{
    private static ItemEvent m_instance;

    public static ItemEvent instance { get { return m_instance ?? (m_instance = new ItemEvent()); } }

    public void GetProp(GameObject m_propObj, RoleCtrl roleCtrl, ItemCtrl _item)
    {
        GameManager.gameBase.StarDataChange(eStarCondition.GetItem, _item.itemId);

        // Turning the collider off first keeps the trigger from firing again while the prop is in
        // flight.
        _item.item.collider.enabled = false;

        if (_item.item.itemInfo.itemType == PropType.TransferGate)
        {
            SkillManager.instance.ItemUseSkill(roleCtrl.m_Role, _item.item.itemInfo.skills[0]);
            _item.item.collider.enabled = false;
            return;
        }

        if (_item != null && _item.gameObject.activeSelf)
            _item.StartCoroutine(PropFly2Character(m_propObj, roleCtrl, _item));
    }

    private IEnumerator PropFly2Character(GameObject _obj, RoleCtrl _roleCtrl, ItemCtrl _item)
    {
        float _speed = 50;

        // Moves 50 units per second until within 1 unit of the role, about 1.7 units a frame at 30
        // fps.
        while (Vector3.Distance(_obj.transform.position, _roleCtrl.myTransform.position) > 1f)
        {

            if (_obj == null || _obj.transform == null)
            {
                yield break;
            }

            _obj.transform.position = Vector3.MoveTowards(_obj.transform.position, _roleCtrl.myTransform.position, _speed * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }
        // Skill 0 is the one Item added from the prop data.
        SkillManager.instance.ItemUseSkill(_roleCtrl.m_Role, _item.item.itemInfo.skills[0]);
        Map.instance.DestoryItem(_item);
    }
}
