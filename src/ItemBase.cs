/*
 * Keeps a non-character object's transform and can rebuild a list of rays cast forward from a set
 * of start points.
 */
using UnityEngine;
using System.Collections.Generic;
public class ItemBase : NoCharacterBase
{
    public PropType thisItemType;

    private RaycastHit itemRayHit;

    private List<Ray> itemRay = new List<Ray>();

    public ItemProperty thiItemProperty;

    private float itemRayLength = 10f;

    public ItemBase(GameObject obj)
    {
        thisT = obj.transform;
    }

    private void Init()
    {


    }


    private void InitRayPos()
    {


    }


    private void InitRay(List<Vector3> m_rayPosList )
    {
        // Clearing first makes the list match the given points; each ray faces world +Z, and its
        // debug line stays visible for itemRayLength (10) seconds.
        itemRay.Clear();

        for (int i = 0; i < m_rayPosList.Count; i++)
        {
            itemRay.Add(new Ray(m_rayPosList[i], Vector3.forward));

            Debug.DrawRay( m_rayPosList[i],Vector3.forward, Color.blue,itemRayLength);
        }


    }



}
