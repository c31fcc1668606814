/*
 * Handles touch input and collision during the corner-run sequence. Update works only while the
 * game is started, control is on, and either a corner run is active or testMode is set. It then
 * steps cornerMove, tracks touch 0, classifies at most one swipe per touch through CheckTouchNew,
 * and raycasts through CheckHit. Swipes set role 0 to QTEJump or QTERolling, or move the mover
 * left or right, and report guidance steps. Outside the guided step itself, they act only once
 * both the left and right slide guides are done. CheckHit damages the role on monster contact;
 * while rolling, it disables colliders it hits and flings them with DieAnim.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// Parkour ctrl.
/// </summary>
public class ParkourCtrl : MonoBehaviour
{
    public static ParkourCtrl instance;
    public GameObject fingerObj;
    /// <summary>
    /// The m_ start touch position.
    /// </summary>
    private Vector3 m_StartTouchPos;  
   /// <summary>
    /// The m_ last touch position.
    /// </summary>
    private Vector3 m_LastTouchPos=Vector3.zero;
    private float m_StartTouchTime;

    private PointCloudRegognizer m_moveListener;
    private FingerUpDetector m_downListener;
    private PointCloudGesture m_PointGesture;

    /// <summary>
    /// The hit mask.
    /// </summary>
    public LayerMask hitMask;

    public bool testMode = false;

    public bool canCtrl;

    /// <summary>
    /// Becomes true once a swipe is recognised. Further checks are then skipped until a new touch
    /// begins.
    /// </summary>
    private bool singleTouch = false;

    /// <summary>
    /// The dead zones are computed in Awake as the smaller of 50 px and 10% of the screen size. A
    /// 1080x1920 screen gives X=50 and Y=50; a 400x300 screen gives X=40 and Y=30.
    /// </summary>
    private float deadZoneRadius = 50f;
    private float deadZoneX =  50f;
    private float deadZoneY =  50f;

    //判定区域比例
    private float deadZoneXPer = 0.1f;
    private float deadZoneYPer = 0.1f;

    public float jumpX = 18;
    public float jumpY = 25;
    public float honX = 25;
    public float honY = 18;
    /// <summary>
    /// The hit.
    /// </summary>
    private RaycastHit downHit,forwordHit,beforeHit;
    private Ray downRay,forwordRay,beforeHitRay;



    public void Awake()
    {
        canCtrl = true;
        instance = this;

		float xDead = Screen.width * deadZoneXPer;
		deadZoneX = Mathf.Min (deadZoneRadius, xDead);

		float yDead = Screen.height * deadZoneYPer;
		deadZoneY = Mathf.Min (deadZoneRadius, yDead);
    }

	// Use this for initialization
	public void Start () {
	}

    public void StartParkourStyel()
    {
    }

    public void EndParkourStyel()
    {
    }

    /// <summary>
    /// Compares the gesture's start and end y: moving up gives QTEJump and moving down gives
    /// QTERolling. Equal y does nothing. The downward branch also completes the click guide step.
    /// </summary>
    private void OnCustomGesture(PointCloudGesture _gesture)
    {
        m_PointGesture = _gesture;

        if (m_PointGesture.StartPosition.y < m_PointGesture.Position.y)
        {
            if (!Guidance.instance.QteSlideUpGuide && Guidance.instance.GuiningType == eQteType.up)
            {
                Guidance.instance.GuideQteSlideUpSucced();
            }
            GameManager.gameBase.GetRole(0).type = CharacterType.QTEJump;
        }
        else if (m_PointGesture.StartPosition.y > m_PointGesture.Position.y)
        {
            if (!Guidance.instance.QteSlideDownGuide && Guidance.instance.GuiningType == eQteType.down)
            {
                Guidance.instance.GuideQteSlideDownSucced();
            }
            if (!Guidance.instance.QteClickGuide && Guidance.instance.GuiningType == eQteType.click)
            {
                Guidance.instance.GuideQteClickSucced();
            }
            GameManager.gameBase.GetRole(0).type = CharacterType.QTERolling;
        }
    }
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if (!MainGameBase.GameStart)
            return;
        if (!canCtrl)
            return;
        // Outside a corner run, input and collision are handled only in testMode.
        if (!GameManager.instance.CornerRun && !testMode)
            return;
        // The corner path mover is advanced from here on each frame that passes the checks above.
        GameManager.instance.cornerMove.UpdateMove();
        if (Input.touchCount > 0)
        {
            // A new touch resets the recognised flag and records the start position and time used
            // by CheckTouchNew.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                singleTouch = false;
                m_StartTouchPos = Input.GetTouch(0).position;
                m_StartTouchTime = Time.time;
            }
            m_LastTouchPos = Input.GetTouch(0).position;
            // The current position is tracked every frame, even after a swipe has been recognised.
            if (!singleTouch) CheckTouchNew();
        }

        // In testMode, collision checks are skipped.
        if (!testMode)
            CheckHit();

    }

    /// <summary>
    /// Runs for one second of scaled time. The object moves at (-20,20,20) per second, about that
    /// much in total, and spins on y and z at the rate picked below. yield return 0 waits one
    /// frame.
    /// </summary>
    public IEnumerator DieAnim(Transform obj)
    {
        float t = 1;
        // Int arguments select the int overload, giving a whole number from 600 to 899 degrees per
        // second.
        float eue = UnityEngine.Random.Range(600,900);
        while (t > 0)
        {
            t -= Time.deltaTime;
            obj.position += new Vector3(-20, 20, 20) * Time.deltaTime;
            obj.eulerAngles += new Vector3(0, eue, eue) * Time.deltaTime;
            yield return (0);
        }

    }
    /// <summary>
    /// Check the hit.
    /// </summary>
    private void CheckHit()
    {
        // The forward of the role's parent, which is the corner mover during a corner run.
        Vector3 forword = GameManager.gameBase.GetRole(0).thisT.parent.forward;

        // Rays start 0.5 above the role's root and one unit behind it along forward. The down ray
        // points along -up plus forward, a diagonal that Ray normalises.
        forwordRay = new Ray(GameManager.gameBase.GetRole(0).roleCtrl.rootTr.position + new Vector3(0,0.5f,0) - forword, forword);
        downRay = new Ray(GameManager.gameBase.GetRole(0).roleCtrl.rootTr.position +  new Vector3(0, 0.5f, 0) -forword, -GameManager.gameBase.GetRole(0).thisT.up + forword);

        beforeHitRay = new Ray(GameManager.gameBase.GetRole(0).roleCtrl.rootTr.position + new Vector3(0, 0.5f, 0) - forword, forword);
		if (GameManager.gameBase.GetRole (0).type != CharacterType.QTERolling) {
			// The forward ray reaches 1.8 and the diagonal ray 1. The diagonal is cast only when
			// the forward ray misses, so at most one Hit per frame.
			if (Physics.Raycast (forwordRay, out forwordHit, 1.8f, hitMask)) {
		        if (forwordHit.collider != null) {
					Hit(forwordHit.collider.gameObject);
				}
			} else if (Physics.Raycast (downRay, out downHit, 1f, hitMask)) {
				if (downHit.collider != null) {
					Hit(downHit.collider.gameObject);
				}
			} 
        } else {
			// While rolling, only a 2-unit forward ray is cast and no damage is dealt.
			if(Physics.Raycast (forwordRay, out forwordHit, 2f, hitMask))
			{
				if (forwordHit.collider != null) {
                    Debug.Log(forwordHit.collider.name);
                    Transform tran = forwordHit.collider.transform;
                    if (tran!=null)
                    {
                        if (tran.parent != null)
                        {
                            QTETrigger _qteTrigger = tran.parent.GetComponent<QTETrigger>();
                            // Disabled whenever the hit has a parent, so the same collider is not
                            // hit again. The fling happens only if the parent's QTETrigger allows
                            // CanFly.
                            forwordHit.collider.enabled = false;
                            if (_qteTrigger != null && _qteTrigger.CanFly())
                            {
                                StartCoroutine(DieAnim(tran));

                            }

                            
                        }
                        
                    }
					
				}
			}
        }
    }

    /// <summary>
    /// Hit the specified _hit.
    /// </summary>
    /// <param name="_hit">Hit.</param>
    private void Hit(GameObject _hit)
    {
        // Requires a MonsterCtrl on the hit object. The damage comes from GetColliderAttack.
        MonsterCtrl _monster = _hit.gameObject.GetComponent<MonsterCtrl>();
        int harmValue = _monster.monster.monsterInfo.GetColliderAttack;
        GameManager.gameBase.GetRole(0).Hit(12901, harmValue, NumericalType.Attack);
    }


    /// <summary>
    /// Recognises a swipe once either axis passes its dead zone, or either speed exceeds 200 px/s.
    /// For example, from (100,100) to (100,140) in 0.1 s: 40 &lt; 50, but 400 px/s &gt; 200, and
    /// the angle of 90 reads as up.
    /// </summary>
    public void CheckTouchNew()
    {
        Vector3 lastVectorLine = m_LastTouchPos - m_StartTouchPos;
        float horVec = m_LastTouchPos.x - m_StartTouchPos.x;
        float verVec = m_LastTouchPos.y - m_StartTouchPos.y;

		// On the frame a touch begins, the deltas and the elapsed time are both 0. The speeds are
		// then NaN, every comparison is false, and no swipe fires.
		float horSpeed = horVec / (Time.time - m_StartTouchTime);
		float verSpeed = verVec / (Time.time - m_StartTouchTime);
		if (Mathf.Abs(horVec) > deadZoneX || Mathf.Abs(verVec) > deadZoneY || Mathf.Abs(horSpeed) > 200 || Mathf.Abs(verSpeed) > 200) {
			// Negative angles are shifted into 0–360. Up is 45–135 inclusive, left is above 135 to
			// 225, down is above 225 to 315, and the rest is right.
			float angle = Mathf.Atan2(lastVectorLine.y, lastVectorLine.x) * Mathf.Rad2Deg;

			if (angle < 0) {
				angle += 360;
			}
			if (angle >= 45 && angle <= 135) { //上
				singleTouch = true;
				if (!Guidance.instance.QteSlideUpGuide && Guidance.instance.GuiningType == eQteType.up)
				{
					Guidance.instance.GuideQteSlideUpSucced();
				}
                // Jump and roll take effect only after both the left and right guide steps are
                // complete.
                if (Guidance.instance.QteSlideLeftGuide && Guidance.instance.QteSlideRightGuide)
                {
                    GameManager.gameBase.GetRole(0).type = CharacterType.QTEJump;
                }
			} else if (angle > 135 && angle <= 225) { //左
				singleTouch = true;
				// During the guided left step, completing the guide also moves the mover, and the
				// return ends the check.
				if (!Guidance.instance.QteSlideLeftGuide && Guidance.instance.GuiningType == eQteType.left)
				{
					Guidance.instance.GuideQteSlideLeftSucced();
					GameManager.instance.cornerMove.MoveToLeft();
					return;
				}
			    if (Guidance.instance.QteSlideLeftGuide && Guidance.instance.QteSlideRightGuide)
			    {
			        GameManager.instance.cornerMove.MoveToLeft();
			    }
			} else if (angle > 225 && angle <= 315) { //下
				singleTouch = true;
				if (!Guidance.instance.QteSlideDownGuide && Guidance.instance.GuiningType == eQteType.down)
				{
					Guidance.instance.GuideQteSlideDownSucced();
				}
				if (!Guidance.instance.QteClickGuide && Guidance.instance.GuiningType == eQteType.click)
				{
					Guidance.instance.GuideQteClickSucced();
				}
                if (Guidance.instance.QteSlideLeftGuide && Guidance.instance.QteSlideRightGuide)
                {
                    GameManager.gameBase.GetRole(0).type = CharacterType.QTERolling;
                }
			} else if (angle > 315 || angle < 45) { //右
				singleTouch = true;
				if (!Guidance.instance.QteSlideRightGuide && Guidance.instance.GuiningType == eQteType.right)
				{
					Guidance.instance.GuideQteSlideRightSucced();
					GameManager.instance.cornerMove.MoveToRight();
					return;
				}
			    if (Guidance.instance.QteSlideLeftGuide && Guidance.instance.QteSlideRightGuide)
			    {
			        GameManager.instance.cornerMove.MoveToRight();
			    }
			}
		}


    }



    /// <summary>
    /// A threshold-based swipe classifier. Its y delta is start minus current, so a negative value
    /// means upward. Vertical swipes need |dx| &lt; 18 and a y delta beyond 2.5 px.
    /// </summary>
    public void CheckTouch()
    {
		// The vertical and horizontal checks are independent, so one call can fire both. For
		// example, dx=+10 and dy=+10 triggers both up and right.
		if (Mathf.Abs(m_StartTouchPos.x - m_LastTouchPos.x) < 18f && m_StartTouchPos.y - m_LastTouchPos.y < -2.5f)
        {
			singleTouch = true;
			if (!Guidance.instance.QteSlideUpGuide && Guidance.instance.GuiningType == eQteType.up)
			{
				Guidance.instance.GuideQteSlideUpSucced();
			}
            if (Guidance.instance.QteSlideLeftGuide && Guidance.instance.QteSlideRightGuide)
            {
                GameManager.gameBase.GetRole(0).type = CharacterType.QTEJump;
            }
        }
        else if (Mathf.Abs(m_StartTouchPos.x - m_LastTouchPos.x) < 18f && m_StartTouchPos.y - m_LastTouchPos.y > 2.5f)
        {
			singleTouch = true;
			if (!Guidance.instance.QteSlideDownGuide && Guidance.instance.GuiningType == eQteType.down)
			{
				Guidance.instance.GuideQteSlideDownSucced();
			}
			if (!Guidance.instance.QteClickGuide && Guidance.instance.GuiningType == eQteType.click)
			{
				Guidance.instance.GuideQteClickSucced();
			}
            if (Guidance.instance.QteSlideLeftGuide && Guidance.instance.QteSlideRightGuide)
            {
                GameManager.gameBase.GetRole(0).type = CharacterType.QTERolling;
            }
        }


        //横向滑动
        if (m_StartTouchPos.x - m_LastTouchPos.x > 2.5f && Mathf.Abs(m_StartTouchPos.y - m_LastTouchPos.y) < 18f)
        {
			singleTouch = true;
			if (!Guidance.instance.QteSlideLeftGuide && Guidance.instance.GuiningType == eQteType.left)
			{
				Guidance.instance.GuideQteSlideLeftSucced();
				GameManager.instance.cornerMove.MoveToLeft();
				return;
			}
            if (Guidance.instance.QteSlideLeftGuide && Guidance.instance.QteSlideRightGuide)
            {
                GameManager.instance.cornerMove.MoveToLeft();
            }
        }
        else if (m_StartTouchPos.x - m_LastTouchPos.x < -2.5f && Mathf.Abs(m_StartTouchPos.y - m_LastTouchPos.y) < 18f)
        {
			singleTouch = true;
			if (!Guidance.instance.QteSlideRightGuide && Guidance.instance.GuiningType == eQteType.right)
			{
				Guidance.instance.GuideQteSlideRightSucced();
				GameManager.instance.cornerMove.MoveToRight();
				return;
			}
            if (Guidance.instance.QteSlideLeftGuide && Guidance.instance.QteSlideRightGuide)
            {
                GameManager.instance.cornerMove.MoveToRight();
            }
        }
    }
}
