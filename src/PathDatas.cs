/*
 * Holds a baked path as offsets from pathTransform, with per-segment lengths and per-point camera
 * yaw values, and answers index, position and distance lookups for PlotPath and the QTE spawners.
 * SpawnProp and SpawnTrigger run coroutines that take creators and triggers from named pools one
 * at a time, with frames between them, and record them in private lists. OnDisable stops those
 * coroutines, destroys the items and monsters they created through Map, and returns the pooled
 * objects. The three lists are read by the same index, so an entry at index i in each describes
 * the same point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PathDatas : MonoBehaviour
{
    public Color gizmosColor = Color.white;
    public bool showGizmos;
    /// <summary>
    /// Offsets from pathTransform.position; GetPathPosition adds the two to get a world point.
    /// </summary>
    public List<Vector3> pathPoints = new List<Vector3>();
    /// <summary>
    /// Length of the segment that starts at each index; PlotPath.Plot treats entry i as the
    /// distance from point i to point i+1.
    /// </summary>
    public List<float> pointsDistance = new List<float>();
    public List<float> cameraEulerAngles = new List<float>();

    public float totalDistance;
    public int pathLength;

    public AnimationClip cameraAnimClip;
    public AnimationClip pathClip;

    public Transform pathClipTransform;

    public Transform pathTransform;
    public Transform testPoint;
    public Transform QTETransform;

    private List<QTETrigger> qteTriggers = new List<QTETrigger>();
    private List<QTEItemCreater> qteItemCreaters = new List<QTEItemCreater>();

    /// <summary>
    /// Scans from the first point and keeps the nearest on the XZ plane, stopping at the first
    /// point that is not closer than the best so far. It therefore returns the first local minimum,
    /// not the global nearest. Example: squared distances 9, 4, 1, 5, 0 give index 2, because the
    /// scan ends at the 5. A tie also ends the scan.
    /// </summary>
    public int GetIndex(Vector3 position)
    {
        float lowest = float.MaxValue; float lowest2 = 0;
        int currentPlotIndex = 0;
        for (int i = 0; i < pathPoints.Count; i++)
        {
            Vector3 dir = ( pathPoints[i] - position);
            // Height is dropped, so a position above or below the path still matches the point
            // under it.
            dir.y = 0;
            lowest2 = dir.sqrMagnitude;
            if (lowest2 < lowest)
            {
                lowest = lowest2;
                currentPlotIndex = i;
            }
            else
            {
                break;
            }
        }
        // With an empty list the loop is skipped and this clamp yields -1.
        currentPlotIndex = Mathf.Clamp(currentPlotIndex, 0, pathPoints.Count - 1);
        return currentPlotIndex;
    }

    public Vector3 GetClosestPoint(Vector3 position)
    {
        // The result is the stored offset itself, without pathTransform.position added.
        int index = GetIndex(position);
        if (index > 0)
        {
            Vector3 point1 = pathPoints[index - 1];
            Vector3 point2 = pathPoints[index];
            return point2;
        }
        else
        {
            return pathPoints[index];
        }
    }

    public float GetQuaternionSafe(int index)
    {
        // Indexes past either end read the first or last yaw, which lets
        // PlotPath.GetCameraQuaternion read index+1 at the final point.
        index = Mathf.Clamp(index, 0, cameraEulerAngles.Count - 1);
        return cameraEulerAngles[index];
    }

    public Vector3 GetPathPisitionSafe(int index)
    {
        // Same clamping for positions; PlotPath.GetPosition relies on it when current+1 runs past
        // the last point.
        index = Mathf.Clamp(index, 0, pathPoints.Count - 1);
        return GetPathPosition(index);
    }

    public Vector3 GetPathPosition(int index)
    {
        return pathTransform.position + pathPoints[index];
    }

    public float GetPathDistance(int index)
    {
        return pointsDistance[index];
    }

    /// <summary>
    /// 创建奔跑运动的道具
    /// </summary>
    public void SpawnProp(QTEPropInfo[] qtePropInfos)
    {
        StartCoroutine(CreateProp(qtePropInfos));
    }

    /// <summary>
    /// One creator per entry; each creator's own CreateProp coroutine runs to its end before the
    /// next creator is spawned, then one more frame passes.
    /// </summary>
    IEnumerator CreateProp(QTEPropInfo[] qtePropInfos)
    {
        qteItemCreaters = new List<QTEItemCreater>();
        for (int i = 0; i < qtePropInfos.Length; i++)
        {
            Transform qte = PathologicalGames.PoolManager.Pools["QTEPropCreater"].Spawn("QTE_Item");
            QTEItemCreater qteTrigger = qte.GetComponent<QTEItemCreater>();
            qteItemCreaters.Add(qteTrigger);
            yield return StartCoroutine(qteTrigger.CreateProp(this, qtePropInfos[i]));
            yield return 0;
        }
    }

    /// <summary>
    /// 创建奔跑解谜的QTE
    /// </summary>
    public void SpawnTrigger(QTEInfo[] qteInfos)
    {
        Debug.Log(qteInfos.Length);

        StartCoroutine(CreateTrigger(qteInfos));
    }

    /// <summary>
    /// Each trigger is set up by SetQTEPoint right after spawning; the five yields place one
    /// trigger every five frames.
    /// </summary>
    IEnumerator CreateTrigger(QTEInfo[] qteInfos)
    {
        qteTriggers = new List<QTETrigger>();
        for (int i = 0; i < qteInfos.Length; i++)
        {
            Transform qte = PathologicalGames.PoolManager.Pools["QTETrigger"].Spawn("QTE_Trigger");
            QTETrigger qteTrigger = qte.GetComponent<QTETrigger>();
            qteTrigger.SetQTEPoint(this, qteInfos[i]);
            qteTriggers.Add(qteTrigger);
            yield return 0;
            yield return 0;
            yield return 0;
            yield return 0;
            yield return 0;
        }
    }

    void OnDisable()
    {
        // Stopping the coroutines first keeps them from spawning more objects while the lists are
        // emptied.
        StopAllCoroutines();

        if (qteItemCreaters != null && qteItemCreaters.Count > 0)
        {
            foreach (var qteItemCreater in qteItemCreaters)
            {
                if (qteItemCreater != null)
                {
                    foreach (var item in qteItemCreater.qteItems)
                    {
                        if (item != null)
                        {
                            foreach (var item_ctrl in item.itemCtrl)
                            {
                                if (item_ctrl != null && Map.instance != null)
                                {
                                    Map.instance.DestoryItem(item_ctrl);
                                }
                            }
                        }
                    }
                    // A creator's items are destroyed through Map before the creator goes back to
                    // its pool; when Map.instance is null the items are skipped but the creator is
                    // still despawned.
                    PathologicalGames.PoolManager.Pools["QTEPropCreater"].Despawn(qteItemCreater.transform);
                }
            }
            qteItemCreaters.Clear();
        }

        if (qteTriggers != null && qteTriggers.Count > 0)
        {
            foreach (var qteTrigger in qteTriggers)
            {
                if (qteTrigger != null && qteTrigger.qteInfo != null && qteTrigger.qteInfo.monsterCtrl != null && Map.instance != null)
                {
                    Map.instance.DestoryMonster(qteTrigger.qteInfo.monsterCtrl);
                }
            }
            // Monsters parented to triggers are destroyed first, then every object in the trigger
            // pool is despawned in one call.
            PathologicalGames.PoolManager.Pools["QTETrigger"].DespawnAll();
            qteTriggers.Clear();
        }
    }
}
