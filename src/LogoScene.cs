/*
 * Shows the logo screen for three seconds, then starts loading scene index 1 in the background. It
 * also shows a percentage label, which Update refreshes every frame while the label is active.
 */
using UnityEngine;
using System.Collections;

public class LogoScene : MonoBehaviour {

    public UI2DSprite galnovia;
    public UI2DSprite hema;
    public UI2DSprite galdavel;

    public UILabel loadingText;

    /// <summary>
    /// 加载条
    /// </summary>
    private AsyncOperation async;
    private int progress;
    // Use this for initialization
    IEnumerator Start () 
    {
        yield return new WaitForSeconds(3);
        loadingText.gameObject.SetActive(true);
        async = Application.LoadLevelAsync(1);
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (loadingText.gameObject.activeSelf)
        {
            LoadingCompalte(async);
        }
    }

    void LoadingCompalte(AsyncOperation _async)
    {
        // Progress is truncated to a whole percent, and anything above 85 reads as 100: 0.5 gives
        // 50, 0.9 gives 100.
        progress = (int)(_async.progress * 100);

        if (progress > 85)
            progress = 100;

        loadingText.text = "Loading " + progress + "%";
    }

    /// <summary>
    /// Fades the object to white over one second and yields for that second, so a caller can wait
    /// for the fade; Hide does the same toward clear.
    /// </summary>
    public IEnumerator Show(GameObject go)
    {
        TweenColor tc = TweenColor.Begin(go, 1, Color.white);
        yield return new WaitForSeconds(1);
    }

    public IEnumerator Hide(GameObject go)
    {
        TweenColor tc = TweenColor.Begin(go, 1, Color.clear);
        yield return new WaitForSeconds(1);
    }
}
