/*
 * Creates and destroys bullets through static helpers. InstanceBullte clones the Bullte prefab,
 * attaches a new Bullte, builds a trigger collider from the skill's range shape, parents an effect
 * under it and records monster bullets in monsterBulltes. The destroy methods clear isFire, unlist
 * the bullet and destroy its GameObject; DestroyBullte also detaches and releases the attached
 * effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class BullteManager
{
    /// <summary>
    /// Only bullets with a Monster owner are added here, and the destroy helpers remove them, so
    /// the list follows live monster bullets.
    /// </summary>
    public static List<Bullte> monsterBulltes = new List<Bullte>();

    /// <summary>
    /// 生成技能子弹
    /// </summary>
    /// <param name="_effectID">技能特效id</param>
    /// <param name="_fromCharacter">技能来源</param>
    /// <param name="_instancePos">提供生成位置</param>
    /// <param name="_skillProperty">技能配置</param>
    /// <returns></returns>
    public static BullteCtrl InstanceBullte(int _effectID, CharacterBase _fromCharacter, Vector3 _instancePos, StaticSkillProperty _skillProperty)
    {
        BullteCtrl bullte = GameObject.Instantiate(ResourcesManager.GetResoure<BullteCtrl>(ResourcesType.Skill, "Bullte"), _instancePos, Quaternion.identity) as BullteCtrl;
        bullte.bullte = new Bullte();
        bullte.bullte.skillProperty = _skillProperty;
        bullte.bullte.fromCharacter = _fromCharacter;
        bullte.bullte.bullteCtrl = bullte;
        // Rectangle range: parameter1 is width, parameter2 length along z and parameter3 height;
        // the box center sits half a length ahead, so length 4 gives center z 2 and covers z 0 to
        // 4.
        if (_skillProperty.e_rangeType == RangeType.Rectangle)
        {
            bullte.selfCollider = bullte.gameObject.AddComponent<BoxCollider>();
            // Disabled until the bullet fires, because Awake ran during Instantiate before this
            // collider existed.
            bullte.selfCollider.enabled = false;
            bullte.bullte.hitWidth = _skillProperty.n_rangeParameter1;
            (bullte.selfCollider as BoxCollider).center = new Vector3(0, 0, _skillProperty.n_rangeParameter2 / 2f);
            (bullte.selfCollider as BoxCollider).size = new Vector3(_skillProperty.n_rangeParameter1, _skillProperty.n_rangeParameter3, _skillProperty.n_rangeParameter2);
        }
        else if (_skillProperty.e_rangeType == RangeType.Circle)
        {
            bullte.selfCollider = bullte.gameObject.AddComponent<SphereCollider>();
            bullte.selfCollider.enabled = false;
            // Circle range: parameter1 is the radius, so hitWidth records the diameter.
            bullte.bullte.hitWidth = _skillProperty.n_rangeParameter1 * 2f;
            (bullte.selfCollider as SphereCollider).radius = _skillProperty.n_rangeParameter1;
        }
        // Any other range type adds no collider, and Fire then skips enabling one.
        if (bullte.selfCollider != null)
            bullte.selfCollider.isTrigger = true;
        bullte.gameObject.name = _effectID.ToString();
        // Effect id 0 means no effect; otherwise the effect sits at the bullet's origin under its
        // transform so it moves with it, and gets a back reference to the controller.
        if (_effectID != 0)
        {
            EffectCtrl effect = EffectManager.instance.GetEffect(_effectID);
            bullte.bullte.effect = effect;
            effect.thisT.parent = bullte.thisT;
            effect.thisT.localPosition = Vector3.zero;
            effect.bullteCtrl = bullte;
        }

        // An owner that is neither Role nor Monster keeps the default bullteFrom and is not
        // listed.
        if (_fromCharacter is Role)
        {
            bullte.bullte.bullteFrom = BullteFrom.Role;
        }
        else if (_fromCharacter is Monster)
        {
            bullte.bullte.bullteFrom = BullteFrom.Monster;
            monsterBulltes.Add(bullte.bullte);
        }
        return bullte;
    }

    public static BullteCtrl InstanceBullte(int _effectID, CharacterBase _fromCharacter, Vector3 _instancePos, StaticSkillProperty _skillProperty, Transform parent)
    {
        BullteCtrl bullte = InstanceBullte(_effectID, _fromCharacter, _instancePos, _skillProperty);
        bullte.thisT.parent = parent;
        bullte.thisT.position = _instancePos;
        return bullte;
    }

    public static void DestroyBullte(BullteCtrl _bullteCtrl)
    {
        if (_bullteCtrl == null) return;
        _bullteCtrl.bullte.isFire = false;
        if (_bullteCtrl.bullte.effect != null)
        {
            // The effect is detached before DestroySelf, so destroying the bullet object below
            // does not take the effect with it.
            _bullteCtrl.bullte.effect.thisT.parent = null;
            _bullteCtrl.bullte.effect.DestroySelf();
        }
        if (monsterBulltes.Contains(_bullteCtrl.bullte))
        {
            monsterBulltes.Remove(_bullteCtrl.bullte);
        }
        GameObject.Destroy(_bullteCtrl.thisT.gameObject);
    }

    /// <summary>
    /// Leaves the effect untouched, so an effect still parented under the bullet goes with its
    /// GameObject.
    /// </summary>
    public static void DestroyOnlyBullte(BullteCtrl _bullteCtrl)
    {
        _bullteCtrl.bullte.isFire = false;
        if (monsterBulltes.Contains(_bullteCtrl.bullte))
        {
            monsterBulltes.Remove(_bullteCtrl.bullte);
        }
        GameObject.Destroy(_bullteCtrl.thisT.gameObject);
    }

    public static void DestroyAllBullte()
    {
        // Finds every BullteCtrl in the scene, not only listed ones, then empties the list.
        BullteCtrl[] bulltes = GameObject.FindObjectsOfType<BullteCtrl>();
        for (int i = 0; i < bulltes.Length; i++)
        {
            DestroyBullte(bulltes[i]);
        }
        monsterBulltes.Clear();
    }

    public static void DestroyAllMonsterBullte()
    {
        BullteCtrl[] bulltes = GameObject.FindObjectsOfType<BullteCtrl>();
        for (int i = 0; i < bulltes.Length; i++)
        {
            // Filters on bullteFrom, so role bullets survive.
            if (bulltes[i].bullte.bullteFrom == BullteFrom.Monster)
                DestroyBullte(bulltes[i]);
        }
        monsterBulltes.Clear();
    }

}
