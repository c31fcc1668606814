/*
 * Each frame, in the editor too, it scrolls the shared water material by writing _WaveOffset,
 * computed from WaveSpeed, _WaveScale and time.
 */
using UnityEngine;

[ExecuteInEditMode]

public class WaterSimple : MonoBehaviour {
	

	void Update () {
		if( !GetComponent<Renderer>() )
			return;
		Material mat = GetComponent<Renderer>().sharedMaterial;
		if(!mat)
			return;
		
		Vector4 v  = mat.GetVector("WaveSpeed");
		float waveScale  = mat.GetFloat("_WaveScale");
		float t = (Time.time/100);
		Vector4 waveOffset = v * (t * waveScale);
		// For example, speed x 5, scale 2 and time 150 give 5*1.5*2 = 15, which wraps to 0.
		Vector4 offset4 = new Vector4(Mathf.Repeat(waveOffset.x, 1), Mathf.Repeat(waveOffset.y, 1), Mathf.Repeat(waveOffset.z, 1), Mathf.Repeat(waveOffset.w, 1));
		mat.SetVector("_WaveOffset",offset4);
	}
}
