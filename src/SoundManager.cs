/*
 * Plays background music and sound effects by numeric id, loading clips through
 * CoreStaticDataManager. The lazily created singleton builds a persistent music object with a
 * looping source, and adds an audio listener when the scene has none. Effects are tracked in a
 * list with one record per id, holding the source, a playing flag, the clip length and a timer
 * coroutine. One-shot effects reuse their source and restart on replay, with the timer clearing
 * the flag after the clip length; loop effects play until StopLoopSound. Both on/off switches are
 * stored in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// 这个管理类负责声音播放,通过提供ID播放相应音效.
/// 播放背景音乐和顺序音效 内存限制一旦播放,播放完自然结束
/// 播放循环音效 用于循环播放,需调用API结束循环播放
/// </summary>
public class SoundManager
{
    #region Properties
    /// <summary>
    /// 音效管理,这边只用于负责背景音乐
    /// </summary>
    /// <value>The m_as BG music.</value>
    AudioSource m_asBGMusic;
    // 辅助类,用于在API中启动协同程序
    MonoBehaviour m_mono;
    private class CoroutineRunner : MonoBehaviour { }
    // 用于管理所有音源的结构
    List<SoundRefection> m_lstSound = new List<SoundRefection>();
    #endregion
    #region Functions
    public SoundManager()
    {
        //场景中没有Listener则创建
        if (GameObject.FindObjectOfType<AudioListener>() == null)
        {
            GameObject go = new GameObject("AudioListener");
            // The listener and music objects are marked DontDestroyOnLoad, so they outlive scene
            // changes along with this singleton.
            UnityEngine.Object.DontDestroyOnLoad(go);
            go.AddComponent<AudioListener>();
            AudioListener.volume = 1;
        }
        // 创建背景音乐物体
        GameObject goBGMusic = new GameObject("BackGroundMusic");
        UnityEngine.Object.DontDestroyOnLoad(goBGMusic);
        m_asBGMusic = goBGMusic.AddComponent<AudioSource>();
        m_asBGMusic.loop = true;
        // An empty MonoBehaviour subclass is added only so this non-component class can start and
        // stop coroutines.
        m_mono = goBGMusic.AddComponent<CoroutineRunner>();
    }
    #endregion
    #region Instance
    /// <summary>
    /// 采用延迟加载的方式
    /// </summary>
    /// <value>The instance.</value>
    static SoundManager m_instance = null;
    public static SoundManager instance
    {
        get
        {
            if (m_instance == null)
            {
                // Created on first access, which has to happen on the main thread while Unity is
                // running, because the constructor creates GameObjects.
                m_instance = new SoundManager();
            }
            return m_instance;
        }
    }
    #endregion

    #region Music & Sound Switch
    /// <summary>
    /// 音乐播放开关
    /// </summary>
    /// <value><c>true</c> if open BG music; otherwise, <c>false</c>.</value>
    public bool OpenBGMusic { 
         get
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so the switch reads as off until it
            // is first set.
            return Convert.ToBoolean(PlayerPrefs.GetInt("OpenBGMusic"));
        }
        set
        {
            // Only the setter changes the music volume; reading the property never applies the
            // stored value to the source.
            if (value == false)
            {
                m_asBGMusic.volume = 0;
            }
            else
            {
                m_asBGMusic.volume = 1;
            }
            PlayerPrefs.SetInt("OpenBGMusic", Convert.ToInt32(value));
        }
    }
    /// <summary>
    /// 音效开关
    /// </summary>
    /// <value><c>true</c> if open sound effect; otherwise, <c>false</c>.</value>
    public bool OpenSoundEffect { 
        get
        {
            // A missing key reads as 0, so on a fresh install every PlaySound and PlayLoopSound
            // call returns early until this is set to true.
            return Convert.ToBoolean(PlayerPrefs.GetInt("OpenSoundEffect"));
        }
        set
        {
            PlayerPrefs.SetInt("OpenSoundEffect", Convert.ToInt32(value));
        }
    }
    private void OnChangeMusicLock()
    {
    }
    #endregion

    #region BGMusic
    /// <summary>
    /// 播放背景音乐，传入动态读取IData配置
    /// </summary>
    /// <param name="bgID">背景音乐ID</param>
    public void PlayBGMusic(int bgID)
    {
        // Stopping before swapping the clip makes the music start from the beginning of the new
        // clip.
        if (m_asBGMusic.isPlaying)
        {
            m_asBGMusic.Stop();
        }

        m_asBGMusic.clip = CoreStaticDataManager.instance.GetResourcesAudioById(bgID);
        m_asBGMusic.Play();
    }

    /// <summary>
    /// 停止背景音乐播放
    /// </summary>
    public void StopBGMusic()
    {
        m_asBGMusic.Stop();
    }

    /// <summary>
    /// 暂停背景音乐播放
    /// </summary>
    public void PauseBGMusic()
    {
        m_asBGMusic.Pause();
    }

    /// <summary>
    /// 继续背景音乐播放
    /// </summary>
    public void ContinueBGMusic()
    {
        m_asBGMusic.Play();
    }
    #endregion

    #region singleTime Sound

    /// <summary>
    /// (用于单次的播放音效), 如果需要循环播放的音效,要另一函数
    /// 播放音效,根据传入音效的ID播放音效
    /// </summary>
    /// <param name="soundID">Sound I.</param>
    public void PlaySound(int soundID)
    {

        if (OpenSoundEffect == false)
            return;
        // Id 0 is treated as no sound.
        if (soundID == 0)
            return;
        // 查找管理列表中，是否存在音效ID
        int nFindSoundID = -1;
        // Searches from the end so that RemoveAt does not skip entries. Per-sound objects are not
        // marked DontDestroyOnLoad, so a scene load destroys them; their sources then compare as
        // null and the records are pruned here.
        for (int i = m_lstSound.Count - 1; i>= 0; --i)
        {

            if (!m_lstSound[i].m_asSound)
            {
                m_lstSound.RemoveAt(i);
                continue;
            }

            if (m_lstSound[i].m_dwSoundID == soundID)
            {
                nFindSoundID = i;
                break;
            }
        }

        if (nFindSoundID != -1)
        {
            // 如果找到播放音效的ID, 则判断是否已在播放,如果正在则中断.
            if (m_lstSound[nFindSoundID].m_bPlaying)
            {
                // Stopping the old timer keeps it from clearing the flag during the restarted
                // play: replaying a 2 s clip at 0.5 s clears the flag at 2.5 s instead of at 2 s.
                m_lstSound[nFindSoundID].m_asSound.Stop();
                m_mono.StopCoroutine(m_lstSound[nFindSoundID].m_ieTimer);
            }
            // 重新设置为播放
            m_lstSound[nFindSoundID].m_asSound.loop = false;
            // Looping is turned off first, so calling this for an id started with PlayLoopSound
            // turns that record into a one-shot.
            m_lstSound[nFindSoundID].m_asSound.Play();
            m_lstSound[nFindSoundID].m_bPlaying = true;

            // 开启协程,播放完后改变播放状态
            m_lstSound[nFindSoundID].m_ieTimer = ChangeState(m_lstSound[nFindSoundID].m_fClipLength, m_lstSound[nFindSoundID]);
            m_mono.StartCoroutine(m_lstSound[nFindSoundID].m_ieTimer);
        }
        else
        {
            // 没找到,则加入到管理列表中,并初始化设置播放该实例
            SoundRefection sRef = new SoundRefection();
            sRef.m_dwSoundID = soundID;
            sRef.m_bPlaying = true;    

            // Each new id gets its own GameObject and source at half volume, and the record is
            // kept for reuse on the next call with this id.
            GameObject sound = new GameObject("Sound_" + soundID);
            sRef.m_asSound = sound.AddComponent<AudioSource>();
            sRef.m_asSound.loop = false;
            sRef.m_asSound.volume = 0.5f;
            sRef.m_asSound.clip = CoreStaticDataManager.instance.GetResourcesAudioById(soundID);
            // The clip length is stored once and reused as the timer duration on every replay.
            sRef.m_fClipLength = sRef.m_asSound.clip.length;
            sRef.m_asSound.Play();

            // 开启协程,播放完后改变播放状态
            sRef.m_ieTimer = ChangeState(sRef.m_fClipLength, sRef);
            m_mono.StartCoroutine(sRef.m_ieTimer);

            m_lstSound.Add(sRef);

        }
    }

    /// <summary>
    /// 播放自定义音源的音效
    /// </summary>
    public void PlaySound(int soundID, AudioSource aSource)
    {
        if (OpenSoundEffect == false)
            return;
        if (soundID == 0)
            return;
        // This overload neither tracks a record nor starts a timer; it takes over the caller's
        // source, replacing its clip, turning off looping and setting the volume to 0.8.
        SoundRefection sRef = new SoundRefection();
        sRef.m_dwSoundID = soundID;
        sRef.m_bPlaying = true;    

        sRef.m_asSound = aSource;
        sRef.m_asSound.loop = false;
        sRef.m_asSound.volume = 0.8f;
        sRef.m_asSound.clip = CoreStaticDataManager.instance.GetResourcesAudioById(soundID);
        sRef.m_fClipLength = sRef.m_asSound.clip.length;
        sRef.m_asSound.Play();
    }
    #endregion

    #region loop Sound

    /// <summary>
    /// 播放循环音效,传入ID, 音效会在循环播放中,需再调用一API,结束循环播放
    /// </summary>
    /// <param name="soundID">Sound I.</param>
    public void PlayLoopSound(int soundID)
    {
        // Unlike PlaySound, there is no check for id 0.
        if (OpenSoundEffect == false)
            return;

        // 查找管理列表中，是否存在该音效ID
        int nFindSoundID = -1;
        for (int i = m_lstSound.Count - 1; i >= 0; --i)
        {
            if (!m_lstSound[i].m_asSound) {
                m_lstSound.RemoveAt(i);
                continue;
            }

            if (m_lstSound[i].m_dwSoundID == soundID)
            {
                nFindSoundID = i;
                break;
            }
        }

        if (nFindSoundID != -1)
        {
            // A record still flagged as playing is left alone, including a one-shot that has not
            // finished, which then keeps looping off.
            if (m_lstSound[nFindSoundID].m_bPlaying == false)
            {
                m_lstSound[nFindSoundID].m_asSound.loop = true;
                m_lstSound[nFindSoundID].m_asSound.Play();
                m_lstSound[nFindSoundID].m_bPlaying = true;
            }
        }
        else
        {
            // 没找到,则加入到管理列表中,并初始化设置播放该实例
            SoundRefection sRef = new SoundRefection();
            sRef.m_dwSoundID = soundID;
            sRef.m_bPlaying = true;    

            GameObject sound = new GameObject("Sound_" + soundID);
            sRef.m_asSound = sound.AddComponent<AudioSource>();
            // No volume is set, so new loop sources play at the AudioSource default of 1, and no
            // timer is started.
            sRef.m_asSound.loop = true;
            sRef.m_asSound.clip = CoreStaticDataManager.instance.GetResourcesAudioById(soundID);
            sRef.m_fClipLength = sRef.m_asSound.clip.length;
            sRef.m_asSound.Play();

            m_lstSound.Add(sRef);
        }
    }

    /// <summary>
    /// 停止循环的音效,传入循环播放的ID
    /// </summary>
    /// <param name="soundID">Sound I.</param>
    public void StopLoopSound(int soundID)
    {
        // This lookup does not prune destroyed sources; it skips them.
        int nFindSoundID = -1;
        // 判断当前音效ID是否在循环中
        for (int i = 0; i < m_lstSound.Count; i++)
        {
            if (m_lstSound[i].m_dwSoundID == soundID && m_lstSound[i].m_asSound)
            {

                nFindSoundID = i;
                break;
            }
        }

        if (nFindSoundID != -1)
        {
            // An entry whose one-shot timer has already cleared the flag is not stopped here.
            if (m_lstSound[nFindSoundID].m_bPlaying == true)
            {
                m_lstSound[nFindSoundID].m_bPlaying = false;
                m_lstSound[nFindSoundID].m_asSound.Stop();
            }
        }
        else
        {
            // 不在，什么都不做
            return;
        }
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// 根据时间修改播放状态
    /// </summary>
    /// <returns>The state.</returns>
    /// <param name="time">Time.</param>
    /// <param name="sRef">音源实例引用.</param>
    private IEnumerator ChangeState(float time, SoundRefection sRef)
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the flag stays set; the
        // record is updated even if its source was destroyed in the meantime.
        yield return new WaitForSeconds(time);
        sRef.m_bPlaying = false;
    }
    #endregion

    #region UITools
    /// <summary>
    /// 播放通用按钮声音
    /// </summary>
    public void NormalBtnSound()
    {
        // Clip lookups go through CoreStaticDataManager, so button sounds are skipped until it
        // reports itself initialized.
        if(!CoreStaticDataManager.m_bInited) {
            return;
        }
        PlaySound(100005);
    }
    public void BackBtnSound()
    {
        if(!CoreStaticDataManager.m_bInited) {
            return;
        }
        PlaySound(100006);
    }
    #endregion
}
