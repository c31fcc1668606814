/*
 * Builds a monster's stats from its static NPC data, scaling hp, attack and collider attack by the
 * current difficulty.
 */
using UnityEngine;

public class MonsterInfo : CharacterBase.CharacterInfo
{
	public readonly StaticNpcData monsterData;
	public bool isBoss = false;
	public bool isSpecialMonster = false;

	public byte runRange;
	public byte alertRange;
	public byte atkRange;

	public float MonsterRotate;
	public MonsterInfo (int id)
	{
        monsterData = CoreStaticDataManager.instance.GetNpcByID(id);
		id = monsterData.n_NpcID;
		// npcType 3 marks a boss.
		if(monsterData.npcType == 3)
		{
			isBoss = true;
		}
		max_hp = monsterData.n_hp_0 + monsterData.n_hp_1 + monsterData.n_hp_2 + monsterData.n_hp_3 + monsterData.n_hp_4;
		// Scale is 1 + coefficient × (difficulty − 1)². Hp parts summing to 1000, coefficient 0.1
		// and difficulty 3 give 1000 × 1.4 = 1400; difficulty 1 leaves it unscaled.
		max_hp = (int)(max_hp * (1 + monsterData.hp_Coefficient * ((GameManager.gameBase.DegreeofDifficulty - 1) * (GameManager.gameBase.DegreeofDifficulty - 1))));
		_hp = max_hp;
		_attack = System.Convert.ToInt32(monsterData.n_atk);
		_attack = (int)(_attack * (1 + monsterData.atk_Coefficient * ((GameManager.gameBase.DegreeofDifficulty - 1) * (GameManager.gameBase.DegreeofDifficulty - 1))));
		runRange = monsterData.b_admissionRange;
		alertRange = monsterData.b_alertRange;
		atkRange = monsterData.b_atkRange;
		MonsterRotate = monsterData.rotate;
	}
	
	public int GetPoint ()
	{
		return monsterData.n_killScore;
	}
	
	public int GetColliderAttack
	{
		get
		{
			int _attackValue =  System.Convert.ToInt32(monsterData.n_atk);
			// Same squared difficulty scaling, using trigger_Coefficient.
			_attackValue = (int)(monsterData.n_atk * (1 + monsterData.trigger_Coefficient * ((GameManager.gameBase.DegreeofDifficulty - 1) * (GameManager.gameBase.DegreeofDifficulty - 1))));
			return _attackValue;
		}
	}
}
