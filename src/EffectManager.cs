/*
 * Lazily created singleton that gives out and takes back effect instances from the
 * PathologicalGames "Effect" pool. GetEffect turns an id into a resource name through
 * CoreStaticDataManager, spawns it, and can parent it at local origin. DestoryEffect clears the
 * particles and despawns the instance.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class EffectManager  {

	#region 变量
	private static EffectManager m_instance = null;

	/// <summary>
	/// Static, yet recreated empty each time the private constructor runs.
	/// </summary>
	private static List<EffectCtrl> m_effectPool;
	#endregion

	#region 构造
	private EffectManager()
	{
		m_effectPool = new List<EffectCtrl>();
	}
	#endregion

	#region 属性
	public static EffectManager instance
	{
		get{
			if (m_instance == null) {
				m_instance = new EffectManager();
			}
			return m_instance;
		}
	}
	#endregion

	public EffectCtrl GetEffect(int _ID)
	{
		return GetEffect (_ID, null);
	}

	/// <summary>
	/// 获取特效实例
	/// </summary>
	/// <returns>The effect.</returns>
	/// <param name="_ID">I.</param>
	/// <param name="parent">Parent.</param>
	public EffectCtrl GetEffect(int _ID, Transform parent)
	{
		// Id 0 means no effect: it returns null without touching the pool.
		if (_ID == 0)
			return null;
        Transform tran = PoolManager.Pools["Effect"].Spawn(CoreStaticDataManager.instance.GetResourceById(_ID).str_ResourceName);
        EffectCtrl effect = tran.gameObject.GetComponent<EffectCtrl>();
        // A spawned object without an EffectCtrl is logged and null is returned, but the object
        // itself stays spawned.
        if (effect == null)
        {
            Debug.LogError("pool not find effect....");
        }
		if (parent!=null && effect!=null) {
			effect.transform.parent = parent;
			effect.transform.localPosition = Vector3.zero;
		}
        return effect;
	}

	/// <summary>
	/// 销毁特效实例
	/// </summary>
	/// <param name="_effect">Effect.</param>
	public void DestoryEffect(EffectCtrl _effect)
	{
        if (_effect.thisParticleSystem != null)
        {
            // Clearing removes leftover particles, so a reused instance does not show them on its
            // next spawn.
            _effect.thisParticleSystem.Clear();
        }
        // The IsSpawned check makes a second call for the same instance, such as from the timer
        // and from Update, do nothing.
        if (PoolManager.Pools["Effect"].IsSpawned(_effect.thisT))
        {
            PoolManager.Pools["Effect"].Despawn(_effect.thisT);
        }
	}

	public void RemoveEffect(EffectCtrl _effect)
	{
		m_effectPool.Remove (_effect);
	}
}
