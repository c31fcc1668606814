/*
 * Holds a road segment's transform, start and end points, rotations and count.
 */
using UnityEngine;

public class RoadCtrl : MonoBehaviour
{
	public Transform thisTransform;
	public Transform startPos;
	public Transform endPos;
	
	public Vector3 nextRotation;
	public Vector3 selfRotation;

	public uint thisRoadCount;

	void Start () 
	{
	}

	void Update () 
	{
	}
}
