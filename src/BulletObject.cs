/*
 * Defines a two-value object kind enum and a plain struct holding progress, QTE and explosion
 * data.
 */
using UnityEngine;

public enum BullteObjectType
{
    Normal,
    Anim
}

public struct BehaviourPoint
{
    public float progress;
    public QTETrigger qteTrigger;
    public Transform hitObject;
    public Vector3 point;//在父类坐标空间爆炸时的原点
    public float radius;//爆炸范围
    public QTEType qteType;
}
