/*
 * Drives a monster's movement, facing and skill use as Unity coroutines that all act on the one
 * CharacterBase in character. Move, AtkMove and Move2Center step the transform toward a point once
 * per fixed update, and stop when the character dies or leaves its allowed states. Attack,
 * Attack02 and Idle first turn the monster to its configured yaw through RotateMonster, then cast
 * a ready skill or finish. Many paths end by setting lastType to OverBusy, the value CharacterBase
 * starts with. ReadyInMap hides the monster, MonsterInMap reveals it, and MonsterOutMap walks it
 * away and destroys it.
 */
using UnityEngine;
using System.Collections;


public class AIBase
{
    
    /// <summary>
    /// Must be assigned before any method here runs, since every coroutine reads its transform,
    /// animation and info, and casts the info to MonsterInfo.
    /// </summary>
    public CharacterBase character;
    public bool isMonsterMove = false;
    public bool breakRest = false;
    public bool isIdle = false;
    /// <summary>
    /// RotateMonster sets this and every movement step clears it, so after any move the next
    /// Attack, Attack02, Idle or Move2Center turns the monster back to its configured yaw.
    /// </summary>
    public bool isRotate = false;
    public bool isAtkMove = false;

    /// <summary>
    /// Each step covers Time.deltaTime * 15 * _speed units, so deltaTime 0.02 and _speed 8 give 2.4
    /// units a step. The walk ends within 0.1 units of the target.
    /// </summary>
    public IEnumerator Move(CharacterBase _current, Vector3 _TarPos, float _speed)
    {
        Vector3 targetPoint = _TarPos;
        character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);


        while (Vector3.Distance(_current.thisT.position, targetPoint) > 0.1f)
        {
            // While the AI switch is on, the loop only waits, so the monster freezes in place and
            // the coroutine does not end.
            if (!GameManager.gameBase.bCloseMonsterAI)
            {
                float speed = Time.deltaTime * 15f * _speed;
                // On death the coroutine returns at once and skips the closing animation call.
                if (_current.type == CharacterType.Dead || _current.lastType == CharacterType.Dead)
                {
                    character.lastType = CharacterType.OverBusy;
                    yield break;
                }

                // Leaving Run, Alert or OutMap only breaks the loop, so the closing lines below
                // still run.
                if (character.type != CharacterType.Run && character.type != CharacterType.Alert && character.type != CharacterType.OutMap)
                {
                    break;
                }
                _current.thisT.LookAt(targetPoint);
                isRotate = false;
                _current.thisT.position = Vector3.MoveTowards(_current.thisT.position, targetPoint, speed);
            }
            yield return new WaitForFixedUpdate();
        }
        character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
        character.lastType = CharacterType.OverBusy;
    }

    /// <summary>
    /// Like Move, but it never turns the monster and starts a new Attack02 coroutine on every step,
    /// so a skill is cast as soon as one is off cooldown. Arrival, or breaking out of the loop,
    /// sets type to OutMap.
    /// </summary>
    public IEnumerator AtkMove(CharacterBase _current, Vector3 _TarPos, float _speed)
    {
        Vector3 targetPoint = _TarPos;
        while (Vector3.Distance(_current.thisT.position, targetPoint) > 0.1f)
        {
            if (!GameManager.gameBase.bCloseMonsterAI)
            {
                float speed = Time.deltaTime * 15f * _speed;

                if (_current.type == CharacterType.Dead || _current.lastType == CharacterType.Dead)
                {
                    yield break;
                }
                if (character.type == CharacterType.OutMap)
                {
                    character.lastType = CharacterType.OverBusy;
                    yield break;
                }
                if (character.type != CharacterType.Run && character.type != CharacterType.Alert )
                {
                    break;
                }
                // The run loop is restarted only when nothing is playing, so an animation already
                // running is not cut off.
                if(!character.animation.anim.isPlaying)
                {
                    character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1f, WrapMode.Loop);
                }
                _current.mono.StartCoroutine(Attack02());
                _current.thisT.position = Vector3.MoveTowards(_current.thisT.position, targetPoint, speed);
            }
            yield return new WaitForFixedUpdate();
        }
        character.type = CharacterType.OutMap;
        character.lastType = CharacterType.OverBusy;
    }

    /// <summary>
    /// Unlike Move, the step length is fixed from the first frame's deltaTime, and turning the AI
    /// off ends the coroutine instead of pausing it. After arrival the monster turns to its
    /// configured yaw.
    /// </summary>
    public IEnumerator Move2Center(CharacterBase _current, Vector3 pos, float _speed)
    {
        float speed = Time.deltaTime * 15f * _speed;
        Vector3 targetPoint = pos;
        while (Vector3.Distance(_current.thisT.position, targetPoint) > 0.1f)
        {
            if (GameManager.gameBase.bCloseMonsterAI)
            {
                character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
                character.lastType = CharacterType.OverBusy;
                yield break;
            }
            if (_current.type == CharacterType.Dead || _current.lastType == CharacterType.Dead)
            {
                yield break;
            }
            _current.thisT.LookAt(targetPoint);
            isRotate = false;
            _current.thisT.position = Vector3.MoveTowards(_current.thisT.position, targetPoint, speed);
            yield return new WaitForFixedUpdate();
            
        }
        if (!isRotate)
        {
            yield return character.mono.StartCoroutine(RotateMonster());
        }
        character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
        character.lastType = CharacterType.OverBusy;
    }

    /// <summary>
    /// Scans skills from the last index down and casts the first one whose currentCD is 0, then
    /// exits. For each skill still on cooldown it sets lastType to OverBusy and starts the run
    /// animation once, guarded by isMonsterMove. If the list is empty, or the last skill is ready
    /// at once, lastType is left as it was.
    /// </summary>
    public virtual IEnumerator Attack()
    {
        if (!isRotate)
        {
            yield return character.mono.StartCoroutine(RotateMonster());
        }

        for (int i = character.characterInfo.skills.Count - 1; i >= 0; i--)
        {
            if (GameManager.gameBase.bCloseMonsterAI)
            {
                character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
                character.lastType = CharacterType.OverBusy;
                yield break;
            }
            if (character.characterInfo.skills[i].currentCD == 0)
            {
                isMonsterMove = false;
                SkillManager.instance.MonsterUseSkill(character, character.characterInfo.skills[i]);
                yield break;
            }
            else
            {
                if(!isMonsterMove)
                {
                    isMonsterMove = true;
                    character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
                }
               
            }
            character.lastType = CharacterType.OverBusy;
        }
    }
    /// <summary>
    /// Same scan as Attack, but without the run animation, isMonsterMove or lastType. Each call
    /// casts one ready skill or does nothing.
    /// </summary>
    public virtual IEnumerator Attack02()
    {
        if (!isRotate)
        {
            yield return character.mono.StartCoroutine(RotateMonster());
        }

        for (int i = character.characterInfo.skills.Count - 1; i >= 0; i--)
        {
            if (GameManager.gameBase.bCloseMonsterAI)
            {
                character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
                character.lastType = CharacterType.OverBusy;
                yield break;
            }
            if (character.characterInfo.skills[i].currentCD == 0)
            {
                SkillManager.instance.MonsterUseSkill(character, character.characterInfo.skills[i]);
                yield break;
            }
        }
    }

    public virtual IEnumerator Idle()
    {
        if (!isRotate)
        {
            yield return character.mono.StartCoroutine(RotateMonster());
        }
        character.lastType = CharacterType.OverBusy;
    }

    /// <summary>
    /// Turns about the Y axis at 800 degrees per second of scaled time, then snaps to
    /// MonsterRotate. From y 0 to 90 with deltaTime 0.02, six steps of 16 degrees reach 96, and the
    /// angle is then set to 90. Angles are compared as plain eulerAngles numbers, so from 350 to a
    /// target of 10 it steps downward.
    /// </summary>
    public IEnumerator RotateMonster()
    {
        isRotate = true;
        float _tarY = (character as Monster).monsterInfo.MonsterRotate;
        // X and Z are kept from the start, so only the yaw changes.
        float x = character.thisT.eulerAngles.x;
        float z = character.thisT.eulerAngles.z;
        float y = character.thisT.eulerAngles.y;
        if (_tarY > y)
        {
            while (_tarY > y)
            {
                if (GameManager.gameBase.bCloseMonsterAI)
                {
                    character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
                    character.lastType = CharacterType.OverBusy;
                    yield break;
                }
                if (character.type == CharacterType.Dead || character.lastType == CharacterType.Dead)
                {
                    yield break;
                }
                y += Time.deltaTime * 800;
                character.thisT.eulerAngles = new Vector3(x, y, z);
                yield return new WaitForFixedUpdate();
            }
            y = _tarY;
            character.thisT.eulerAngles = new Vector3(x, y, z);
        }
        else
        {
            while (_tarY < y)
            {
                if (GameManager.gameBase.bCloseMonsterAI)
                {
                    character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
                    character.lastType = CharacterType.OverBusy;
                    yield break;
                }
                if (character.type == CharacterType.Dead || character.lastType == CharacterType.Dead)
                {
                    yield break;
                }
                y -= Time.deltaTime * 800;
                character.thisT.eulerAngles = new Vector3(x, y, z);
                yield return new WaitForFixedUpdate();
            }
            y = _tarY;
            character.thisT.eulerAngles = new Vector3(x, y, z);
        }

    }

    /// <summary>
    /// The monster is removed from Map first and walked at speed 8 through Move. It is destroyed
    /// once Move returns, whether it arrived or stopped early.
    /// </summary>
    public IEnumerator MonsterOutMap()
    {
        Vector3 _delPos = Vector3.zero;
        // Moves 100 units along the player's forward axis, using z when it outweighs x.
        if (Mathf.Abs(GameManager.instance.playerParent.forward.x) < Mathf.Abs(GameManager.instance.playerParent.forward.z))
        {
            // A player forward of (0.6, 0, 0.8) gives an offset of (0, 0, 80).
            _delPos = new Vector3(0, 0, 100 * GameManager.instance.playerParent.forward.z);
        }
        else
        {
            _delPos = new Vector3(100 * GameManager.instance.playerParent.forward.x, 0, 0);
        }
        Map.instance.RemoveMonster(character as Monster);
        yield return character.mono.StartCoroutine(Move(character, character.thisT.position + _delPos, 8));
        Map.instance.DestoryMonster(character.mono as MonsterCtrl);
    }

    /// <summary>
    /// With inMapActId 0 the monster is shown and its collider enabled at once. Otherwise the skin,
    /// isInMap and collider are switched on only in the entrance animation's completion callback,
    /// where one particular NPC ID also opens chat 7.
    /// </summary>
    public void MonsterInMap()
    {
        if (((MonsterInfo)character.characterInfo).monsterData.inMapActId == 0)
        {
            (character as Monster).isInMap = true;
            if (((MonsterCtrl)character.mono).SkinObj != null)
            {
                ((MonsterCtrl)character.mono).SkinObj.SetActive(true);
            }
            character.collider.enabled = true;
            return;
        }
        character.animation.AnimPlayOnce(((MonsterInfo)character.characterInfo).monsterData.inMapActId, () =>
        {
            if (((MonsterCtrl)character.mono).SkinObj != null)
            {
                ((MonsterCtrl)character.mono).SkinObj.SetActive(true);
            }
            (character as Monster).isInMap = true;
            character.collider.enabled = true;
            if(((MonsterInfo)character.characterInfo).monsterData.n_NpcID==1109)
            {
                ChatManager.instance.ShowChat(7,null);
            }
        });
    }

    /// <summary>
    /// Switches off the collider and skin that MonsterInMap later switches on. Without an entrance
    /// animation it loops the run animation; otherwise it plays the entrance clip, found by
    /// resource name, for about 0.01 seconds and stops it.
    /// </summary>
    public void ReadyInMap()
    {
        character.collider.enabled = false;
        if (((MonsterCtrl)character.mono).SkinObj != null)
        {
            ((MonsterCtrl)character.mono).SkinObj.SetActive(false);
        }
        if (((MonsterInfo)character.characterInfo).monsterData.inMapActId == 0)
        {
            character.animation.AnimPlay(((MonsterInfo)character.characterInfo).monsterData.n_run_actID, 1, WrapMode.Loop);
            return;
        }
       
        string _animName = 
            CoreStaticDataManager.instance.GetResourceById(((MonsterInfo)character.characterInfo).monsterData.inMapActId).str_ResourceName;
        character.mono.StartCoroutine(character.animation.AnimPlayPartial(_animName));
    }
}
