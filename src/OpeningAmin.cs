/*
 * Plays a timed opening sequence as a coroutine. Cameras, some rendering into UI textures, reveal
 * screen panels in turn while one camera tracks the player. Camera 2's viewport then grows to full
 * screen, and a sprite fades in and zooms out. ResetState runs before and after the sequence to
 * hide the panels, disable every camera except index 2, and destroy the render textures it
 * created.
 */
using UnityEngine;
using System.Collections;

public class OpeningAmin : MonoBehaviour {
	public UITexture[] uiTexs;

	public Camera[] cameras;
	
	public RenderTexture[] rts;

	public Transform player;
	public Transform leftTop;
	public Transform rightTop;
	public Transform center;
	public Transform bottom;
	
	public Animation openingAnim;
	public Animation centerCameraAnim;
	public GameObject whiteEnd;
	public UISprite blackSprite;

	/// <summary>
	/// Indexed per camera, like vec. With four entries each, cameras must hold exactly four,
	/// because indices 2 and 3 are also used directly.
	/// </summary>
	private bool[] setParent = {true, true, false, false};
	private bool[] useLocalPosition = {true, true, true, false};

	//为了简单,直接写了
	private Vector3[] vec = {new Vector3(-2.58f,0.87f,0.35f), new Vector3(-1.79f,0.37f,0f), Vector3.zero, new Vector3(7.04f,9.16f,2.76f)};

	public bool isRun = false;

	public GameObject[] daDaDas;
	public UISprite goAnimSprite;
	public bool isAutoStart = false;

	void Start () {
		if (isAutoStart){
			StartCoroutine(StartAnim(GameObject.Find("Game/ChacterParent/act_spm").transform));
		}
	}

	public IEnumerator StartAnim(Transform tf){
		ResetState ();
		gameObject.SetActive (true);
		yield return new WaitForSeconds(0.1f);
		isRun = true;
		player = tf;

		// Cameras beyond uiTexs.Length get no target texture and render normally.
		rts = new RenderTexture[uiTexs.Length];

		for (int i=0;i<cameras.Length;i++){
			if (i < uiTexs.Length){
				rts[i] = new RenderTexture(uiTexs[i].width,uiTexs[i].height,16,RenderTextureFormat.ARGB32);
				cameras[i].targetTexture = rts[i];
				uiTexs[i].mainTexture = rts[i];
				uiTexs[i].gameObject.SetActive(true);
			}
			// Cameras 0 and 1 become children of the player at local offsets. Camera 2 sits at
			// local zero under its existing parent. Camera 3 goes to a fixed world position.
			if (setParent[i]){
				cameras[i].transform.parent =  tf;
			}
			if (useLocalPosition[i]){
				cameras[i].transform.localPosition = vec[i];
			}else{
				cameras[i].transform.position = vec[i];
			}
			cameras[i].gameObject.SetActive(true);
		}

		bottom.gameObject.SetActive (false);
		rightTop.gameObject.SetActive (false);
		leftTop.gameObject.SetActive (false);
		center.gameObject.SetActive (true);
		openingAnim.Play ("Opening");
		centerCameraAnim.Play ("cm_start_show");

		yield return new WaitForSeconds(0.425f);
		yield return new WaitForSeconds(0.5f);
		whiteEnd.SetActive (true);
		leftTop.gameObject.SetActive (true);

		yield return new WaitForSeconds(0.5f);
		rightTop.gameObject.SetActive (true);
		StartCoroutine(DaDaDaAnim());

		yield return new WaitForSeconds(0.5f);
		bottom.gameObject.SetActive (true);
		yield return new WaitForSeconds(0.4f);
		center.gameObject.SetActive (false);

		// Camera 2 stops feeding its texture and draws straight to a centred strip, above the
		// other cameras.
		cameras [2].targetTexture = null;
		Rect mVector = new Rect (0.02f,0.3f,0.96f,0.4f);
		cameras [2].rect = mVector;
		cameras [2].depth = 2;
		// Over one second, per falls from 1 to 0. At per 0.5 the rect is (0.01, 0.15, 0.98, 0.7)
		// and bottom sits at y -350. Time can dip below zero on the last frame, so the rect is set
		// exactly afterwards.
		float time = 1,maxTime = time;
		while(time>0){
			time-=Time.deltaTime;
			float per = time/maxTime;
			float pper = 1-per;
			bottom.transform.localPosition = new Vector3(0,(1-per)*-700,0);
			leftTop.transform.parent.localPosition = new Vector3(0,(1-per)*700,0);
			cameras[2].rect = new Rect(mVector.x*per,mVector.y*per,mVector.width+(1-mVector.width)*pper,mVector.height+(1-mVector.height)*pper);
			yield return 0;
		}
		whiteEnd.SetActive (false);
		blackSprite.gameObject.SetActive (false);
		cameras [2].rect = new Rect (0, 0, 1, 1);
		cameras [2].depth =-1;
		// The sprite fades in over 0.3 s, holds for 0.5 s, then fades out while scaling from 1 to
		// 4.
		goAnimSprite.gameObject.SetActive (true);
		goAnimSprite.alpha = 0;
		goAnimSprite.cachedTransform.localScale = Vector3.one;
		time = 0.3f;
		maxTime = time;
		while(time>0){
			time-=Time.deltaTime;
			float per = time/maxTime;
			float pper = 1-per;
			goAnimSprite.alpha = pper;
			yield return 0;
		}
		yield return new WaitForSeconds(0.5f);
		time = 0.3f;
		maxTime = time;
		while(time>0){
			time-=Time.deltaTime;
			float per = time/maxTime;
			float pper = 1-per;
			goAnimSprite.alpha = per;
			goAnimSprite.cachedTransform.localScale = Vector3.Lerp(Vector3.one,Vector3.one*4,pper);
			yield return 0;
		}

		ResetState (false);
		gameObject.SetActive (false);
	}


	/// <summary>
	/// Targets are cleared before the textures are destroyed, and rts is nulled first, so a repeat
	/// call frees nothing twice.
	/// </summary>
	private void ResetState(bool allCameraDisable = true){
		player = null;
		whiteEnd.SetActive (false);
		bottom.gameObject.SetActive (false);
		rightTop.gameObject.SetActive (false);
		leftTop.gameObject.SetActive (false);
		center.gameObject.SetActive (false);
		goAnimSprite.gameObject.SetActive (false);
		blackSprite.gameObject.SetActive (true);
		foreach (Camera camera in cameras) {
			if (camera != null){
				camera.targetTexture = null;
				if (camera != cameras[2])
					camera.gameObject.SetActive(false);
			}
		}
		foreach (GameObject dada in daDaDas) {
			dada.SetActive(false);
		}
		RenderTexture[] _rts = rts;
		rts = null;
		if (_rts != null){
			foreach (RenderTexture rt in _rts){
				if (rt != null)
					Destroy(rt);
			}
		}
	}

	private IEnumerator DaDaDaAnim(){
		foreach (GameObject daTf in daDaDas) {
			daTf.SetActive(true);
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Only camera 3 aims at the player, and only once StartAnim assigns it after its first wait.
	/// </summary>
	void Update () {
		if (isRun && player != null){
			cameras[3].transform.LookAt(player);
		}
	}
}
