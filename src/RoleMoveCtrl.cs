/*
 * Drives the player group. Every frame it moves the group forward along world Z, and while the
 * game runs it refreshes nearby monsters, turns touch drags into moves of the lead point
 * playerPoint[0], and lets point 1 trail it. Input raycasts onto the ground layer, and the change
 * in hit point since the last frame gives the x move, while z comes from the vertical screen drag.
 * The moved points go to the game base, which places the roles. SetCloseupTargetPoint lays out a
 * close-up and holds off touch control while it runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 角色操作控制
/// </summary>
public class RoleMoveCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one kept.
    /// </summary>
    public static RoleMoveCtrl instance;
    /// <summary>
    /// 角色向前速度
    /// </summary>
    private float speed = 1f;

    public UIEventListener QTEListener;

    public QTEManager qteManager;


    public Camera raycastCamera;


    public LayerMask groundLayerMask;

    /// <summary>
    /// Three target points in the group's local space: 0 is the lead moved by input, 1 trails it,
    /// and 2 changes only on reset and close-up.
    /// </summary>
    public Transform[] playerPoint;

    /// <summary>
    /// While true, touch input and ResetPos leave the points alone.
    /// </summary>
    public bool manualSetPos;

    /// <summary>
    /// 角色移动位置偏移量
    /// </summary>
    private Vector3 offsetPos = new Vector3(0f, 0f, 0f);

    public Transform thisT;

    /// <summary>
    /// 鼠标射线返回的射线点
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// 射线点
    /// </summary>
    private Ray ray;
    /// <summary>
    /// 射线碰撞信息
    /// </summary>
    private RaycastHit hitInfo;

    /// <summary>
    /// Ground hit of the previous frame; moves use the difference to it, so a drag shifts the lead
    /// by how far the finger travels rather than snapping it to the touch.
    /// </summary>
    private Vector3 lastTargetPos = Vector3.zero;

    public List<Monster> checkMonsters = new List<Monster>();

    private Vector3 touchPos = Vector3.zero,
        lastTouchPos = Vector3.zero;

    public void Awake()
    {
        // Caps rendering at 30 frames per second, which the per-frame figures below assume.
        Application.targetFrameRate = 30;
        instance = this;
        thisT = transform;
    }


    public void Update()
    {
        if (GameManager.gameBase == null) return;

        // Forward motion comes before the start and over check, so it runs whenever CanForwardMove
        // allows, even when the game is not running.
        if (GameManager.gameBase.CanForwardMove)
        {
            ForwardMove();
        }
        if (!MainGameBase.GameStart || MainGameBase.GameOver) return;

        checkMonsters = Map.instance.GetTheMonsterInRange(20);

        if (GameManager.gameBase.bCanHorizontalMove && !manualSetPos)
        {
            TouchDeltaPos();
        }


        // With a second role, point 1 eases toward 2.8 units behind the lead at 10 units per
        // second, about 0.33 a frame at 30 fps, and role 1 follows it.
        if (GameManager.gameBase.GameRoles().Count > 1)
        {
            playerPoint[1].localPosition = Vector3.MoveTowards(playerPoint[1].localPosition,
                playerPoint[0].localPosition + new Vector3(0, 0, -2.8f), 10 * Time.deltaTime);
            GameManager.gameBase.GetRole(1).HorizontalMove(playerPoint[1]);
        }
    }

    public void ResetPos()
    {
        if (manualSetPos) return;

        // Default formation: the lead at x 3.5, and the other two 1.5 units behind it and 1 unit
        // to either side.
        playerPoint[0].localPosition = new Vector3(3.5f, 0f, 0f);
        playerPoint[1].localPosition = new Vector3(2.5f, 0f, -1.5f);
        playerPoint[2].localPosition = new Vector3(4.5f, 0f, -1.5f);
    }

    /// <summary>
    /// Mouse version of the drag step in TouchDeltaPos; with no press phase to seed the last
    /// positions, every call runs the move step.
    /// </summary>
    public void MouseMove()
    {
        ray = raycastCamera.ScreenPointToRay(Input.mousePosition);

        touchPos = Input.mousePosition;

        if (Physics.Raycast(ray, out hitInfo, 200f, groundLayerMask))
        {

            offsetPos = hitInfo.point - lastTargetPos;

            // z comes from the vertical drag as a fraction of screen height times 16; dragging 10%
            // of the height moves 1.6 units.
            float offsetZ = (touchPos.y / Screen.height - lastTouchPos.y / Screen.height) * 8.0f * 2f;

            offsetPos.z = offsetZ;

            targetPos = playerPoint[0].localPosition + offsetPos;

            lastTargetPos = hitInfo.point;

            lastTouchPos = touchPos;


            // Keeps the lead within x -3.5 to 3.5 and z -4 to 4 of the group's local space.
            if (targetPos.x > 3.5f) targetPos.x = 3.5f;
            else if (targetPos.x < -3.5f) targetPos.x = -3.5f;

            if (targetPos.z > 4.0f) targetPos.z = 4.0f;
            else if (targetPos.z < -4.0f) targetPos.z = -4.0f;

            playerPoint[0].localPosition = targetPos;


            playerPoint[1].localPosition = Vector3.MoveTowards(playerPoint[1].localPosition,
                targetPos + new Vector3(0, 0, -2.8f), 10 * Time.deltaTime);


            // Near the screen's right or left edge (viewport x above 0.9 or below 0.1), the lead
            // is pushed back inward at 6 units per second.
            if (Camera.main.WorldToViewportPoint(playerPoint[0].position).x > 0.9f)
                playerPoint[0].localPosition -= new Vector3(Time.deltaTime * 6f, 0f, 0f);

            if (Camera.main.WorldToViewportPoint(playerPoint[0].position).x < 0.1f)
                playerPoint[0].localPosition += new Vector3(Time.deltaTime * 6f, 0f, 0f);

            GameManager.gameBase.RoleHorizontalMove(playerPoint);

        }
    }

    public void TouchDeltaPos()
    {
        if (Input.touchCount >= 1)
        {
            // Began only stores the start hit and touch position, so the first move has a base;
            // nothing moves on that frame.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ray = raycastCamera.ScreenPointToRay(Input.GetTouch(0).position);

                if (Physics.Raycast(ray, out hitInfo, 200f, groundLayerMask))
                {
                    lastTargetPos = hitInfo.point;
                    lastTouchPos = Input.GetTouch(0).position;

                }
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                ray = raycastCamera.ScreenPointToRay(Input.GetTouch(0).position);

                touchPos = Input.GetTouch(0).position;

                if (Physics.Raycast(ray, out hitInfo, 200f, groundLayerMask))
                {

                    // Only x and y come from the ground-hit difference; z is replaced just below.
                    offsetPos = hitInfo.point - lastTargetPos;

                    float offsetZ = (touchPos.y / Screen.height - lastTouchPos.y / Screen.height) * 8.0f * 2f;

                    offsetPos.z = offsetZ;

                    targetPos = playerPoint[0].localPosition + offsetPos;

                    lastTargetPos = hitInfo.point;

                    lastTouchPos = touchPos;


                    if (targetPos.x > 3.5f) targetPos.x = 3.5f;
                    else if (targetPos.x < -3.5f) targetPos.x = -3.5f;

                    if (targetPos.z > 4.0f) targetPos.z = 4.0f;
                    else if (targetPos.z < -4.0f) targetPos.z = -4.0f;

                    playerPoint[0].localPosition = targetPos;


                    // Each edge test calls RoleHorizontalMove when the lead is not past that edge,
                    // so a frame with the lead inside both edges calls it twice.
                    if (Camera.main.WorldToViewportPoint(playerPoint[0].position).x > 0.9f)
                        playerPoint[0].localPosition -= new Vector3(Time.deltaTime * 6f, 0f, 0f);
                    else GameManager.gameBase.RoleHorizontalMove(playerPoint);

                    if (Camera.main.WorldToViewportPoint(playerPoint[0].position).x < 0.1f)
                        playerPoint[0].localPosition += new Vector3(Time.deltaTime * 6f, 0f, 0f);
                    else GameManager.gameBase.RoleHorizontalMove(playerPoint);
                }
            }
        }
    }


    /// <summary>
    /// 角色特写时调用
    /// </summary>
    /// <param name="posIndex">特写位置index</param>
    public IEnumerator SetCloseupTargetPoint(int posIndex)
    {
        // Holds off touch moves and ResetPos for the half second the close-up lasts.
        manualSetPos = true;

        float time = 0.5f;
        // The chosen point goes to the local origin, and its neighbours, wrapped within 0 to 2, go
        // 1.5 units behind it at world x +1 and -1; index 2 puts point 0 on the right and point 1
        // on the left.
        playerPoint[posIndex].localPosition = Vector3.zero;
        playerPoint[(posIndex + 1 > 2 ? 0 : posIndex + 1)].position =
            new Vector3(1.0f, 0f, playerPoint[posIndex].position.z - 1.5f);
        playerPoint[posIndex - 1 < 0 ? 2 : posIndex - 1].position =
            new Vector3(-1.0f, 0f, playerPoint[posIndex].position.z - 1.5f);


        while (time > 0f)
        {
            time -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
            // Pushes the points to the roles each frame after the end-of-frame wait, until about
            // 0.5 s of frame time has passed.
            GameManager.gameBase.RoleHorizontalMove(playerPoint);
        }

        manualSetPos = false;
    }

    /// <summary>
    /// 角色向前移动
    /// </summary>
    void ForwardMove()
    {
        // Moves 15 × speed units per second along world +Z, about 0.5 units a frame at 30 fps.
        thisT.Translate(Vector3.forward * Time.deltaTime * 15f * speed, Space.World);
    }

}
