/*
 * Turns a Monster's type into behaviour coroutines started once per state change on its
 * controller. RunningAI acts only while lastType is OverBusy or type is Dead; each case compares
 * lastType with the new state, records it, and starts the matching action, so later calls do
 * nothing until lastType is set back to OverBusy. MonsterBehav maps the table's NpcBehaviour
 * values to moves, idling or attacks, and its Move_back and Move2center cases reset lastType or
 * type themselves to drive the next step.
 */
using UnityEngine;

public class MonsterAI :AIBase
{
    /// <summary>
    /// Set when Move2center first starts; later Move2center requests only reset lastType to
    /// OverBusy, which reopens RunningAI's gate.
    /// </summary>
    bool isMove2Center = false;
    public Monster monster;

    /// <summary>
    /// monster and the base class's character refer to the same object.
    /// </summary>
    public MonsterAI(Monster _monster)
    {
        this.monster = _monster;
        this.character = _monster;
    }

    public virtual void RunningAI()
    {
        // Gate: with lastType holding a live state and type not Dead, the whole switch is skipped.
        if (monster.lastType == CharacterType.OverBusy || monster.type == CharacterType.Dead)
        {
            switch (character.type)
            {
                // InMap compares against and records OutMap, then runs the alert behaviour, so it
                // does not repeat while lastType stays OutMap.
                case CharacterType.InMap:
                    if (monster.lastType == CharacterType.OutMap)
                    { 
                    
                    }
                    else
                    {
                        monster.lastType = CharacterType.OutMap;
                        MonsterBehav((NpcBehaviour)(character as Monster).monsterInfo.monsterData.npcBehaviour_alert);
                    }
                    break;
                case CharacterType.Run:
                    if (monster.lastType == CharacterType.Run)
                    { 
                    
                    }
                    else
                    {
                        monster.lastType = CharacterType.Run;
                        // Run starts the admission behaviour from the table, not the alert one.
                        MonsterBehav((NpcBehaviour)(character as Monster).monsterInfo.monsterData.npcBehaviour_admission);
                    }
                    break;
                case CharacterType.Alert:
                    if (monster.lastType == CharacterType.Alert)
                    { 
                    
                    }
                    else
                    {
                        monster.lastType = CharacterType.Alert;
                        MonsterBehav((NpcBehaviour)(character as Monster).monsterInfo.monsterData.npcBehaviour_alert);
                    }
                    break;
                case CharacterType.Attack:
                    if (monster.lastType == CharacterType.Attack)
                    { 
                    
                    }
                    else
                    {
                        monster.lastType = CharacterType.Attack;
                        monster.mono.StartCoroutine(Attack());
                    }
                    break;
                case CharacterType.OutMap:
                    if (monster.lastType == CharacterType.OutMap)
                    {

                    }
                    else
                    {
                        monster.lastType = CharacterType.OutMap;
                        monster.mono.StartCoroutine(MonsterOutMap());
                    }
                    break;
                case CharacterType.Dead:
                    if (monster.lastType == CharacterType.Dead)
                    {

                    }
                    else
                    {
                        // lastType is set to Dead before Dead() runs, so a repeated Dead state
                        // never calls it twice.
                        monster.lastType = CharacterType.Dead;
                        monster.Dead();
                    }
                    break;
                default:
                    break;
            }
        }
    }


    /// <summary>
    /// Behav 怪物行为.
    /// </summary>
    /// <param name="_behav">Behav.</param>
    public virtual void MonsterBehav(NpcBehaviour _behav)
    {
        switch (_behav)
        {
            case NpcBehaviour.Move2charater:
                monster.mono.StartCoroutine(Move(character, GameManager.instance.playerParent.position, 0.3f));
                break;
            case NpcBehaviour.Move2charaterFast:
                monster.mono.StartCoroutine(Move(character, GameManager.instance.playerParent.position, 0.4f));
                break;
            case NpcBehaviour.Move_Z:

                break;
            case NpcBehaviour.Move_back:
                // The first two Move_back calls each move n_Param01 along z, with n_Param02 *
                // 0.0001 as the last Move argument (5000 gives 0.5); the third switches type to
                // OutMap, reopens the gate and resets the count.
                if (monster.outMapCount == 2)
                {
                    monster.type = CharacterType.OutMap;
                    monster.lastType = CharacterType.OverBusy;
                    monster.outMapCount = 0;
                    break;
                }
                monster.mono.StartCoroutine(Move(character, new Vector3(character.thisT.position.x,
                    character.thisT.position.y,
                    character.thisT.position.z + monster.monsterInfo.monsterData.n_Param01),
                    monster.monsterInfo.monsterData.n_Param02 * 0.0001f));
                monster.outMapCount++;
                break;
            case NpcBehaviour.Move_Atk_Back:
                // isAtkMove, set before the coroutine starts, keeps a second attack-back move from
                // starting while the first is pending.
                if (!isAtkMove)
                {
                    isAtkMove = true;
                    monster.mono.StartCoroutine(AtkMove(character, new Vector3(character.thisT.position.x,
                        character.thisT.position.y,
                        character.thisT.position.z + monster.monsterInfo.monsterData.n_Param01),
                        monster.monsterInfo.monsterData.n_Param02 * 0.0001f));
                }
                break;
            case NpcBehaviour.Move2center:
                if (isMove2Center)
                {
                    monster.lastType = CharacterType.OverBusy;
                    return;
                }
                // The target keeps the current y and z and sets x to 0.
                monster.mono.StartCoroutine(Move2Center(character, new Vector3(0,
                    character.thisT.position.y,
                    character.thisT.position.z),
                    0.5f
                    ));
                isMove2Center = true;
                break;
            case NpcBehaviour.PlayAdmissionAni:

                break;
            case NpcBehaviour.Stand:
                monster.mono.StartCoroutine(Idle());
                break;
            case NpcBehaviour.Attack:
                monster.mono.StartCoroutine(Attack());
                break;
            default:
                // Logs any NpcBehaviour value this switch has no case for.
                Debug.Log("怪物行为枚举我没写全？？？！！！  :  " + _behav);
                break;
        }
    }

    

}
