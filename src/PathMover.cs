/*
 * Moves an object along a PathDatas path at a fixed speed while handling lateral lane shifts and
 * QTE behaviour points. StartMove builds a PlotPath, and UpdateMove must be called by an outside
 * owner every frame. Move asks PlotPath.Plot for the next point, turns the object to face it and
 * fires PathCompleted when the path runs out. The role's local X eases toward targetX set by
 * MoveToLeft and MoveToRight. Behaviour points added by QTETrigger are checked for tutorial
 * prompts by distance and removed once path progress passes theirs, while PlotPath tracks the
 * segment index and the distance covered inside it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class PathMover : MonoBehaviour
{
    public Transform myTransform;
    public Transform childTransformParent;
    public PlotPath plotPath;
    public bool moving;
    private Vector3 targetP1;

    /// <summary>
    /// Lateral offset the role eases toward; the move methods keep it within minX..maxX.
    /// </summary>
    public float targetX;

    public delegate void JumpDelegate(BehaviourPoint point);
    public delegate void AttackDelegate(BehaviourPoint point);
    public delegate void GlideDelegate(BehaviourPoint point);
    public delegate void HurtDelegate(BehaviourPoint point);
    public delegate void PathCompletedDelegate();


    public JumpDelegate Jump;
    public AttackDelegate Attack;
    public GlideDelegate Glide;
    public HurtDelegate Hurt;
    public PathCompletedDelegate PathCompleted;

    /// <summary>
    /// Half-width of the lane range; QTETrigger uses the same value to offset its side trigger
    /// boxes.
    /// </summary>
    public const float X_Radius = 2;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float speed = 20f;

    /// <summary>
    /// 行为的点
    /// </summary>
    public List<BehaviourPoint> behaviourPoints = new List<BehaviourPoint>();

    /// <summary>
    /// Starts a fresh PlotPath at index 0 with the lane centred. Pause and Resume keep the current
    /// PlotPath, Stop discards it; UpdateMove tests moving first, so after Stop it never reads the
    /// null plotPath.
    /// </summary>
    public void StartMove(PathDatas _pathData)
    {
        plotPath = new PlotPath(_pathData);
        moving = true;
        targetX = 0;
    }

    public void Pause()
    {
        moving = false;
    }

    public void Resume()
    {
        moving = true;
    }

    public void Stop()
    {
        moving = false;
        plotPath = null;
    }

    private float minX = -X_Radius;
    private float maxX = X_Radius;

    /// <summary>
    /// Lateral speed in units per second used with MoveTowards.
    /// </summary>
    private float mSpeed = 20;

    /// <summary>
    /// At most one guide is shown per call, because each branch returns after triggering its guide.
    /// </summary>
    public void CheckTutorial(BehaviourPoint behaviourPoint)
    {
        //下滑引导
        if (!Guidance.instance.QteSlideDownGuide && behaviourPoint.qteType == QTEType.Down)
        {
            Guidance.instance.GuideQteSlideDown();
            return;
        }

        //上滑引导
        if (!Guidance.instance.QteSlideUpGuide && behaviourPoint.qteType == QTEType.Up)
        {
            Guidance.instance.GuideQteSlideUp();
            return;
        }

        //点击引导
        if (!Guidance.instance.QteClickGuide && behaviourPoint.qteType == QTEType.Click)
        {
            Guidance.instance.GuideToQteClick();
            return;
        }

        //左滑引导
        if (!Guidance.instance.QteSlideLeftGuide && behaviourPoint.qteType == QTEType.Left)
        {
            Guidance.instance.GuideQteSlideLeft();
            return;
        }

        //右滑引导
        if (!Guidance.instance.QteSlideRightGuide && behaviourPoint.qteType == QTEType.Right)
        {
            Guidance.instance.GuideQteSlideRight();
            return;
        }
    }

    /// <summary>
    /// True while any of the five guides has not yet been shown; UpdateMove uses it to skip the
    /// tutorial distance test once all are done.
    /// </summary>
    public bool HasTutorial()
    {
        return !Guidance.instance.QteSlideDownGuide || !Guidance.instance.QteSlideUpGuide || !Guidance.instance.QteClickGuide || !Guidance.instance.QteSlideLeftGuide || !Guidance.instance.QteSlideRightGuide;
    }

    /// <summary>
    /// Each call shifts one full X_Radius. From 0 a left move gives -2, a second left gives -4
    /// which clamps to -2, and a right from -2 gives 0.
    /// </summary>
    public void MoveToLeft()
    { 
        targetX += minX;
        targetX = Mathf.Clamp(targetX, minX, maxX);
    }

    public void MoveToRight()
    {
        targetX += maxX;
        targetX = Mathf.Clamp(targetX, minX, maxX);
    }

    public void UpdateMove()
    {
        if (moving && !plotPath.completed)
        {
            //时间如果为0直接返回
            if (Time.deltaTime == 0) return;

            Move();

            // Only X of the role's local position is driven; Y and Z are set to zero whenever X is
            // moved.
            float x = GameManager.gameBase.GetRole(0).thisT.localPosition.x;
            if (x != targetX)
            {
                GameManager.gameBase.GetRole(0).thisT.localPosition = new Vector3(Mathf.MoveTowards(x, targetX, mSpeed * Time.deltaTime), 0, 0);
            }

            for (int i = 0; i < behaviourPoints.Count; i++)
            {
                float dis = (behaviourPoints[i].point - myTransform.position).sqrMagnitude;

                if (HasTutorial())
                {
                    // Squared distance is compared with the squared radius widened by 1.6.
                    // Example: radius 4 gives a reach of 6.4, compared as 40.96.
                    if (dis <= behaviourPoints[i].radius * behaviourPoints[i].radius * 1.6f * 1.6f)
                    {
                        CheckTutorial(behaviourPoints[i]);
                    }
                }

                // A point whose progress is behind the path's totalProgress is removed, and
                // setting i to Count ends the loop, so at most one point is removed per frame.
                if (behaviourPoints[i].progress - plotPath.totalProgress < 0)
                {
                    behaviourPoints.RemoveAt(i);
                    i = behaviourPoints.Count;
                }
            }
        }
    }

    /// <summary>
    /// Waits the given time, then starts DieAnim on the same object.
    /// </summary>
    public IEnumerator DelayCheckMonster(float time, Transform obj)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(DieAnim(obj));
    }

    /// <summary>
    /// For one second the object moves at a fixed velocity up, to -X and to +Z, spinning on Y and Z
    /// at a random 600 to 900 degrees per second.
    /// </summary>
    public IEnumerator DieAnim(Transform obj)
    {
        float time = 1f;
        float rot = UnityEngine.Random.Range(600, 900);
        while (time > 0)
        {
            time -= Time.deltaTime;
            obj.position += new Vector3(-20, 20, 20) * Time.deltaTime;
            obj.eulerAngles += new Vector3(0, rot, rot) * Time.deltaTime;
            yield return 0;
        }
    }

    /// <summary>
    /// Calls Hurt after the delay, logging an error when no handler is assigned.
    /// </summary>
    IEnumerator DelayHurt(float time, BehaviourPoint point)
    {
        yield return new WaitForSeconds(time);
        if (Hurt != null)
        {
            Hurt(point);
        }
        else
        {
            Debug.LogError("Can not found Hurt Delegate");
        }
    }

    void Move()
    {
        // Plot consumes speed times frame time of path distance; yaw comes from the direction
        // between the old and new positions before the object moves.
        targetP1 = plotPath.Plot(speed * Time.deltaTime);
        Vector3 dir = targetP1 - myTransform.position;
        float a = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        myTransform.eulerAngles = new Vector3(0, a, 0);
        // Current height is kept, so the path drives only X and Z.
        targetP1.y = myTransform.position.y;
        myTransform.position = targetP1;
        // UpdateMove stops calling Move once completed is set, so this fires once per run.
        if (plotPath.completed)
        {
            if (PathCompleted != null)
            {
                PathCompleted();
            }
            else
            {
                Debug.LogError("Can not found PathCompleted Delegate");
            }
        }
    }
}

[Serializable]
public class PlotPath
{
    public PathDatas pathDatas;
    /// <summary>
    /// Cached value: the getter recomputes it from current and progress, GetPosition writes it, and
    /// GetCameraQuaternion reads it as last stored.
    /// </summary>
    private float _totalProgress;
    public int current;
    public bool completed;
    private float tempDis;
    private float tempDis1;
    private Vector3 p1;
    private Vector3 p2;

    public float distance;
    public float progress;

    public float totalProgress
    {
        get
        {
            // Fraction of the path covered. With 10 points, current 3 and progress 0.5 it gives
            // 0.35; reaching 1 needs current to pass the last index.
            _totalProgress = (current + progress) / pathDatas.pathPoints.Count;
            return _totalProgress; ;
        }
        set
        {
            _totalProgress = value;
        }
    }

    public PlotPath()
    {

    }

    public PlotPath(PathDatas pathDatas)
    {
        this.pathDatas = pathDatas;
        current = 0;
    }

    /// <summary>
    /// Copies only the position state into an existing instance; completed and the cached total are
    /// not copied.
    /// </summary>
    public void SimpleClone(PlotPath pl)
    {
        pl.pathDatas = pathDatas;
        pl.current = current;
        pl.progress = progress;
        pl.distance = distance;
    }

    /// <summary>
    /// 获取当前对应的四元数
    /// </summary>
    /// <returns></returns>
    public float GetCameraQuaternion()
    {
        // Example: cached total 0.35 with 10 points gives f 3.5, blending yaw 3 and yaw 4 halfway.
        float f = _totalProgress * pathDatas.pathPoints.Count;
        int ff = (int)f;
        return Mathf.Lerp(pathDatas.GetQuaternionSafe(ff), pathDatas.GetQuaternionSafe(ff + 1), f - ff);
    }

    /// <summary>
    /// 克隆
    /// </summary>
    public PlotPath Clone()
    {

        // MemberwiseClone makes a shallow copy, so the clone shares the same PathDatas.
        return this.MemberwiseClone() as PlotPath;
    }

    /// <summary>
    /// Takes a 0..1 fraction; callers pass percentages divided by 100. It also moves this instance
    /// by setting current and progress. Example: 0.35 with 10 points gives current 3 and progress
    /// 0.5, halfway between points 3 and 4. At 1 current equals Count and the clamped getters
    /// return the last point for both ends.
    /// </summary>
    public Vector3 GetPosition(float totalProgress)
    {
        _totalProgress = totalProgress;
        _totalProgress = Mathf.Clamp01(_totalProgress);
        float f = _totalProgress * pathDatas.pathPoints.Count;
        current = (int)f;
        progress = f - current;
        return Vector3.Lerp(pathDatas.GetPathPisitionSafe(current), pathDatas.GetPathPisitionSafe(current + 1), progress);
    }

    /// <summary>
    /// Advances by deltaSpeed. When the step runs past the current segment's length, the leftover
    /// carries into the next segment by recursion, so one large step can cross several points.
    /// Example: segment length 5, distance 4, step 3 gives 7, and the leftover 2 is applied to the
    /// next segment.
    /// </summary>
    public Vector3 Plot(float deltaSpeed)
    {
        if (current >= pathDatas.pathPoints.Count)
        {
            completed = true;
            return pathDatas.GetPathPosition(pathDatas.pathPoints.Count - 1);
        }
        tempDis = pathDatas.GetPathDistance(current);
        distance += deltaSpeed;
        if (tempDis - distance < 0)
        {
            tempDis1 = distance - tempDis;
            distance = 0;
            current++;
            progress = 0;
            return Plot(tempDis1);
        }
        else
        {
            p1 = pathDatas.GetPathPosition(current);
            if (current + 1 < pathDatas.pathPoints.Count)
            {
                p2 = pathDatas.GetPathPosition(current + 1);
                tempDis1 = distance;
                progress = tempDis1 / tempDis;
                return Vector3.Lerp(p1, p2, progress);
            }
            else
            {
                // On the last point there is no next point, so the result is deltaSpeed away from
                // it toward the previous point, with progress fixed at 1.
                if (current - 1 >= 0)
                {
                    p2 = pathDatas.GetPathPosition(current - 1);
                    progress = 1;
                    return p1 + (p2 - p1).normalized * deltaSpeed;
                }
                return p1;
            }
        }
    }
}
