/*
 * Lazily created singleton that turns trigger contacts into damage or item pickups. The bullte
 * overload removes non-piercing bullets, then applies the skill's hit effect with the shooter's
 * computed attack. The monster overload applies the monster's _attack. EnterTiggerEevent passes
 * layer-9 objects touching an ItemCtrl to ItemEvent.GetProp.
 */
using UnityEngine;

/// <summary>
/// Trigger event.
/// </summary>
public class TriggerEvent
{
    #region 静态实例
    /// <summary>
    /// The m_ instance.
    /// </summary>
    private static TriggerEvent m_Instance = null;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static  TriggerEvent instance
    {
        get{ 
            if (m_Instance == null)
            {
                m_Instance = new TriggerEvent();
            }
            return m_Instance;
        }
    }
    #endregion

    #region tigger enter

    public void TiggerEnter(BullteCtrl _bullteCtrl, CharacterBase _character)
	{
		if (_bullteCtrl == null) {
			Debug.LogWarning("bullte is null...");
			return;
		}
		// Only bullets without isThroughAttack are removed. Through-attack bullets stay and can
		// hit further characters.
		if (!_bullteCtrl.bullte.isThroughAttack) {
            BullteManager.DestroyBullte(_bullteCtrl);
		}
        StaticSkillProperty skillPro = _bullteCtrl.bullte.skillProperty;
        NumericalType type;
        // GetAttack fills type through its out parameter, and that type is passed to Hit with the
        // value.
        _character.Hit(skillPro.n_baseHitEffectID, _bullteCtrl.bullte.fromCharacter.characterInfo.GetAttack(out type, skillPro), type);
    }

	
	public void TiggerEnter(MonsterCtrl _monsterCtrl,CharacterBase _character)
	{
        // Uses monsterInfo._attack, whereas corner-run contact in ParkourCtrl uses
        // GetColliderAttack.
        _character.Hit(12901, _monsterCtrl.monster.monsterInfo._attack, NumericalType.Attack);
    }
    #endregion

    #region tigger stay

    public void MonsterTiggerStayEvent(Bullte _bullte, Monster _monster)
    {
        if (_bullte == null)
        {
            return;
        }
        if (_bullte == null)
        {
            return;
        }

    }
    #endregion

	public void EnterTiggerEevent (GameObject tiggerObj ,GameObject obj ,int _id)
	{
		// Only objects on layer 9 are handled, and such an object is expected to carry a RoleCtrl
		// for the pickup.
		if (obj.layer != 9)
		{
			return;
		}
		ItemCtrl itemCtrl = tiggerObj.GetComponent<ItemCtrl> ();
		if (itemCtrl == null) {
			return;
		}
		ItemEvent.instance.GetProp (tiggerObj, obj.GetComponent<RoleCtrl>(),itemCtrl);
	}
}
