/*
 * Drives the game camera between a resting pose and scripted shots. Start looks up the resting
 * pose, the scene object named CameraIdelPoint, and every close-up coroutine except Closeup ends
 * by putting the camera back there. Clip-based shots disable the Animation component, sample the
 * clip by hand and copy animTarget's world pose onto the camera each frame. DeadAnim and
 * ResetCameraAnim instead tween animTarget, which moves the camera once StartGameCamera has
 * parented it there. The static isCloseUp flag lets only one close-up run at a time; Closeup
 * leaves it set, and ResetCamera is what clears it afterwards.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraCtrl : MonoBehaviour
{
    /// <summary>
    /// 开场动画类
    /// </summary>
    public OpeningAmin openingAmin;

    /// <summary>
    /// 相机动画
    /// </summary>
    public Animation cameraAnim;

    /// <summary>
    /// 相机动画朝向
    /// </summary>
    public Transform cameraAnimTransform;

    /// <summary>
    /// 动画参数
    /// </summary>
    public AnimationParameter animParame;

    /// <summary>
    /// 动画目标
    /// </summary>
    public Transform animTarget;

    /// <summary>
    /// 角色目标点
    /// </summary>
    public Transform[] playerTarget;

    /// <summary>
    /// 动画最终颜色
    /// </summary>
    public Color animColor;

    /// <summary>
    /// 天空盒材质
    /// </summary>
    public Material skyMat;

    /// <summary>
    /// Resting pose found by name in Start; shots that finish return the camera to its position and
    /// local Euler angles.
    /// </summary>
    private Transform cameraStayPoint;
    /// <summary>
    /// Event component on the clip's object, taken and cleared once in Start when cameraAnim is
    /// assigned.
    /// </summary>
    private CameraAnimationEvent m_cameraAnimEvent;
    /// <summary>
    /// Cached in Awake so MyTransform works for other scripts from their Start on; it is null
    /// before this object's Awake runs.
    /// </summary>
    private Transform _myTransform;

    /// <summary>
    /// 死亡动画参数
    /// </summary>
    public CameraAnimData deadAnimData = new CameraAnimData
    {
        position = new Vector3(0, 2, -3),
        eulerAngles = new Vector3(10, 0, 0)
    };

    /// <summary>
    /// 普通关卡动画参数
    /// </summary>
    public CameraAnimData normalAnimData = new CameraAnimData()
    {
        position = new Vector3(0, 8, -8),
        eulerAngles = new Vector3(30, 0, 0),
    };
    
    public Transform MyTransform
    {
        get { return _myTransform; }
    }

    private void Awake()
    {
        _myTransform = transform;
    }

    private void Start()
    {
        // GameObject.Find returns null when no active object has this name, and reading transform
        // from it then throws, so the scene must contain it.
        cameraStayPoint = GameObject.Find("CameraIdelPoint").transform;
        if (cameraAnim != null)
        {
            m_cameraAnimEvent = cameraAnim.GetComponent<CameraAnimationEvent>();
            m_cameraAnimEvent.ClearEvent();
        }
    }

    /// <summary>
    /// 用于进入Game逻辑层时，重置摄像机的位置
    /// </summary>
    public void ResetGameCamera()
    {
        // A zero local pose puts the camera exactly on whatever it is parented to.
        _myTransform.localPosition = Vector3.zero;
        _myTransform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// 重置主界面摄像机到默认状态
    /// </summary>
    public void ResetMainSenceCamera()
    {
        // Removing the main camera's Animation component keeps a clip from overriding the pose set
        // next; Unity carries out Destroy at the end of the frame.
        Destroy(GameManager.instance.mainCamera.GetComponent<Animation>());
        _myTransform.localPosition = new Vector3(0, 0.32f, -9.71f);
        _myTransform.localEulerAngles = new Vector3(-5, 180, 0);
    }

    /// <summary>
    /// 创建游戏，播放镜头动画
    /// </summary>
    public IEnumerator StartGameCamera()
    {
        // Without a clip component the coroutine ends before its first step and nothing is
        // reparented.
        if (cameraAnim == null) yield break;
        // Parenting under animTarget makes DeadAnim and ResetCameraAnim, which move animTarget,
        // carry the camera with them.
        transform.parent = animTarget;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        // Role 0 is put at its parent's origin; GetRole returns null when no role is registered,
        // so one must exist.
        GameManager.gameBase.GetRole(0).thisT.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 死亡动画（相机到角色死亡视角）
    /// </summary>
    /// <param name="completedAction"></param>
    /// <returns></returns>
    public IEnumerator DeadAnim(Action completedAction) 
    { 
        // Quarter-second countdown; the blend factor is 1 - animTime / maxAnimTime, so after 0.1 s
        // animTime is 0.15 and the factor is 0.4.
        float animTime = 0.25f; 
        float maxAnimTime = animTime; 
        Vector3 startPosition = animTarget.localPosition; 
        Quaternion startRotation = animTarget.localRotation; 
        // The target follows role 0 on the ground plane only: with the role at (1.5, 0.7, 20) the
        // target is (1.5, 2, 17), ignoring the role's height.
        Vector3 targetPosition = deadAnimData.position + new Vector3(GameManager.gameBase.GetRole(0).thisT.localPosition.x, 0, GameManager.gameBase.GetRole(0).thisT.localPosition.z); 
        Quaternion targetRotation = Quaternion.Euler(deadAnimData.eulerAngles); 
        while (animTime > 0)
        { 
              // Each step blends from the pose captured at the start, not the current one, so the
              // move is linear in time.
              animTarget.localPosition = Vector3.Lerp(startPosition, targetPosition, 1 - animTime / maxAnimTime); 
              
              animTarget.localRotation = Quaternion.Lerp(startRotation, targetRotation, 1 - animTime / maxAnimTime); 
              
              // Scaled time, so the tween slows with Time.timeScale and does not advance while it
              // is 0.
              animTime -= Time.deltaTime; 
              
              yield return 0; 
        }

        // The last loop step stops short of factor 1, so the final pose is set exactly before the
        // callback.
        animTarget.localPosition = targetPosition;
        animTarget.localRotation = targetRotation;
        if (completedAction != null) { completedAction(); }
    }

    /// <summary>
    /// 相机动画到正常视野
    /// </summary>
    /// <param name="completedAction"></param>
    /// <returns></returns>
    public IEnumerator ResetCameraAnim(Action completedAction)
    {
        float animTime = 0.25f;
        float maxAnimTime = animTime;
        Vector3 startPosition = animTarget.localPosition;
        Quaternion startRotation = animTarget.localRotation;
        // Unlike DeadAnim, the target is the fixed normalAnimData pose, independent of any role.
        Vector3 targetPosition = normalAnimData.position;
        Quaternion targetRotation = Quaternion.Euler(normalAnimData.eulerAngles);
        while (animTime > 0)
        {
            animTarget.localPosition = Vector3.Lerp(startPosition, targetPosition, 1 - animTime / maxAnimTime);
            animTarget.localRotation = Quaternion.Lerp(startRotation, targetRotation, 1 - animTime / maxAnimTime);
            animTime -= Time.deltaTime;
            yield return 0;
        }

        animTarget.localPosition = targetPosition;
        animTarget.localRotation = targetRotation;
        if (completedAction != null) { completedAction(); }
    }

    /// <summary>
    /// Shared by all instances: CloseupAnimPlay, ClseupAnimPlay, CloseUpAutoBack and Closeup check
    /// it first and set it, and a request made while it is true ends at once without calling its
    /// callback.
    /// </summary>
    public static bool isCloseUp = false;

    /// <summary>
    /// 相机特写并锁定玩家
    /// </summary>
    /// <param name="_animName"></param>
    /// <param name="_character"></param>
    /// <param name="_onComplete"></param>
    /// <returns></returns>
    public IEnumerator CloseupAnimPlay(string _animName, CharacterBase _character, Action _onComplete)
    {
        if (isCloseUp) yield break;
        // Stops automatic running and, with manualSetPos, hands role placement to this coroutine
        // for the length of the shot.
        GameManager.gameBase.CanForwardMove = false;
        RoleMoveCtrl.instance.manualSetPos = true;
        isCloseUp = true;
        // The component is disabled so it does not advance the clip by itself; the loop below sets
        // normalizedTime and samples manually.
        cameraAnim.enabled = false;
        AnimationState _currState = cameraAnim[_animName];
        // If the clip is missing, the state set above is restored before the early return.
        if (_currState == null)
        {
            Debug.LogWarning(cameraAnim.gameObject.name + " cont find the animation:" + _animName);
            cameraAnim.enabled = true;
            isCloseUp = false;
            // Forward running is restored only outside boss maps, matching the normal end of the
            // shot.
            if (GameManager.gameBase.isBoss == false)
            {
                GameManager.gameBase.CanForwardMove = true;
            }
            RoleMoveCtrl.instance.manualSetPos = false;
            yield break;
        }

        cameraAnim.Play(_animName);
        bool isPlaying = true;
        float _progressTime = 0f;
        float _timeAtLastFrame = 0f;
        float _timeAtCurrentFrame = 0f;
        float deltaTime = 0f;

        cameraAnim.Play(_animName);
        // Progress is measured with Time.time, so it follows the time scale.
        _timeAtLastFrame = Time.time;

        while (isPlaying)
        {
            _timeAtCurrentFrame = Time.time;
            deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
            _timeAtLastFrame = _timeAtCurrentFrame;

            _progressTime += deltaTime;
            // Example: a 2 s clip after 0.5 s of progress gets normalizedTime 0.25; Sample applies
            // that pose at once even though the component is disabled.
            _currState.normalizedTime = _progressTime / _currState.length;
            cameraAnim.Sample();

            // The step that reaches or passes the clip length is still sampled and applied before
            // the loop ends, so normalizedTime can then exceed 1.
            if (_progressTime >= _currState.length)
            {
                isPlaying = false;
            }

            // Resuming at end of frame, the camera copies animTarget's world pose and the
            // character is pinned to playerTarget[0]'s position and scale.
            yield return new WaitForEndOfFrame();
            transform.position = animTarget.position;
            transform.rotation = animTarget.rotation;
            _character.thisT.position = playerTarget[0].position;
            _character.thisT.localScale = playerTarget[0].localScale;
            // Sky tint and fog colour are read from animParame every frame, so changes to it
            // during the clip show up immediately.
            skyMat.SetColor("_Tint", animParame.skyColor);
            RenderSettings.fogColor = animParame.fogColor;
        }
        // The callback runs before the camera returns and before isCloseUp and the movement flags
        // are cleared, so a close-up started from it is dropped.
        if (_onComplete != null) { _onComplete(); }
        // Position comes from the stay point in world space, angles from its local Euler angles.
        transform.eulerAngles = cameraStayPoint.localEulerAngles;
        transform.position = cameraStayPoint.position;

        cameraAnim.enabled = true;
        isCloseUp = false;
        if (GameManager.gameBase.isBoss == false)
        {
            GameManager.gameBase.CanForwardMove = true;
        }
        RoleMoveCtrl.instance.manualSetPos = false;
    }

    /// <summary>
    /// 相机开场特写
    /// </summary>
    /// <param name="_animName"></param>
    /// <param name="_onComplete"></param>
    /// <returns></returns>
    public IEnumerator ClseupAnimPlay(string _animName,  Action _onComplete = null)
    {
        // Same clip sampling as CloseupAnimPlay, but forward running, role placement, the
        // character, sky and fog are left untouched; the callback is optional.
        if (isCloseUp) yield break;
        isCloseUp = true;
        cameraAnim.enabled = false;
        AnimationState _currState = cameraAnim[_animName];
        // A missing clip likewise restores the close-up flag and the animation component.
        if (_currState == null)
        {
            Debug.LogWarning(cameraAnim.gameObject.name + " cont find the animation:" + _animName);
            cameraAnim.enabled = true;
            isCloseUp = false;
            yield break;
        }
        bool isPlaying = true;
        float _progressTime = 0f;
        float _timeAtLastFrame = 0f;
        float _timeAtCurrentFrame = 0f;
        float deltaTime = 0f;

        cameraAnim.Play(_animName);
        _timeAtLastFrame = Time.time;

        while (isPlaying)
        {
            _timeAtCurrentFrame = Time.time;
            deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
            _timeAtLastFrame = _timeAtCurrentFrame;

            _progressTime += deltaTime;
            _currState.normalizedTime = _progressTime / _currState.length;
            cameraAnim.Sample();

            if (_progressTime >= _currState.length)
            {
                isPlaying = false;
            }

            // Only the camera follows animTarget here.
            yield return new WaitForEndOfFrame();
            transform.position = animTarget.position;
            transform.rotation = animTarget.rotation;
        }
        if (_onComplete != null) { _onComplete(); }
        transform.eulerAngles = cameraStayPoint.localEulerAngles;
        transform.position = cameraStayPoint.position;

        cameraAnim.enabled = true;
        isCloseUp = false;
    }

    /// <summary>
    /// 角色死亡时使用
    /// </summary>
    /// <param name="_target"></param>
    /// <param name="_bezier"></param>
    /// <param name="animTime"></param>
    /// <param name="_onCloseUpComplete"></param>
    /// <param name="_delayTime"></param>
    /// <param name="_onComeBack"></param>
    /// <returns></returns>
    public IEnumerator CloseUpAutoBack(Transform _target, Bezier _bezier, float animTime,
        System.Action _onCloseUpComplete, float _delayTime, System.Action _onComeBack)
    {
        if (isCloseUp) yield break;
        isCloseUp = true;
        cameraAnim.enabled = false;
        // Game time is frozen for the whole shot; every wait below counts Time.unscaledDeltaTime
        // so the shot still advances.
        Time.timeScale = 0f;
        float deltaTime = 0;
        // Outbound leg: the curve parameter runs from 0 to 1 over animTime, so 0.2 s into a 0.5 s
        // leg gives GetPointAtTime(0.4), while the camera keeps aiming one unit above the target.
        while (deltaTime <= animTime)
        {
            transform.position = _bezier.GetPointAtTime(deltaTime / animTime);
            transform.LookAt(_target.position + new Vector3(0, 1, 0));
            deltaTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }
        // The last outbound step can stop short of 1, so the curve's end point is set exactly.
        transform.position = _bezier.GetPointAtTime(1);
        if (_onCloseUpComplete != null) { _onCloseUpComplete(); _onCloseUpComplete = null; }

        deltaTime = 0;
        // Hold at the end point for _delayTime unscaled seconds.
        while (deltaTime < _delayTime)
        {
            deltaTime += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The return leg walks the same curve from 1 back to 0 over animTime.
        deltaTime = animTime;
        while (deltaTime >= 0)
        {
            transform.position = _bezier.GetPointAtTime(deltaTime / animTime);
            transform.LookAt(_target.position + new Vector3(0, 1, 0));
            deltaTime -= Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The camera finishes on the stay point, not on the curve's start.
        transform.position = cameraStayPoint.position;
        transform.localEulerAngles = cameraStayPoint.localEulerAngles;
        if (_onComeBack != null) { _onComeBack(); _onComeBack = null; }

        isCloseUp = false;
        // Time scale goes back to 1 whatever it was before the shot.
        Time.timeScale = 1f;
    }

    /// <summary>
    /// 角色特写
    /// </summary>
    /// <param name="_target"></param>
    /// <param name="_offect"></param>
    /// <param name="_timeScale"></param>
    /// <param name="_onComplete"></param>
    /// <returns></returns>
    public IEnumerator Closeup(Transform _target, Vector3 _offect, float _timeScale, Action _onComplete)
    {
        // Sets isCloseUp and the time scale and disables cameraAnim, but restores none of them;
        // ResetCamera does that afterwards.
        if (isCloseUp) yield break;
        isCloseUp = true;
        cameraAnim.enabled = false;
        Time.timeScale = _timeScale;
        float time = 0f;
        Vector3 targetPos;
        // The x offset is mirrored by side: a target at (2, 0, 10) with offset (1, 1.5, -3) gives
        // (1, 1.5, 7), and at x = -2 gives (-1, 1.5, 7), so the camera sits toward x = 0.
        if (_target.position.x > 0)
        {
            targetPos = _target.position + new Vector3(-_offect.x, _offect.y, _offect.z);
        }
        else
        {
            targetPos = _target.position + new Vector3(_offect.x, _offect.y, _offect.z);
        }
        // Each frame blends from the current position with a factor growing to 1 over about one
        // unscaled second, so the move eases out; the loop may end before the target is exactly
        // reached, and the position is not snapped.
        while (time < 1f)
        {
            Vector3 pathPos = Vector3.Lerp(transform.position, targetPos, time);
            // Aim is set before the position update, so each frame looks from the previous
            // position.
            transform.LookAt(_target.position + new Vector3(0, 1, 0));
            transform.position = pathPos;

            yield return new WaitForEndOfFrame();
            time += Time.unscaledDeltaTime;
        }
        if (_onComplete != null) { _onComplete(); _onComplete = null; }
    }

    /// <summary>
    /// 镜头回归
    /// </summary>
    /// <param name="_onComplete"></param>
    /// <returns></returns>
    public IEnumerator ResetCamera(Action _onComplete)
    {
        float time = 0f;
        // The factor rises by five times the unscaled delta, so the loop lasts about 0.04 s: at 60
        // fps it steps by about 0.083 and ends after three frames, each blending from the current
        // pose.
        while (time <= 0.2f)
        {
            Vector3 pathPos = Vector3.Lerp(transform.position, cameraStayPoint.position, time);
            Quaternion pathRoate = Quaternion.Lerp(transform.rotation, cameraStayPoint.rotation, time);
            transform.position = pathPos;
            transform.rotation = pathRoate;

            yield return new WaitForEndOfFrame();
            time += Time.unscaledDeltaTime * 5;
        }

        // The stay pose is then set exactly, and the cameraAnim and isCloseUp state left by
        // Closeup is restored.
        transform.eulerAngles = cameraStayPoint.localEulerAngles;
        transform.position = cameraStayPoint.position;
        cameraAnim.enabled = true;
        isCloseUp = false;
        // Time scale returns to 1 only when the game is not paused; otherwise it is left as it is.
        if (MainGameBase.GamePause == false)
        {
            Time.timeScale = 1f;
        }
        // The callback runs after all state has been restored.
        if (_onComplete != null) { _onComplete(); }
    }

    /// <summary>
    /// 当主角走到指定位置时，相机动画就会销毁
    /// </summary>
    /// <returns></returns>
    public IEnumerator CameraAnim()
    {
        float time = 3f;
        float maxTime = time;

        // Same main-menu pose as ResetMainSenceCamera.
        Vector3 targetPos = new Vector3(0f, 0.32f, -9.71f);
        Vector3 targetRot = new Vector3(-5, 180f, 0f);
        Transform cameraTransform = MyTransform;
        // The Animation component is removed even when the move below is skipped.
        Destroy(GameManager.instance.mainCamera.GetComponent<Animation>());
        // A cameraFlag of 1 or more skips the move and leaves the pose unchanged; a value of 1 is
        // reset to 0 so the next call moves, while larger values stay.
        if (CoreDataManager.Instance.cameraFlag >= 1)
        {
            if (CoreDataManager.Instance.cameraFlag == 1)
            {
                CoreDataManager.Instance.cameraFlag = 0;
            }
            yield break;
        }
        
        
        while (time > 0f)
        {
            // Time is taken off before the factor is computed, so the first frame already blends a
            // little; after 0.3 s of the 3 s the factor is 0.1, applied to the current pose.
            time -= Time.deltaTime;
            float per = time / maxTime;
            float pper = 1 - per;

            cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, targetPos, pper);
            cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.Euler(targetRot), pper);
            // Once within one unit of the target (squared distance at most 1), the countdown ends
            // early.
            if ((cameraTransform.localPosition - targetPos).sqrMagnitude <= 1)
            {
                time = 0;
            }

            yield return 0;
        }
        // The scene object with this name is destroyed if present, then the exact pose is set.
        GameObject animGo = GameObject.Find("scene_city_Anim");
        if (animGo != null)
        {
            Destroy(animGo);
        }
        cameraTransform.localEulerAngles = targetRot;
        cameraTransform.localPosition = targetPos;
    }

    /// <summary>
    /// 镜头数据
    /// </summary>
    public struct CameraAnimData
    {
        /// <summary>
        /// 镜头坐标
        /// </summary>
        public Vector3 position;
        /// <summary>
        /// 角度
        /// </summary>
        public Vector3 eulerAngles;
    }

}
