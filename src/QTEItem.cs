/*
 * Places rows of props along a PathDatas path between two percentages, one row per split step,
 * with an optional prop on each side of the centre one. CreateProp copies a QTEPropInfo into the
 * fields, then creates props through Map with frames between them and keeps them in qteItems so
 * PathDatas can destroy them later. OnDrawGizmosSelected repeats the same placement in the editor
 * with wire cubes, and GetPropInfo packs the inspector values into a QTEPropInfo.
 */
using UnityEngine;
using System.Collections;

public class QTEItemCreater : MonoBehaviour
{
    public PathDatas pathDatas;
    public Transform cloneObj;
    public float radius = 1;
    public float startProgress;
    public float endProgress;
    public int splitCount;
    public bool singleProp;

    public QTEItem[] qteItems;

    /// <summary>
    /// One row: slot 1 is the centre prop, slots 0 and 2 the side props, which stay null when
    /// singleProp is set.
    /// </summary>
    [System.Serializable]
    public class QTEItem
    {
        public Transform[] items = new Transform[3];
        public ItemCtrl[] itemCtrl = new ItemCtrl[3];
    }

    public QTEPropInfo GetPropInfo()
    {
        return new QTEPropInfo()
        {
            cloneObj = this.cloneObj,
            startProgress = this.startProgress,
            endProgress = this.endProgress,
            splitCount = this.splitCount,
            radius = this.radius,
            singleProp = this.singleProp
        };
    }

    public IEnumerator CreateProp(PathDatas datas, QTEPropInfo qtePropInfo)
    {
        this.cloneObj = qtePropInfo.cloneObj;
        this.startProgress = qtePropInfo.startProgress;
        this.endProgress = qtePropInfo.endProgress;
        this.splitCount = qtePropInfo.splitCount;
        this.radius = qtePropInfo.radius;
        this.singleProp = qtePropInfo.singleProp;
        this.pathDatas = datas;

        float startProgress = this.startProgress;
        float endProgress = this.endProgress;
        // Progress values are percentages. Example: start 10, end 50, splitCount 4 gives p 10 and
        // rows at 10, 20, 30 and 40 percent; the end value gets no row. With splitCount 0 the
        // array is empty and no row is made.
        float p = (endProgress - startProgress) / splitCount;

        PlotPath plotPath = new PlotPath(pathDatas);
        qteItems = new QTEItem[splitCount];
        for (int i = 0; i < qteItems.Length; i++)
        {
            qteItems[i] = new QTEItem();
            QTEItem item = qteItems[i];

            item.items = new Transform[3];
            Vector3 p1 = plotPath.GetPosition((startProgress + p * i) * 0.01f);
            // A second sample 0.01 percent further on gives the local direction of travel.
            Vector3 p2 = plotPath.GetPosition((startProgress + p * i + 0.01f) * 0.01f);
            item.itemCtrl[1] = Map.instance.CreateQteItem(qtePropInfo.propID, p1);
            item.items[1] = item.itemCtrl[1].item.thisT;
            // The yields spread prop creation over frames, one prop per frame.
            yield return 0;
            if (!singleProp)
            {
                Vector3 dir = p2 - p1;
                dir = dir.normalized * this.radius;
                // Turning the direction by -90 and 90 degrees about Y puts the side props radius
                // units to either side of the path.
                Vector3 p3 = Quaternion.Euler(0, -90, 0) * dir + p1;
                Vector3 p4 = Quaternion.Euler(0, 90, 0) * dir + p1;
                item.itemCtrl[0] = Map.instance.CreateQteItem(qtePropInfo.propID, p3);
                item.items[0] = item.itemCtrl[0].item.thisT;
                yield return 0;
                item.itemCtrl[2] = Map.instance.CreateQteItem(qtePropInfo.propID, p4);
                item.items[2] = item.itemCtrl[2].item.thisT;
            }
            yield return 0;
        }
    }

    public void OnDrawGizmosSelected()
    {
        if (pathDatas == null)
        {
            pathDatas = FindObjectOfType<PathDatas>();
        }

        Gizmos.color = Color.yellow;
        if (pathDatas != null && cloneObj != null)
        {
            // Drawing the gizmo clamps the serialized values in place: progress to 0..100 and the
            // split count to zero or more.
            this.startProgress = Mathf.Clamp(this.startProgress, 0, 100);
            this.endProgress = Mathf.Clamp(this.endProgress, 0, 100);
            splitCount = Mathf.Clamp(splitCount, 0, int.MaxValue);
            float startProgress = this.startProgress;
            float endProgress = this.endProgress;
            float p = (endProgress - startProgress) / splitCount;
            PlotPath plotPath = new PlotPath(pathDatas);
            qteItems = new QTEItem[splitCount];
            for (int i = 0; i < qteItems.Length; i++)
            {
                // Same sampling and offsets as CreateProp, so the cubes preview where props will
                // spawn.
                Vector3 p1 = plotPath.GetPosition((startProgress + p * i) * 0.01f);
                Vector3 p2 = plotPath.GetPosition((startProgress + p * i + 0.01f) * 0.01f);
                Gizmos.DrawWireCube(p1, Vector3.one * 3);
                if (!singleProp)
                {
                    Vector3 dir = p2 - p1;
                    dir = dir.normalized * this.radius;
                    Vector3 p3 = Quaternion.Euler(0, -90, 0) * dir + p1;
                    Vector3 p4 = Quaternion.Euler(0, 90, 0) * dir + p1;
                    Gizmos.DrawWireCube(p3, Vector3.one * 3);
                    Gizmos.DrawWireCube(p4, Vector3.one * 3);
                }
            }
        }
    }
}
