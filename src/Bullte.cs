/*
 * Holds the flight state of one bullet and decides how it moves once fired. Each fire method
 * enables the effect and collider, computes a per-frame step in targetDic and stores a move
 * delegate in bullteMoveEvent. The owning BullteCtrl calls that delegate from its Update while
 * isFire is true. LineMove translates by the fixed world step, while TargetMove eases toward
 * targetPos and destroys the bullet on arrival.
 */
using UnityEngine;

public class Bullte
{
    public delegate void BullteMoveEvent();

    public BullteCtrl bullteCtrl;
    public BullteFrom bullteFrom;
    public CharacterBase fromCharacter;
    public StaticSkillProperty skillProperty;
    //特效
    public EffectCtrl effect;
    //子弹是否发射
    public bool isFire;
    /// <summary>
    /// 延时伤害持续时间
    /// </summary>
    public float durationHitTime;
    public bool isThroughAttack;
    public Vector3 targetDic = Vector3.zero;
    public Vector3 targetPos = Vector3.zero;
    public float hitWidth;
    public float detalTime;
    public int persist;
    public BullteMoveEvent bullteMoveEvent;

    public void TargetAttackFire(Vector3 _targetPos)
    {
        targetPos = _targetPos;
        // A target closer than 1 unit gets no move delegate here; the bullet fires where it is.
        if (Vector3.Distance(bullteCtrl.transform.position, targetPos) < 1)
        {
            isFire = true;
            Fire();
            return;
        }
        bullteMoveEvent = TargetMove;
        Fire();
        isFire = true;
    }

    public void ThroughAttackFire(float _speed)
    {
        isThroughAttack = true;
        Fire();
        // Role bullets step along world +z and monster bullets along -z; speed is divided by 10000
        // to get the per-frame step, so speed 5000 moves 0.5 units a frame.
        targetDic = bullteFrom == BullteFrom.Role ? Vector3.forward : -Vector3.forward;
        targetDic = targetDic * _speed / 10000f;
        bullteCtrl.transform.localEulerAngles = Vector3.zero;
        // A zero speed sets no move delegate, so the bullet stays in place.
        if (targetDic != Vector3.zero)
        {
            bullteMoveEvent = LineMove;
        }
    }

    public void ThroughAttackFire(float _speed, Vector3 angle)
    {
        isThroughAttack = true;
        Fire();
        // Monster bullets are turned 180 degrees about y, so one angle setting is mirrored for
        // monsters.
        if (fromCharacter is Monster)
            angle += new Vector3(0, 180, 0);
        bullteCtrl.transform.localEulerAngles = angle;
        // Reading forward after the rotation gives the world direction of the angled shot.
        targetDic = bullteCtrl.transform.forward;
        targetDic = targetDic * _speed / 10000f;
        if (targetDic != Vector3.zero)
        {
            bullteMoveEvent = LineMove;
        }
    }

    /// <summary>
    /// Unlike the other fire methods this does not go through Fire, so no fire sound is played.
    /// </summary>
    public void TraceFire(float _speed)
    {
        if (effect != null)
        {
            effect.PlayEffect();
        }
        if (bullteCtrl.selfCollider != null)
        {
            bullteCtrl.selfCollider.enabled = true;
        }
        //携带者是否存在的验证
        if (fromCharacter == null) return;
        if (fromCharacter is Role)  //子弹是人物发射的
        {
            // Role shots aim at the first monster returned within range 50; with none, targetDic
            // keeps its earlier value, which is zero on a new bullet, so it does not move.
            System.Collections.Generic.List<Monster> monsters = Map.instance.GetTheMonsterInRange(50);
            if (monsters.Count > 0)
            {
                targetDic = Vector3.Normalize(
                monsters[0].thisT.position - fromCharacter.thisT.position);
            }
        }
        else if (fromCharacter is Monster)
        {
            // Monster shots look at role index 0 once at fire time; the direction is not updated
            // afterwards.
            bullteCtrl.transform.LookAt(GameManager.gameBase.GetRole(0).thisT);
            targetDic = bullteCtrl.transform.forward;
        }
        targetDic = targetDic * _speed / 10000f;
        isFire = true;
        bullteMoveEvent = LineMove;
    }

    public void NormalFire(float _speed, Vector3 angle)
    {
        if (fromCharacter is Monster)
            angle += new Vector3(0, 180, 0);

        bullteCtrl.transform.localEulerAngles = angle;
        // The base overload sets a local +z step; TransformDirection then turns it into world
        // space using the rotation set just above.
        NormalFire(_speed);
        targetDic = bullteCtrl.transform.TransformDirection(targetDic);
    }

    public void NormalFire(float _speed)
    {
        Fire();
        targetDic = Vector3.forward;
        targetDic = targetDic * _speed / 10000f;
        if (targetDic != Vector3.zero)
        {
            bullteMoveEvent = LineMove;
        }
    }

    public void DicFire(float _speed, Vector3 angle, Vector3 targetPos)
    {
        if (fromCharacter is Monster)
            angle += new Vector3(0, 180, 0);

        bullteCtrl.transform.localEulerAngles = angle;
        targetDic = bullteCtrl.transform.forward;
        targetDic = targetDic * _speed / 10000f;
        Vector3 normal = (targetPos - bullteCtrl.thisT.position).normalized;
        // Keeps the horizontal step of the angle but replaces y with 0.02 times the normalized
        // height difference, so a target straight below gives a y step of -0.02 per frame.
        targetDic = new Vector3(targetDic.x, normal.y * 0.02f, targetDic.z);

        if (targetDic != Vector3.zero)
        {
            bullteMoveEvent = LineMove;
        }
        Fire();
    }

    private void Fire()
    {
        if (effect != null)
        {
            effect.PlayEffect();
        }
        if (bullteCtrl.selfCollider != null)
        {
            bullteCtrl.selfCollider.enabled = true;
        }
        // Every Fire call plays the skill's base audio, so skillProperty must be set before
        // firing.
        SoundManager.instance.PlaySound(skillProperty.n_baseAudioID);
        isFire = true;
    }

    private void TargetMove()
    {
        // Lerp with factor deltaTime*10 covers a fixed share of the remaining gap each frame,
        // about 16% at 60 fps, so the bullet slows as it nears the target.
        bullteCtrl.transform.position = Vector3.Lerp(bullteCtrl.transform.position, targetPos, Time.deltaTime * 10f);
        if (Vector3.Distance(bullteCtrl.transform.position, targetPos) < 1f)
        {
            BullteManager.DestroyBullte(bullteCtrl);
        }
    }

    private void LineMove()
    {
        // targetDic is already a per-frame step, so travel speed follows frame rate rather than
        // deltaTime.
        bullteCtrl.transform.Translate(targetDic, Space.World);
    }
}
