/*
 * Drives the main scene camera from input each frame. A one-finger swipe turns roateTarget about
 * its vertical axis, and a two-finger pinch moves mainCamera toward minCameraHight or
 * maxCamerHight. The A and B keys fly this object to targetTr and back, and the A handler saves
 * the position and rotation that CameraBack returns to.
 */
using UnityEngine;
using System.Collections;

public class MainSceneCameraCtrl : MonoBehaviour
{
    public Camera mainCamera;

    public Transform thisT;

    public Transform roateTarget;

    public float speed = 1f;

    public float zoomSpeed = 1f;

    /// <summary>
    /// 高度缩放变化的最小值
    /// </summary>
    public float minCameraHight;

    /// <summary>
    /// 高度缩放变化的最大值
    /// </summary>
    public float maxCamerHight;

    /// <summary>
    /// Finger positions from the previous two-finger move frame, compared with the current ones to
    /// tell the pinch direction. They start at zero and keep their values from the last gesture.
    /// </summary>
    Vector2 oldPosition1;
    Vector2 oldPosition2;
    /// <summary>
    /// Lerp fraction for the height change, also read on the next call to decide whether to move.
    /// </summary>
    private float zoomDelta;

    /// <summary>
    /// 镜头缩放目标点
    /// </summary>
    public Transform targetTr;

    private Vector3 cameraLastPos;
    private Quaternion cameraLastQua;

    // Use this for initialization
    void Start()
    {
        // Overwrites any inspector value with this object's own transform.
        thisT = transform;
    }

    void OnDrag(Vector2 delta)
    {
        // Clearing the click notification keeps a drag from being reported as a click when the
        // touch ends.
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
    }

    /// <summary>
    /// 开始触屏
    /// </summary>
    public void StartTouch()
    {
    }

    /// <summary>
    /// 结束触屏
    /// </summary>
    public void EndTouch()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.A))
        {
            cameraLastPos = transform.position;
            cameraLastQua = transform.rotation;
            StartCoroutine(CameraZoom(targetTr));
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            StartCoroutine(CameraBack());
        }


        if (Input.touchCount == 1)
        { //单指触碰拖动
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            { //滑动中
                // Yaw of -0.5 degrees per pixel of horizontal movement, times speed; with speed 1
                // a 10 pixel swipe turns -5 degrees. Multiplying on the left applies it about the
                // parent's up axis.
                roateTarget.localRotation = Quaternion.Euler(0, -0.5f * Input.touches[0].deltaPosition.x * speed, 0) * roateTarget.localRotation;
            }
        }
        else if (Input.touchCount > 1)
        { //多指触碰拖动(暂时只读取双指操作)
            // Runs when either finger moved; only the first two touches are read.
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            { //滑动中
                Vector2 newPosition1 = Input.GetTouch(0).position;  //第一只手指当前的位置
                Vector2 newPosition2 = Input.GetTouch(1).position;  //第二只手指当前的位置
                if (isEnlarge(oldPosition1, oldPosition2, newPosition1, newPosition2)) { //放大
                    CameraZoom(-1);
                }
                else
                { //缩小
                    CameraZoom(1);
                }
                oldPosition1 = newPosition1;        //保存第一只手指的位置
                oldPosition2 = newPosition2;        //保存第二只手指的位置
            }
        }
    }

    /// <summary>
    /// 镜头拉回
    /// </summary>
    /// <returns></returns>
    public IEnumerator CameraBack()
    {
        // Each frame covers 5 × deltaTime of the remaining gap, e.g. 10% with 0.02 s frames, and
        // stops within 0.2 units. It makes no progress while Time.deltaTime is 0.
        while (Vector3.Distance(thisT.position, cameraLastPos) > 0.2f)
        {
            thisT.position = Vector3.Lerp(thisT.position, cameraLastPos, Time.deltaTime * 5);
            thisT.rotation = Quaternion.Lerp(thisT.rotation, cameraLastQua, Time.deltaTime * 5);
            yield return 0;
        }
    }

    /// <summary>
    /// 镜头放下
    /// </summary>
    /// <param name="targetTr"></param>
    /// <returns></returns>
    public IEnumerator CameraZoom(Transform targetTr)
    {
        // Same easing and 0.2 stop distance as CameraBack, toward targetTr.
        while (Vector3.Distance(thisT.position, targetTr.position) > 0.2f)
        {
            thisT.position = Vector3.Lerp(thisT.position, targetTr.position, Time.deltaTime * 5);
            thisT.rotation = Quaternion.Lerp(thisT.rotation, targetTr.rotation, Time.deltaTime * 5);
            yield return 0;
        }
    }

    /// <summary>
    /// 摄像机缩放
    /// </summary>
    /// <param name="dic">摄像机缩放方向 < 1 变近，>= 1 变远</param>
    private void CameraZoom(int dic)
    {
        // Zooming in lerps toward minCameraHight by deltaTime × zoomSpeed, but only when the
        // previous zoomDelta was below 1; otherwise the fraction is 0 and the camera stays put.
        // With deltaTime 0.02 and zoomSpeed 1, it covers 2% of the height gap.
        if (dic < 1)
        {
            zoomDelta = (zoomDelta < 1 ? Time.deltaTime : 0) * zoomSpeed;
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, new Vector3(mainCamera.transform.position.x, minCameraHight, mainCamera.transform.position.z), zoomDelta);
        }
        else
        {
            // Zooming out uses that fraction only when the previous zoomDelta was above 0;
            // otherwise the fraction is 0.
            zoomDelta = (zoomDelta > 0 ? Time.deltaTime : 0) * zoomSpeed;
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, new Vector3(mainCamera.transform.position.x, maxCamerHight, mainCamera.transform.position.z), zoomDelta);
        }
    }

    /// <summary>
    /// 判断是否放大，通过计算新的两点中的之间的距离是否大于之前两点之间的距离
    /// </summary>
    /// <returns><c>true</c>, if enlarge was ised, <c>false</c> otherwise.</returns>
    /// <param name="oP1">原来点1</param>
    /// <param name="oP2">原来点2</param>
    /// <param name="nP1">当前点1.</param>
    /// <param name="nP2">当前点2</param>
    private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势
        float length1 = Vector2.Distance(oP1, oP2);
        // Equal distances also count as enlarging; fingers 100 then 120 pixels apart return true.
        float length2 = Vector2.Distance(nP1, nP2);

        // Returns true when the fingers spread apart; the caller then zooms with -1, toward
        // minCameraHight.
        if (length1 > length2)
            return false;

        return true;
    }
}
