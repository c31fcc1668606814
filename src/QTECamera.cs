/*
 * Keeps the main camera behind a target for the running puzzle sections, placing it at a
 * target-relative offset and damping position and yaw each LateUpdate, after the target has moved
 * for the frame. ResetPosition snaps to the same pose with no smoothing. Follow1 and OnDrawGizmos1
 * share an alternative in which the offset's yaw leans further as the target turns, and the gizmo
 * draws both the plain and the leaned position.
 */
using UnityEngine;

public class QTECamera : MonoBehaviour
{
    public Transform target;
    public float smoothTime = 0.3F;
    /// <summary>
    /// Offset in the target's local axes; TransformDirection rotates it without scaling it.
    /// </summary>
    public Vector3 cameraFollow;
    public Vector3 cameraVelocity = Vector3.zero;
    public string cameraAnimName = "scene_corner_Camera_Anim";
    public float eulerVelocity;
    public float eulerSmoothTime = 0.5F;
    public Transform mainCamera;

    public AnimationClip cameraEulerAnimClip;
    public Animation cameraEulerAnim;

    public PathMover pathMover;
    public float ttt;
    public bool useTargetP;
    public float lerpY = 30;

    void LateUpdate()
    {
        if (target != null)
        {
            Follow();
        }
    }

    /// <summary>
    /// 重置位置
    /// </summary>
    public void ResetPosition()
    {
        if (target != null)
        {
            mainCamera.position = target.position + target.TransformDirection(cameraFollow);
            mainCamera.eulerAngles = new Vector3(mainCamera.eulerAngles.x, target.eulerAngles.y, mainCamera.eulerAngles.z);
        }
    }

    //奔跑解谜的跟随
    public void Follow()
    {
        float v = this.target.eulerAngles.y;

        mainCamera.position = Vector3.SmoothDamp(mainCamera.position, target.position + target.TransformDirection(cameraFollow), ref cameraVelocity, smoothTime);
        // Only yaw is damped; camera pitch and roll are kept. SmoothDampAngle takes the shorter
        // way around 360.
        mainCamera.eulerAngles = new Vector3(mainCamera.eulerAngles.x, Mathf.SmoothDampAngle(mainCamera.eulerAngles.y, v, ref eulerVelocity, eulerSmoothTime), mainCamera.eulerAngles.z);
    }

    //奔跑解谜的跟随
    public void Follow1()
    {
        float v = this.target.eulerAngles.y;

        while (v < 0)
        {
            v += 360;
        }

        float lerp = 0;

        // The lean grows with the turn. With lerpY 30, yaw 25 gives lerp 0.5 and becomes 40; yaw
        // 335 gives lerp 0.5 and becomes 320. Past 50 degrees either way Lerp clamps to the full
        // lerpY.
        if (v > 180)
        {
            lerp = -(v - 360) / 50;
            v -= Mathf.Lerp(0, lerpY, lerp);
        }
        else
        {
            lerp = v / 50;
            v += Mathf.Lerp(0, lerpY, lerp);
        }

        Vector3 l = Quaternion.Euler(0, v, 0) * cameraFollow +this.target.position;

        mainCamera.position = Vector3.SmoothDamp(mainCamera.position, l, ref cameraVelocity, smoothTime);
        mainCamera.eulerAngles = new Vector3(mainCamera.eulerAngles.x, Mathf.SmoothDampAngle(mainCamera.eulerAngles.y, v, ref eulerVelocity, eulerSmoothTime), mainCamera.eulerAngles.z);
    }

    private void OnDrawGizmos1()
    {
        float v = this.target.eulerAngles.y;

        while (v < 0)
        {
            v += 360;
        }

        Vector3 t = Quaternion.Euler(0, v, 0) * cameraFollow + this.target.position;

        Gizmos.color = Color.green;

        Gizmos.DrawLine(target.position, t);
        Gizmos.DrawWireSphere(t, 1);

        float lerp = 0;

        if (v > 180)
        {
            lerp = -(v - 360) / 50;
            v -= Mathf.Lerp(0, lerpY, lerp);
        }
        else
        {
            lerp = v / 50;
            v += Mathf.Lerp(0, lerpY, lerp);
        }


        Vector3 l = Quaternion.Euler(0, v, 0) * cameraFollow + this.target.position;


        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(target.position, l);
        Gizmos.DrawWireSphere(l, 1);
    }
}
