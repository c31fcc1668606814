/*
 * Places and drives one QTE point on the path. SetQTEPoint, called from PathDatas.CreateTrigger,
 * stores a QTEInfo, fetches a monster from Map and parents it here, sets this object on the path
 * at pathProgress and the monster at pathProgress plus realOjectProgress, and sizes a box collider
 * for one of four layouts. When a collider enters, OnTriggerEnter adds a BehaviourPoint to a
 * mover's list, which PathMover then checks each frame. GetQTEInfo and SetTriggerPoint let the
 * editor read out and preview the same placement, and QTEInfo carries these values and parses them
 * from text.
 */
using UnityEngine;

/// <summary>
/// 一种简单的实现QTE触发点的方法 便于调试
/// 最后的实现方法应该是根据奔跑路径上的点来实现QTE触发点 而不是在场景中拖动QTE触发的信息
/// </summary>

using System;

public class QTETrigger : MonoBehaviour
{
    [HideInInspector]
    public QTEInfo qteInfo;

    private Transform _myTransform;
    /// <summary>
    /// Looks up transform on first access and reuses it afterwards.
    /// </summary>
    public Transform myTransform
    {
        get
        {
            if (_myTransform == null)
            {
                _myTransform = transform;
            }
            return _myTransform;
        }
    }

    public PathDatas pathDatas;
    public Transform triggerPoint;

    public float triggerRadius = 4;
    public QTEType qteType = QTEType.Click;
    public float qteTime = 1f;
    /// <summary>
    /// Both values are path percentages; realOjectProgress is how far past pathProgress the trigger
    /// point sits.
    /// </summary>
    public float pathProgress;
    public float realOjectProgress;
    public int triggerType;


    /// <summary>
    /// Without a GameManager the entering collider must carry a PathMover; with one, the point
    /// always goes to cornerMove whatever collider entered. The stored progress is the percentage
    /// sum.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (GameManager.instance == null)
        {
            other.GetComponent<PathMover>().behaviourPoints.Add(new BehaviourPoint()
            {
                progress = pathProgress + realOjectProgress,
                qteTrigger = this,
                hitObject = triggerPoint,
                point = triggerPoint.position,
                radius = this.triggerRadius,
                qteType = qteType
            });
        }
        else
        {
            GameManager.instance.cornerMove.behaviourPoints.Add(new BehaviourPoint()
            {
                progress = pathProgress + realOjectProgress,
                qteTrigger = this,
                hitObject = triggerPoint,
                point = triggerPoint.position,
                radius = this.triggerRadius,
                qteType = qteType
            });
        }
    }

    [ContextMenu("Set Trigger Point")]
    public void SetTriggerPoint()
    {
        if (pathDatas == null)
        {
            pathDatas = FindObjectOfType<PathDatas>();
        }
        if (pathDatas != null)
        {
            PlotPath plotPath = new PlotPath(pathDatas);
            // Sampling 0.01 percent further gives the heading; LookRotation of the first point
            // minus the second makes the trigger face back along the path.
            Vector3 triggerPoint_1 = plotPath.GetPosition((pathProgress + realOjectProgress) / 100f);
            Vector3 triggerPoint_2 = plotPath.GetPosition((pathProgress + realOjectProgress + 0.01f) / 100f);
            triggerPoint.position = triggerPoint_1;
            triggerPoint.rotation = Quaternion.LookRotation(triggerPoint_1 - triggerPoint_2);
        }
    }

    public QTEInfo GetQTEInfo()
    {
        return new QTEInfo()
        {
            triggerPoint = this.triggerPoint,
            pathProgress = this.pathProgress,
            realOjectProgress = this.realOjectProgress,
            triggerRadius = this.triggerRadius,
            qteTime = this.qteTime,
            qteType = qteType,
            triggerType = triggerType,
        };
    }

    /// <summary>
    /// True only for a fetched monster whose ID is 9001.
    /// </summary>
    public bool CanFly()
    {
        if (qteInfo != null && qteInfo.monsterCtrl != null)
        {
            if (qteInfo.monsterID == 9001)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The trigger is placed and its fields set only when Map returns a monster; otherwise qteInfo
    /// is stored and the object keeps its old position and collider.
    /// </summary>
    public void SetQTEPoint(PathDatas datas, QTEInfo qteInfo)
    {
        this.qteInfo = qteInfo;
        this.qteInfo.monsterCtrl = Map.instance.GetMonster(qteInfo.monsterID, true);
        if (this.qteInfo.monsterCtrl != null)
        {
            this.qteInfo.triggerPoint = this.qteInfo.monsterCtrl.thisTransform;
            // The monster becomes the trigger point and moves with this object.
            this.qteInfo.monsterCtrl.thisTransform.parent = myTransform;
        }

        if (datas != null && qteInfo.monsterCtrl != null)
        {
            this.triggerPoint = qteInfo.triggerPoint;
            this.triggerRadius = qteInfo.triggerRadius;
            this.qteType = qteInfo.qteType;
            this.qteTime = qteInfo.qteTime;
            this.triggerType = qteInfo.triggerType;
            this.pathProgress = qteInfo.pathProgress;
            this.realOjectProgress = qteInfo.realOjectProgress;
            this.pathDatas = datas;
            PlotPath plotPath = new PlotPath(pathDatas);
            Vector3 selfPoint_1 = plotPath.GetPosition((pathProgress) / 100f);
            Vector3 selfPoint_2 = plotPath.GetPosition((pathProgress + 0.01f) / 100f);
            myTransform.position = selfPoint_1;
            // This object faces forward along the path, so the box collider's local X below is
            // lateral to the path.
            myTransform.rotation = Quaternion.LookRotation(selfPoint_2 - selfPoint_1);

            if (this.triggerPoint != null)
            {
                var box = GetComponent<BoxCollider>();
                if (box == null)
                {
                    box = gameObject.AddComponent<BoxCollider>();
                }
                Vector3 triggerPoint_1 = plotPath.GetPosition((pathProgress + realOjectProgress) / 100f);
                Vector3 triggerPoint_2 = plotPath.GetPosition((pathProgress + realOjectProgress + 0.01f) / 100f);
                Vector3 dir = triggerPoint_2 - triggerPoint_1;
                dir = dir.normalized * 2f;
                // Layouts: 0 is a wide box across all lanes at the path point; 1, 2 and 3 are
                // narrow boxes at the left lane, the centre and the right lane. Values outside
                // 0..3 are clamped.
                triggerType = Mathf.Clamp(triggerType, 0, 3);
                if (triggerType == 0)
                {
                    triggerPoint.position = triggerPoint_1;
                    box.center = Vector3.zero;
                    box.size = new Vector3(7, 5, 2);
                }
                else if (triggerType == 1)
                {
                    // dir has length 2, equal to X_Radius, so the point to the left lands in the
                    // same lane as the box offset.
                    Vector3 v1 = Quaternion.Euler(0, -90, 0) * dir + triggerPoint_1;
                    triggerPoint.position = v1;
                    box.center = new Vector3(-PathMover.X_Radius, 0, 0);
                    box.size = new Vector3(1.5f, 5, 2);
                }
                else if (triggerType == 2)
                {
                    triggerPoint.position = triggerPoint_1;
                    box.center = new Vector3(0, 0, 0);
                    box.size = new Vector3(1.5f, 5, 2);
                }
                else if (triggerType == 3)
                {
                    Vector3 v1 = Quaternion.Euler(0, 90, 0) * dir + triggerPoint_1;
                    triggerPoint.position = v1;
                    box.center = new Vector3(PathMover.X_Radius, 0, 0);
                    box.size = new Vector3(1.5f, 5, 2);
                }

                // The trigger point faces against the direction of travel.
                triggerPoint.rotation = Quaternion.LookRotation(triggerPoint_1 - triggerPoint_2);
            }
        }
    }
}

[Serializable]
public class QTEInfo
{
    /// <summary>
    /// 触发点  一般需要绑定到对应QTE物品的位置上
    /// </summary>
    public Transform triggerPoint;

    /// <summary>
    /// Not parsed; SetQTEPoint fills it from Map.
    /// </summary>
    public MonsterCtrl monsterCtrl;

    /// <summary>
    /// 要触发的怪物ID
    /// </summary>
    public int monsterID;

    public float triggerRadius = 1;

    /// <summary>
    /// 要触发的QTE类型
    /// </summary>
    public QTEType qteType = QTEType.Click;

    /// <summary>
    /// 要触发的QTE的时间
    /// </summary>
    public float qteTime = 1f;

    public float pathProgress;

    public float realOjectProgress;

    /// <summary>
    /// 触发区域类型
    /// </summary>
    public int triggerType;


    public QTEInfo()
    {

    }

    /// <summary>
    /// Field order is monsterID|triggerRadius|qteType|qteTime|pathProgress|realOjectProgress, with
    /// an optional seventh triggerType; qteType is the enum's integer value. Fewer than six fields
    /// throws, and triggerType stays 0 when absent.
    /// </summary>
    public QTEInfo(string _infoData)
    {
        string[] datas = _infoData.Split('|');
        monsterID = Convert.ToInt32(datas[0]);
        triggerRadius = Convert.ToSingle(datas[1], System.Globalization.CultureInfo.InvariantCulture);
        qteType = (QTEType)Convert.ToInt32(datas[2]);
        qteTime = Convert.ToSingle(datas[3], System.Globalization.CultureInfo.InvariantCulture);
        pathProgress = Convert.ToSingle(datas[4], System.Globalization.CultureInfo.InvariantCulture);
        realOjectProgress = Convert.ToSingle(datas[5], System.Globalization.CultureInfo.InvariantCulture);

        if (datas.Length > 6)
        {
            triggerType = Convert.ToInt32(datas[6]);
        }
    }
}
