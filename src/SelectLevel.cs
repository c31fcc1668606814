/*
 * Keeps NGUI markers placed over points of a 3D level map and moves the map camera along z. Awake
 * publishes the component through the static Instance. InitSeletMap and DragMap project each
 * target_3dPos point through mapCamera to screen space and back through uiCamera, then put the
 * mapItemObjs entry at the same index there. InitSeletMap also replays a scale-up tween on each
 * marker. GotoCurrentLevel places the camera in front of a level, and DragMap pans it with
 * vertical drags.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour
{
    public static SelectLevel Instance;
    /// <summary>
    /// Parallel with mapItemObjs: mapItemObjs[i] marks target_3dPos[i], so mapItemObjs needs at
    /// least as many entries.
    /// </summary>
    public Transform[] target_3dPos;
    public Transform cameraTargetPos;
    public Camera mapCamera;
    public Camera uiCamera;
    public GameObject[] mapItemObjs;

    Vector3 mainChange;
    Vector3 uiChange;

    private void Awake()
    {
        Instance = this;
    }

    public void InitSeletMap()
    {
        for (int i = 0; i < target_3dPos.Length; i++)
        {
            TweenScale tweenScale = mapItemObjs[i].GetComponent<TweenScale>();
            // A marker that already has a TweenScale replays it from the start; otherwise
            // TweenScale.Begin adds a tween from zero to full size over 0.5 s.
            if(mapItemObjs[i].GetComponent<TweenScale>() != null)
            {
                mapItemObjs[i].transform.localScale = Vector3.zero;
                tweenScale.ResetToBeginning();
                tweenScale.enabled = true;
            }
            else
            {
                mapItemObjs[i].transform.localScale = Vector3.zero;
                TweenScale.Begin(mapItemObjs[i], 0.5f, Vector3.one);
            }
            
            mainChange = mapCamera.WorldToScreenPoint(target_3dPos[i].position);
            // The screen point's z is zeroed before unprojecting, and the result's z is forced to
            // 0 so the marker sits on the UI plane.
            mainChange.z = 0;
            uiChange = uiCamera.ScreenToWorldPoint(mainChange);
            uiChange = new Vector3(uiChange.x, uiChange.y, 0);
            mapItemObjs[i].gameObject.transform.position = uiChange;
        }
    }

    public void GotoCurrentLevel(int _index)
    {
        Debug.Log(_index);
        // _index is 1-based, so level 1 uses target_3dPos[0]. The camera keeps x and y and stops
        // 20 units lower on z: a target z of 100 gives camera z 80. No clamp is applied here.
        mapCamera.transform.position = new Vector3(mapCamera.transform.position.x, mapCamera.transform.position.y, target_3dPos[_index - 1].position.z - 20);
        InitSeletMap();
    }

    public void DragMap(GameObject go, Vector2 delta)
    {
        for (int i = 0; i < target_3dPos.Length; i++)
        {
            // Markers are placed from the camera position before this drag moves it, so they trail
            // by one event.
            mainChange = mapCamera.WorldToScreenPoint(target_3dPos[i].position);
            mainChange.z = 0;
            uiChange = uiCamera.ScreenToWorldPoint(mainChange);
            uiChange = new Vector3(uiChange.x, uiChange.y, 0);
            mapItemObjs[i].gameObject.transform.position = uiChange;
        }
        // A delta.y of 10 moves the camera by -3 on z. The result is clamped to [-13, 750].
        Vector3 _pos = mapCamera.transform.position - delta.y * Vector3.forward * 0.3f;
        _pos.z = Mathf.Clamp(_pos.z, -13, 750);
        mapCamera.transform.position = _pos;

    }
}
