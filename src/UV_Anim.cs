using UnityEngine;

public class UV_Anim : MonoBehaviour {

	//偏移
	private float offsetX = 0.00f;  
	private float offsetY = 0.00f;

	//播放速度
	public int scrollSpeed  = 50;
	//uv 贴图的列数
	public int countX = 1;
	//uv 贴图的行数
	public int countY = 1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//横坐标计算
		float tempX = Mathf.Floor(Time.time * scrollSpeed);
		// Float division, so the offset grows by 1/countX each frame step; countX 4 advances a
		// quarter of the sheet per step.
		this.offsetX =  tempX / countX;
		// Drops the column remainder so the row offset changes once per countX frames; e.g. tempX
		// 6 and countX 4 give -1/countY.
		this.offsetY = -( tempX - tempX % countX ) / countY / countX;
		GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", new Vector2 (this.offsetX, this.offsetY));
	}
}
