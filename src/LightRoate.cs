/*
 * Turns this object about its local x axis by one degree per second.
 */
using UnityEngine;

public class LightRoate : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.localEulerAngles += new Vector3(Time.deltaTime, 0f, 0f);
	}
}
