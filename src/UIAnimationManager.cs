/*
 * Drives NGUI entrance and feedback animations for UI panels through one lazily created shared
 * instance. Most numbered UIEffect methods spawn a prefab from Resources under a given parent,
 * read its named children through UIItemManager's string indexer, and attach TweenPosition or
 * TweenScale components, chaining later steps in onFinished callbacks. Methods returning
 * IEnumerator do nothing until a MonoBehaviour runs them with StartCoroutine; they time their
 * steps with WaitForSeconds or by summing Time.deltaTime each frame. Spawned effect items stay
 * under their parent until DestoryEffObj clears its children.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIAnimationManager
{
    #region 单例

    private static UIAnimationManager m_instance;

    //存储缩放特效的IEnumerator
    private IEnumerator ie;

    public UIAnimationManager() { }

    /// <summary>
    /// Creates the instance on first read and returns that same object on every later read.
    /// </summary>
    public static UIAnimationManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UIAnimationManager();

            }
            return m_instance;
        }
    }
    #endregion

    #region 功能UI中的组件特效
    /// <summary>
    /// 权限选择--颜色选择UI中左右面板显示与隐藏
    /// </summary>
    /// <param name="leftObj"></param>
    /// <param name="rightObj"></param>
    public void UIEffect_001(GameObject leftObj, GameObject rightObj, Vector3 _tarPos1, Vector3 _tarPos2,Vector3 _po1, Vector3 _po2, float _Delaytime = 0f)
    {
        // Both panels snap to their start positions first, so the slide always begins from _po1
        // and _po2 wherever an earlier call left them.
        Vector3 tarPos1 = _tarPos1;
        Vector3 tarPos2 = _tarPos2;

        leftObj.transform.localPosition = _po1;
        rightObj.transform.localPosition = _po2;

        // Each call adds fresh TweenPosition components. The finish handlers below destroy them
        // after the 0.3 s move, so repeated calls do not leave stacked tweens on the same
        // transform.
        TweenPosition twp01 = leftObj.AddComponent<TweenPosition>();
        TweenPosition twp02 = rightObj.AddComponent<TweenPosition>();

        twp01.from = _po1;
        twp01.to = tarPos1;
        twp01.duration = 0.3f;
        twp01.delay = _Delaytime;
        twp01.style = UITweener.Style.Once;
        // ignoreTimeScale keeps the slide running even when Time.timeScale is 0.
        twp01.ignoreTimeScale = true;
        // Clearing first means only the destroy handler runs when this tween finishes.
        twp01.onFinished.Clear();
        twp01.AddOnFinished(delegate
        {
            GameObject.Destroy(twp01);
        });


        twp02.from = _po2;
        twp02.to = tarPos2;
        twp02.duration = 0.3f;
        twp02.delay = _Delaytime;
        twp02.style = UITweener.Style.Once;
        twp02.ignoreTimeScale = true;
        twp02.onFinished.Clear();
        twp02.AddOnFinished(delegate
        {
            GameObject.Destroy(twp02);
        });


        // Both tweens share duration and delay, so the panels arrive together, _Delaytime + 0.3 s
        // after the call.
        twp01.PlayForward();

        twp02.PlayForward();
    }
    /// <summary>
    /// 功能UI中的按钮位置效果
    /// </summary>
    /// <param name="_btnObj">操作Obj</param>
    /// <param name="_targetPo">目标位置</param>
    /// <param name="_effObjPa">特效挂载父节点</param>
    /// <param name="_originPo">初始位置</param>
    public void UIEffect_002(GameObject _btnObj, Vector3 _targetPo, GameObject _effObjPa, Vector3 _originPo, float _delayTime = 0f)
    {
        Vector3 _tarPo = _targetPo;
        // The button snaps to the effect's start point so both begin from the same spot.
        _btnObj.transform.localPosition = _originPo;

        // The spawned Effect02Item is not destroyed by this method; DestoryEffObj on _effObjPa
        // removes it.
        GameObject _effObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>("UI/AnimationItem/Effect02Item"));
        _effObj.transform.localPosition = _originPo;
        UIItemManager _manager = _effObj.GetComponent<UIItemManager>();

        TweenPosition _twp01 = _effObj.AddComponent<TweenPosition>();

        _twp01.from = _originPo;
        // The effect flies to the parent's local origin, so _effObjPa's position decides where the
        // highlight settles.
        _twp01.to = Vector3.zero;
        _twp01.duration = 0.3f;
        _twp01.delay = _delayTime;
        _twp01.style = UITweener.Style.Once;
        _twp01.ignoreTimeScale = true;
        _twp01.onFinished.Clear();
        // On arrival, the corner children Obj_Corner01 to Obj_Corner04 are shown and their preset
        // TweenPosition played. The prefab must contain all four names, each with a TweenPosition,
        // or the loop hits a null reference.
        _twp01.AddOnFinished(delegate
        {
            string _str = "Obj_Corner0";
            for (int i = 1; i <= 4; i++)
            {
                string _s = _str + i.ToString();
                GameObject _Object = _manager[_s] as GameObject;
                _Object.SetActive(true);
                TweenPosition _tw = _Object.GetComponent<TweenPosition>();
                _tw.PlayForward();
            }

        });

        TweenPosition _twp02 = _btnObj.AddComponent<TweenPosition>();
        _twp02.from = _originPo;
        _twp02.to = _tarPo;
        _twp02.duration = 0.2f;
        // Starting 0.1 s later with a 0.2 s duration, the button lands at _delayTime + 0.3 s, the
        // moment the effect reaches the origin. For example, with _delayTime 0.5 both finish 0.8 s
        // after the call.
        _twp02.delay = _delayTime + 0.1f;
        _twp02.style = UITweener.Style.Once;
        _twp02.ignoreTimeScale = true;
    }
    /// <summary>
    /// 游戏主界面按钮进场效果03
    /// </summary>
    /// <param name="_btnObj"></param>
    /// <param name="_targetPo"></param>
    /// <param name="_effObjPa"></param>
    /// <param name="_originPo"></param>
    /// <param name="_delayTime"></param>
    public void UIEffect_003(GameObject _btnObj, Vector3 _targetPo, GameObject _effObjPa, Vector3 _originPo, float _delayTime)
    {
        Vector3 _tarPo = _targetPo;
        _btnObj.transform.localPosition = _originPo;

        // Same sequence as UIEffect_002, but with the Effect03Item prefab and a required delay.
        GameObject _effObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>("UI/AnimationItem/Effect03Item"));
        _effObj.transform.localPosition = _originPo;
        UIItemManager _manager = _effObj.GetComponent<UIItemManager>();

        TweenPosition _twp01 = _effObj.AddComponent<TweenPosition>();

        _twp01.from = _originPo;
        _twp01.to = Vector3.zero;
        _twp01.duration = 0.3f;
        _twp01.delay = _delayTime;
        _twp01.style = UITweener.Style.Once;
        _twp01.ignoreTimeScale = true;
        _twp01.onFinished.Clear();
        _twp01.AddOnFinished(delegate
        {
            string _str = "Obj_Corner0";
            for (int i = 1; i <= 4; i++)
            {
                string _s = _str + i.ToString();
                GameObject _Object = _manager[_s] as GameObject;
                _Object.SetActive(true);
                TweenPosition _tw = _Object.GetComponent<TweenPosition>();
                _tw.PlayForward();
            }

        });

        TweenPosition _twp02 = _btnObj.AddComponent<TweenPosition>();
        _twp02.from = _originPo;
        _twp02.to = _tarPo;
        _twp02.duration = 0.2f;
        _twp02.delay = _delayTime + 0.1f;
        _twp02.style = UITweener.Style.Once;
        _twp02.ignoreTimeScale = true;
    }
    /// <summary>
    /// 功能UI中的提示语
    /// </summary>
    /// <param name="_effObjPa"></param>
    /// <param name="_key"></param>
    public void UIEffect_004(GameObject _effObjPa, string _key)
    {
        // Spawns the tip item under _effObjPa and writes _key into its Label_Title; no tween is
        // added here.
        GameObject _effObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>("UI/AnimationItem/Effect04Item"));
        UIItemManager _manager = _effObj.GetComponent<UIItemManager>();
        _manager["Label_Title"] = _key;
    }
    public void UIEffect_005(GameObject _effObjPa, Vector3 _originPo, float _delayTime = 0f)
    {

        // Spawns Effect05Item at _originPo and slides it to the parent's origin over 0.2 s after
        // _delayTime.
        GameObject _effObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>("UI/AnimationItem/Effect05Item"));
        _effObj.transform.localPosition = _originPo;
        UIItemManager _manager = _effObj.GetComponent<UIItemManager>();



        // The gear references are fetched up front so the finish handler can capture them; both
        // are switched on only once the slide ends.
        GameObject GearL = _manager["Obj_GearL"] as GameObject;
        GameObject GearR = _manager["Obj_GearR"] as GameObject;

        TweenPosition _twp01 = _effObj.AddComponent<TweenPosition>();

        _twp01.from = _originPo;
        _twp01.to = Vector3.zero;
        _twp01.duration = 0.2f;
        _twp01.delay = _delayTime;
        _twp01.style = UITweener.Style.Once;
        _twp01.ignoreTimeScale = true;
        _twp01.onFinished.Clear();
        _twp01.AddOnFinished(delegate
        {
            GearL.SetActive(true);
            GearR.SetActive(true);
        });
    }
    /// <summary>
    /// ToString yields "_01", "_02" or "_03", which UIEffect_006 appends to pick the prefab. For
    /// example, _02 loads UI/AnimationItem/Effect06Item_02, so a prefab must exist for each member
    /// used.
    /// </summary>
    public enum PipeType
    {
        _01, _02, _03
    }

    /// <summary>
    /// Pipe entrance: after _delayTime, the two pipes appear _distance outside their rest positions
    /// and tilted, then straighten and slide inward.
    /// </summary>
    public IEnumerator UIEffect_006(GameObject _effObjPa, Vector3 _po01, Vector3 _po02, PipeType _type, float _distance, float _delayTime)
    {
        // The left pipe starts further left and the right pipe further right. For example, _po01.x
        // of -100 with _distance 50 starts the left pipe at x -150.
        Vector3 po01 = new Vector3(_po01.x - _distance, _po01.y, _po01.z);
        Vector3 po02 = new Vector3(_po02.x + _distance, _po02.y, _po02.z);

        yield return new WaitForSeconds(_delayTime);

        string _path = "UI/AnimationItem/Effect06Item";
        _path += _type.ToString();

        GameObject EffObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>(_path));

        UIItemManager _manager = EffObj.GetComponent<UIItemManager>();
        GameObject ObjL = _manager["Obj_PipeL"] as GameObject;
        GameObject ObjR = _manager["Obj_PipeR"] as GameObject;

        ObjL.transform.localPosition = po01;
        ObjR.transform.localPosition = po02;

        // Both pipes are tilted -45 degrees about z, the left one also turned 180 about y, for the
        // first 0.1 s, then set upright just before sliding.
        ObjL.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, -45));
        ObjR.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -45));

        ObjL.SetActive(true);
        ObjR.SetActive(true);

        yield return new WaitForSeconds(0.1f);
        ObjL.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
        ObjR.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        TweenPosition twL = ObjL.AddComponent<TweenPosition>();
        TweenPosition twR = ObjR.AddComponent<TweenPosition>();


        twL.from = po01;
        twL.to = _po01;
        twL.duration = 0.1f;
        // The slide waits another 0.1 s and lasts 0.1 s, so the pipes rest at _po01 and _po02
        // about _delayTime + 0.3 s after the coroutine starts.
        twL.delay = 0.1f;
        twL.style = UITweener.Style.Once;
        twL.ignoreTimeScale = true;

        twR.from = po02;
        twR.to = _po02;
        twR.duration = 0.1f;
        twR.delay = 0.1f;
        twR.style = UITweener.Style.Once;
        twR.ignoreTimeScale = true;
    }
    /// <summary>
    /// Places the pipes directly at their rest positions after _delayTime, with no tilt or tween.
    /// </summary>
    public IEnumerator UIEffect_006(GameObject _effObjPa, Vector3 _po01, Vector3 _po02, PipeType _type, float _delayTime)
    {
        Vector3 po01 = _po01;
        Vector3 po02 = _po02;

        yield return new WaitForSeconds(_delayTime);

        string _path = "UI/AnimationItem/Effect06Item";
        _path += _type.ToString();

        GameObject EffObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>(_path));

        UIItemManager _manager = EffObj.GetComponent<UIItemManager>();
        GameObject ObjL = _manager["Obj_PipeL"] as GameObject;
        GameObject ObjR = _manager["Obj_PipeR"] as GameObject;

        ObjL.transform.localPosition = po01;
        ObjR.transform.localPosition = po02;

        ObjL.SetActive(true);
        ObjR.SetActive(true);


    }
    /// <summary>
    /// Slides the pipes from _OriginPo01 and _OriginPo02 to _TarRo01 and _TarPo02 over 0.2 s,
    /// starting right after _delayTime.
    /// </summary>
    public IEnumerator UIEffect_006(GameObject _effObjPa, Vector3 _TarRo01, Vector3 _TarPo02, Vector3 _OriginPo01, Vector3 _OriginPo02, PipeType _type, float _delayTime)
    {
        yield return new WaitForSeconds(_delayTime);

        string _path = "UI/AnimationItem/Effect06Item";
        _path += _type.ToString();

        GameObject EffObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>(_path));

        UIItemManager _manager = EffObj.GetComponent<UIItemManager>();
        GameObject ObjL = _manager["Obj_PipeL"] as GameObject;
        GameObject ObjR = _manager["Obj_PipeR"] as GameObject;

        ObjL.transform.localPosition = _OriginPo01;
        ObjR.transform.localPosition = _OriginPo02;
        ObjL.SetActive(true);
        ObjR.SetActive(true);

        TweenPosition twL = ObjL.AddComponent<TweenPosition>();
        TweenPosition twR = ObjR.AddComponent<TweenPosition>();


        twL.from = _OriginPo01;
        twL.to = _TarRo01;
        twL.duration = 0.2f;
        twL.delay = 0f;
        twL.style = UITweener.Style.Once;
        twL.ignoreTimeScale = true;

        twR.from = _OriginPo02;
        twR.to = _TarPo02;
        twR.duration = 0.2f;
        twR.delay = 0f;
        twR.style = UITweener.Style.Once;
        twR.ignoreTimeScale = true;
    }
    public void UIEffect_007(GameObject _btnObj, GameObject _effObjPa, Vector3 _originPo, float _delayTime = 0f)
    {
        // The button's target is its current local position, read before it is moved to _originPo.
        // The rest matches UIEffect_002 with the Effect07Item prefab.
        Vector3 _tarPo = _btnObj.transform.localPosition;
        _btnObj.transform.localPosition = _originPo;

        GameObject _effObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>("UI/AnimationItem/Effect07Item"));
        _effObj.transform.localPosition = _originPo;
        UIItemManager _manager = _effObj.GetComponent<UIItemManager>();

        TweenPosition _twp01 = _effObj.AddComponent<TweenPosition>();

        _twp01.from = _originPo;
        _twp01.to = Vector3.zero;
        _twp01.duration = 0.3f;
        _twp01.delay = _delayTime;
        _twp01.style = UITweener.Style.Once;
        _twp01.ignoreTimeScale = true;
        _twp01.onFinished.Clear();
        _twp01.AddOnFinished(delegate
        {
            string _str = "Obj_Corner0";
            for (int i = 1; i <= 4; i++)
            {
                string _s = _str + i.ToString();
                GameObject _Object = _manager[_s] as GameObject;
                _Object.SetActive(true);
                TweenPosition _tw = _Object.GetComponent<TweenPosition>();
                _tw.PlayForward();
            }

        });

        TweenPosition _twp02 = _btnObj.AddComponent<TweenPosition>();
        _twp02.from = _originPo;
        _twp02.to = _tarPo;
        _twp02.duration = 0.2f;
        _twp02.delay = _delayTime + 0.1f;
        _twp02.style = UITweener.Style.Once;
        _twp02.ignoreTimeScale = true;
    }

    /// <summary>
    /// Spawns Effect08Item_01 with no text. The overload below uses Effect08Item_02 and fills its
    /// Label_Title.
    /// </summary>
    public void UIEffect_008(GameObject _effObjPa)
    {
        GameObject _effObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>("UI/AnimationItem/Effect08Item_01"));
    }

    public void UIEffect_008(GameObject _effObjPa, string _key)
    {
        GameObject _effObj = NGUITools.AddChild(_effObjPa, Resources.Load<GameObject>("UI/AnimationItem/Effect08Item_02"));
        UIItemManager _manager = _effObj.GetComponent<UIItemManager>();
        _manager["Label_Title"] = _key;
    }
    #endregion

    /// <summary>
    /// 面板缩放
    /// </summary>
    /// <param name="_obj">面板物体</param>
    public void Effect_ViewTwScale(GameObject _obj)
    {
        // Squashing Y to 0.01 before activation makes the panel unfold vertically to full size
        // over 0.1 s instead of appearing at once.
        _obj.transform.localScale = new Vector3(1, 0.01f, 1);
        _obj.SetActive(true);
        TweenScale _sc01 = TweenScale.Begin(_obj, 0.1f, new Vector3(1, 1, 1));
        _sc01.ignoreTimeScale = true;
    }
    /// <summary>
    /// 获取面板缩放动画
    /// </summary>
    /// <param name="_obj"></param>
    /// <returns></returns>
    public TweenScale Effect_GetViewTwScale(GameObject _obj)
    {
        // Same unfold as Effect_ViewTwScale with ease-in. The tween is returned so the caller can
        // hook onFinished or adjust it.
        _obj.transform.localScale = new Vector3(1, 0.01f, 1);
        _obj.SetActive(true);
        TweenScale _sc01 = TweenScale.Begin(_obj, 0.1f, new Vector3(1, 1, 1));
        _sc01.method = UITweener.Method.EaseIn;

        return _sc01;

    }

    /// <summary>
    /// 角色属性UI入场特效
    /// </summary>
    /// <param name="_objPa"></param>
    /// <param name="_line"></param>
    /// <param name="_title"></param>
    /// <param name="_startPos"></param>
    public void Effect_RoleInfo(GameObject _objPa, GameObject _line, GameObject _title, Vector3 _startPos)
    {
        // The line and title stay hidden until their turn in the chain.
        _line.SetActive(false);
        _title.SetActive(false);

        _objPa.transform.localScale = new Vector3(1, 0.01f, 1);
        _objPa.SetActive(true);

        // Three stages are chained through onFinished lists: the parent unfolds over 0.3 s, then
        // the line grows horizontally over 0.3 s, then the title unfolds over 0.2 s, about 0.8 s
        // in total.
        List<EventDelegate> eventLst = new List<EventDelegate>();

        List<EventDelegate> eventLst02 = new List<EventDelegate>();
        eventLst02.Add(new EventDelegate(delegate ()
        {
            _title.transform.localScale = new Vector3(1, 0.01f, 1);
            _title.SetActive(true);
            TweenScale _sc02 = TweenScale.Begin(_title, 0.2f, new Vector3(1, 1, 1));
            _sc02.method = UITweener.Method.EaseIn;

        }));
        eventLst.Add(new EventDelegate(delegate ()
        {
            _line.transform.localScale = new Vector3(0.01f, 1, 1);
            _line.SetActive(true);
            TweenScale _sc01 = TweenScale.Begin(_line, 0.3f, new Vector3(1, 1, 1));
            // TweenScale.Begin can reuse a tween already on the object, so assigning the list
            // replaces handlers left from an earlier run instead of adding to them.
            _sc01.onFinished = eventLst02;
        }));

        //节点动画01
        TweenScale _sca = TweenScale.Begin(_objPa, 0.3f, new Vector3(1, 1, 1));
        _sca.onFinished = eventLst;
    }
    /// <summary>
    /// 数值形式跳动缩放
    /// </summary>
    /// <param name="_obj"></param>
    /// <returns></returns>
    public IEnumerator Effect_FFChange(UIItemManager _manager, string _str, GameObject _obj, int _num01, int _num02)
    {
        Debug.Log(_num01 + "     " + _num02);
        // Snaps the object to normal scale in 0.01 s, then waits 0.03 s so that reset has finished
        // before the pop.
        TweenScale _scale02 = TweenScale.Begin(_obj, 0.01f, new Vector3(1f, 1f, 1f));

        yield return new WaitForSeconds(0.03f);

        // Counts the slot under _str from 0 up to _num01 over about 0.3 s. The coroutine runs on
        // _manager because this class is not a MonoBehaviour.
        NumberChangeEff _numEff = new NumberChangeEff(_manager, _str);
        _numEff.orginNum = 0;
        _numEff.tarNum = _num01;
        _manager.StartCoroutine(NumberChangeEff.UIEffect_NumChange(_numEff));

        // While counting, the object grows to 1.5x over 0.3 s, then shrinks back over 0.2 s. Only
        // then is the same slot replaced with " + " and _num02. For example, _num01 50 and _num02
        // 10 count up to 50 and end showing " + 10".
        TweenScale _sc01 = TweenScale.Begin(_obj, 0.3f, new Vector3(1.5f, 1.5f, 1.5f));
        _sc01.ignoreTimeScale = true;
        _sc01.Play();
        // Clearing is needed because Begin may reuse a tween whose handlers from an earlier call
        // would otherwise run again.
        _sc01.onFinished.Clear();
        _sc01.AddOnFinished(delegate
        {
            TweenScale _scale = TweenScale.Begin(_obj, 0.2f, new Vector3(1f, 1f, 1f));
            _scale.onFinished.Clear();
            _scale.AddOnFinished(delegate
            {
                _manager[_str] = " + " + _num02;
            });
        });
    }
    /// <summary>
    /// 权限属性效果
    /// </summary>
    /// <returns></returns>
    public IEnumerator Effect_Ability(GameObject[] objs, UIItemManager _manager, float _value)
    {
        // Converts _value to a count of lit segments out of 18, rounding up. For example, 0.5
        // gives 9.0 and lights 9; 0.51 gives 9.18 and lights 10.
        float _index = _value * 18;
        int index = (int)_index;
        if (_index - index > 0)
        {
            index++;
        }


        // All segments go dark first, so a smaller value than last time leaves none lit from
        // before.
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].SetActive(false);
        }

        // Segments below the count light in order, 0.06 s apart, each restarting its child
        // Animation from the local origin. Every lit entry needs an Animation somewhere in its
        // children.
        for (int i = 0; i < objs.Length; i++)
        {
            if (i < index)
            {
                objs[i].SetActive(true);
                objs[i].GetComponentInChildren<Animation>().gameObject.transform.localPosition = Vector3.zero;
                objs[i].GetComponentInChildren<Animation>().Play();

                yield return new WaitForSeconds(0.06f);
            }
            else
            {
                objs[i].SetActive(false);
            }
        }
        yield return 0;
    }

    /// <summary>
    /// 角色属性点击Btn效果
    /// </summary>
    /// <returns></returns>
    public IEnumerator Effect_Ability(GameObject _objBg, UIItemManager _manager, string _key, float _value, GameObject _objLabel, Vector3 _startPos, float _delayTime)
    {
        // The background, the value and the label are reset and hidden before the delay, so they
        // start from zero when they appear.
        _objBg.SetActive(false);

        _manager[_key] = 0f;

        _objLabel.SetActive(false);
        // The label starts 5 units below _startPos at 0.1 height, then rises and unfolds to
        // _startPos over 0.15 s.
        _objLabel.transform.localPosition = _startPos - new Vector3(0, 5f, 0);

        yield return new WaitForSeconds(_delayTime);

        float maxTime = 0.3f;
        float time = 0;

        _objBg.SetActive(true);
        _objLabel.SetActive(true);
        _objLabel.transform.localScale = new Vector3(1, 0.1f, 1);
        TweenScale _scale02 = TweenScale.Begin(_objLabel, 0.15f, new Vector3(1f, 1f, 1f));
        _scale02.method = UITweener.Method.EaseIn;
        TweenPosition _twp01 = TweenPosition.Begin(_objLabel, 0.15f, _startPos);
        _twp01.method = UITweener.Method.EaseIn;

        // The value under _key climbs linearly from 0 to _value over 0.3 s. For example, _value 80
        // shows 40 at 0.15 s.
        while (time < maxTime)
        {
            time += Time.deltaTime;
            if (time / maxTime > 1)
            {
                _manager[_key] = _value;
                break;
            }
            _manager[_key] = time / maxTime * _value;
            yield return new WaitForFixedUpdate();
        }
        // Ensures the slot ends at exactly _value however the loop exited.
        _manager[_key] = _value;
    }

    /// <summary>
    /// 进场效果
    /// </summary>
    /// <returns></returns>
    public IEnumerator Effect_ObjIn(GameObject[] _objArr, int _count, bool _isForward, float _delayTime)
    {
        // All objects start hidden, including any beyond _count.
        for (int i = 0; i < _objArr.Length; i++)
        {
            _objArr[i].SetActive(false);
        }
        yield return new WaitForSeconds(_delayTime);

        int count = 0;
        float time = 0;
        // One object is revealed every 0.1 s, so _count objects need 0.1 * _count seconds, for
        // example 0.5 s for 5.
        float maxTime = 0.1f * _count;
        float markTime = 0;


        while (time < maxTime)
        {
            time += Time.deltaTime;
            if (time - markTime >= 0.1)
            {
                markTime = time;
                count++;
                // Forward reveals from index 0 upward; backward reveals from the last index down.
                // For example, with 5 objects, counts 1, 2 and 3 show indexes 4, 3 and 2. _count
                // must not exceed _objArr.Length.
                _objArr[_isForward ? count - 1 : _objArr.Length - count].SetActive(true);
                _objArr[_isForward ? count - 1 : _objArr.Length - count].SetActive(true);

                if (count == _count)
                {
                    break;
                }

            }
            yield return new WaitForFixedUpdate();
        }
        // Summed frame time can overshoot, so the loop may reach maxTime before count hits _count.
        // For example, with 0.07 s frames and _count 3, only two are revealed by 0.35 s. This pass
        // turns on the first _count objects from the chosen end so none stay hidden.
        if (_isForward)
        {
            int index = 0;
            for (int i = 0; i < _objArr.Length; i++)
            {
                if (index < _count)
                {
                    _objArr[i].SetActive(true);
                }
                index++;
            }
        }
        else
        {
            int index = 0;
            for (int i = _objArr.Length - 1; i >= 0; i--)
            {
                if (index < _count)
                {
                    _objArr[i].SetActive(true);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// 角色详细属性描述效果
    /// </summary>
    /// <returns></returns>
    public IEnumerator Effect_RoleDescription(GameObject _objLine, GameObject _objDescription, float _delayTime)
    {
        // Both parts are hidden during _delayTime. Then the line appears at once and the
        // description unfolds from 0.4 height to full over 0.3 s.
        _objLine.SetActive(false);
        _objDescription.SetActive(false);

        yield return new WaitForSeconds(_delayTime);

        _objLine.SetActive(true);
        _objDescription.SetActive(true);
        _objDescription.transform.localScale = new Vector3(1, 0.4f, 1);
        TweenScale _scaleDes = TweenScale.Begin(_objDescription, 0.3f, new Vector3(1, 1, 1));
        _scaleDes.method = UITweener.Method.EaseIn;

    }
    /// <summary>
    /// 复活界面特效
    /// </summary>
    /// <param name="_obj"></param>
    public void Eff_ReliveBiew(GameObject _obj, GameObject _labelObj, GameObject _shadow, GameObject _line, Action _action)
    {
        // The panel starts 500 units above its current local position and drops back to it over
        // 0.8 s, unaffected by time scale.
        Vector3 _pos = _obj.transform.localPosition;
        _obj.transform.localPosition = new Vector3(0, 500, 0) + _pos;
        _line.SetActive(false);
        _obj.SetActive(true);
        _shadow.SetActive(false);
        _labelObj.SetActive(false);

        TweenPosition _twp01 = TweenPosition.Begin(_obj, 0.8f, _pos);
        _twp01.onFinished.Clear();
        _twp01.AddOnFinished(delegate
            {
                // The label is squashed before the branch, so whenever it is shown it unfolds from
                // 0.1 height over 0.5 s.
                _labelObj.transform.localScale = new Vector3(1, 0.1f, 1);
                // With ReliveCount above 1 and IsShowDiamonds equal to 2, the label and line stay
                // hidden; every other case shows both.
                if (CoreDataManager.Instance.ReliveCount > 1)
                {
                    if (SDKSwitch.Instance.IsShowDiamonds == 1)
                    {
                        _labelObj.SetActive(true);
                        _line.SetActive(true);
                        TweenScale _scale = TweenScale.Begin(_labelObj, 0.5f, new Vector3(1, 1, 1));
                        _scale.ignoreTimeScale = true;
                    }
                    else if (SDKSwitch.Instance.IsShowDiamonds == 2)
                    {
                        _labelObj.SetActive(false);
                        _line.SetActive(false);
                        TweenScale _scale = TweenScale.Begin(_labelObj, 0.5f, new Vector3(1, 1, 1));
                        _scale.ignoreTimeScale = true;
                    }
                    else
                    {
                        _labelObj.SetActive(true);
                        _line.SetActive(true);
                        TweenScale _scale = TweenScale.Begin(_labelObj, 0.5f, new Vector3(1, 1, 1));
                        _scale.ignoreTimeScale = true;
                    }
                }
                else
                {
                    _labelObj.SetActive(true);
                    _line.SetActive(true);
                    TweenScale _scale = TweenScale.Begin(_labelObj, 0.5f, new Vector3(1, 1, 1));
                    _scale.ignoreTimeScale = true;
                }
                // _action runs on every path once the drop has finished and the label is handled;
                // it must not be null.
                _action();
            });
        _shadow.SetActive(false);
        _twp01.ignoreTimeScale = true;


    }

    /// <summary>
    /// 使物体旋转一定时间
    /// </summary>
    /// <param name="_obj"></param>
    /// <param name="_time"></param>
    /// <returns></returns>
    public IEnumerator Rotateobj(GameObject _obj, float _time, Action _action = null)
    {
        float _maxTime = _time;

        // _obj must already carry a TweenRotation. It is played forward for _time seconds of
        // summed frame time, then Play(false) runs it in reverse.
        TweenRotation _TR = _obj.GetComponent<TweenRotation>();
        _TR.Play();


        while (_maxTime > 0)
        {
            _maxTime -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        _TR.Play(false);
        // The optional callback fires right after the reverse starts, not when it ends.
        if (_action != null)
        {
            _action();
        }
    }

    /// <summary>
    /// 随机气泡进场
    /// </summary>
    /// <returns></returns>
    public void BtnInEff(GameObject _obj, Vector3 _starPos, Vector3 _toPos, float _delayTime, float _allTime)
    {
        // Snaps to _starPos first so the tween always begins there, then moves to _toPos over
        // _allTime once _delayTime has passed.
        _obj.transform.localPosition = _starPos;
        TweenPosition _po = TweenPosition.Begin(_obj, _allTime, _toPos);
        _po.delay = _delayTime;
    }
    /// <summary>
    /// 连击特效
    /// </summary>
    /// <param name="_manager"></param>
    /// <param name="_num"></param>
    public void UIEffect_Combo(UIItemManager _manager, int _num)
    {
        // Digits come back least significant first, so Sprite_Num01 shows the ones digit. For
        // example, 123 gives 3, 2, 1.
        List<int> _list = ReturnNumBit(_num);
        for (int i = 0; i < 3; i++)
        {
            if (i < _list.Count)
            {
                // Fewer than three digits selects the blue sprite set, three or more the red one.
                // For example, 45 is blue and 120 is red.
                _manager["Sprite_Label"] = _list.Count < 3 ? "img_game_batter_blue" : "img_game_batter_red";
                _manager["Sprite_Num0" + (i + 1)] = "img_game_batter_number_" + _list[i] + (_list.Count < 3 ? "_blue" : "_red");
                // The slot number is copied into a local because the finish delegate would
                // otherwise capture the shared loop variable i and see 3 after the loop ends.
                int index = i + 1;

                // Each shown digit pops to 1.2x over 0.15 s, then settles back to 1x over 0.15 s.
                TweenScale _s = TweenScale.Begin(_manager["Obj_Num0" + index] as GameObject, 0.15f, new Vector3(1.2f, 1.2f, 1f));
                _s.onFinished.Clear();
                _s.AddOnFinished(delegate
                {
                    TweenScale _sn = TweenScale.Begin(_manager["Obj_Num0" + index] as GameObject, 0.15f, new Vector3(1f, 1f, 1f));
                });
            }
            else
            {
                // Unused slots are blanked. For example, for 45 the third number sprite is
                // cleared.
                _manager["Sprite_Num0" + (i + 1)] = string.Empty;

            }
        }
    }
    public enum eNumType
    {
        combo
    }
    /// <summary>
    /// 返回数字的各位数字
    /// </summary>
    /// <param name="_num"></param>
    /// <returns></returns>
    public List<int> ReturnNumBit(int _num)
    {
        // The digit count comes from the decimal string length. Each pass takes the remainder by
        // 10 and then divides, giving digits from lowest to highest; 0 yields a single 0, and 307
        // yields 7, 0, 3.
        int _count = _num.ToString().Length;

        int _value = _num;

        List<int> _arr = new List<int>();

        for (int i = 0; i < _count; i++)
        {
            _arr.Add(_value % 10);
            _value = _value / 10;
        }
        return _arr;
    }


    /// <summary>
    /// 销毁UIeffect特效物体
    /// </summary>
    /// <param name="_obj"></param>
    public void DestoryEffObj(GameObject _obj)
    {
        // Destroys every child of _obj, such as spawned effect items, then detaches them so the
        // parent has no children left in the current frame.
        NGUITools.DestroyChildren(_obj.transform);
        _obj.transform.DetachChildren();
    }
    public void DestoryEffObj(GameObject[] _objs)
    {
        // Applies the same clear to each parent in _objs.
        for (int i = 0; i < _objs.Length; i++)
        {
            NGUITools.DestroyChildren(_objs[i].transform);
            _objs[i].transform.DetachChildren();
        }
    }


}
