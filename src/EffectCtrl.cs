/*
 * Drives a pooled visual effect that plays through either an Animation or a ParticleSystem and
 * hands itself back to EffectManager when its run ends. Start and OnEnable schedule DestroySelf
 * after the particle duration or the animation clip length. After IgnoreTimeScalePlayEffect,
 * Update steps the particles from real elapsed time, so the effect advances even when
 * Time.timeScale is 0. DestroySelf detaches the object and despawns it through
 * EffectManager.DestoryEffect. OnDisable resets the flags and releases any linked bullte through
 * BullteManager.
 */
using UnityEngine;

/// <summary>
/// effect ctrl.
/// </summary>
public class EffectCtrl : MonoBehaviour
{
    #region 成员变量
    /// <summary>
    /// The identifier.
    /// </summary>
    public uint id;

    /// <summary>
    /// The this t.
    /// </summary>
    public Transform thisT;

    /// <summary>
    /// The anim paramter.
    /// </summary>
    public AnimationParameter animParamter;

    /// <summary>
    /// effect not local pos
    /// </summary>
    public Transform movePos;

    /// <summary>
    /// Set by PlayEffect and cleared in OnDisable, so isUse reports whether the current spawn has
    /// been played.
    /// </summary>
    private bool m_isUse = false;
    public bool isUse
    {
        get { return m_isUse; }
    }
    //意图操控开始序列播放时间
    private float _realTimeStart;
    //动画实例
    private Animation m_Anim;
    //序列播放的时间
    private float _runTime;
    /// <summary>
    /// The ignore time scale.
    /// </summary>
    [HideInInspector]
    public bool ignoreTimeScale;

    /// <summary>
    /// The simulate speed.
    /// </summary>
    [HideInInspector]
    public float simulateSpeed = 1;

    /// <summary>
    /// When set, OnDisable passes it to BullteManager.DestroyOnlyBullte, so the bullte is released
    /// together with this effect.
    /// </summary>
    public BullteCtrl bullteCtrl;

    ParticleSystem m_particleSystem;
    /// <summary>
    /// GetComponent returns null when no ParticleSystem is attached, so the lookup runs again on
    /// each access until one is found.
    /// </summary>
    public ParticleSystem thisParticleSystem
    {
        get
        {
            if (m_particleSystem == null)
            {
                m_particleSystem = this.GetComponent<ParticleSystem>();
            }
            return m_particleSystem;
        }
    }

    void Awake()
    {
        ignoreTimeScale = false;
        thisT = transform;
        simulateSpeed = 1;
        _realTimeStart = Time.realtimeSinceStartup;
        m_Anim = this.gameObject.GetComponent<Animation>();
    }

    public void Start()
    {
        // Only a non-looping particle system that plays on awake gets its duration as the timer.
        // Otherwise an Animation, if present, supplies the delay. An object with neither gets no
        // timed despawn.
        if (thisParticleSystem != null && !thisParticleSystem.loop && thisParticleSystem.playOnAwake)
        {
            Invoke("DestroySelf", thisParticleSystem.duration);
        }
        else if (m_Anim != null)
        {
            // Requires the Animation to have a default clip assigned.
            Invoke("DestroySelf", m_Anim.clip.length);
        }
    }

    /// <summary>
    /// Ignores the time scale play.
    /// </summary>
    /// <param name="_simulateSpeed">Simulate speed.</param>
    public void IgnoreTimeScalePlayEffect(float _simulateSpeed)
    {
        ignoreTimeScale = true;
        simulateSpeed = _simulateSpeed;
        // Moves the real-time origin, so Update measures elapsed time from this call rather than
        // from Awake.
        _realTimeStart = Time.realtimeSinceStartup;

    }
    #endregion

    #region 父类实现
    // Update is called once per frame
    void Update()
    {
        if (!ignoreTimeScale)
            return;
        //以粒子的方式手动控制动效播放进度
        _runTime = Time.realtimeSinceStartup - _realTimeStart;
        // Uses the cached field, which Start or OnEnable has already filled by reading
        // thisParticleSystem. The restart flag resimulates from zero to _runTime on every frame.
        // For example, 0.5 s of real time after the call shows the system at its 0.5 s state,
        // whatever the time scale.
        m_particleSystem.Simulate(_runTime, true, true);
        // With a 2 s duration, the effect despawns on the first frame where more than 2 s of real
        // time have passed.
        if (_runTime > thisParticleSystem.duration)
        {
            DestroySelf();
        }
    }
    #endregion

    #region 已封装方法
    /// <summary>
    /// Plaies the effect.
    /// </summary>
    public void PlayEffect()
    {
        // An Animation takes priority, so the particle system is only started when no Animation
        // exists.
        m_isUse = true;
        if (m_Anim != null)
        {
            m_Anim.Play();
        }
        else if (thisParticleSystem != null)
        { //播放特效
            // Stopping first makes Play(true) restart the system and its children from the
            // beginning, even if they are still running.
            thisParticleSystem.Stop();
            thisParticleSystem.Play(true);
        }
    }

    /// <summary>
    /// Destroies the self.
    /// </summary>
    public void DestroySelf()
    {
        // Detaching keeps the pooled instance from staying under whatever object it was attached
        // to.
        if (thisT.parent != null)
        {
            thisT.parent = null;
        }
        //移除特效
        EffectManager.instance.DestoryEffect(this);
    }
    #endregion

    /// <summary>
    /// Repeats Start's scheduling because re-enabling a pooled instance does not run Start again.
    /// </summary>
    void OnEnable()
    {
        if (thisParticleSystem != null && !thisParticleSystem.loop && thisParticleSystem.playOnAwake)
        {
            Invoke("DestroySelf", thisParticleSystem.duration);
        }
        else if (m_Anim != null)
        {
            Invoke("DestroySelf", m_Anim.clip.length);
        }
    }

    void OnDisable()
    {
        // Resetting ignoreTimeScale means a re-spawned instance starts in normal scaled-time mode
        // until IgnoreTimeScalePlayEffect is called again.
        m_isUse = false;
        ignoreTimeScale = false;
        if (bullteCtrl != null) {
            BullteManager.DestroyOnlyBullte(bullteCtrl);
        }
        
    }
}
