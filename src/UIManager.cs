/*
 * Keeps one lazily created instance per view type in a static cache and drives those views by
 * reflection, calling their public ShowUp and Hide methods by name. One remembered view can be
 * reopened with ShowLastView after views are hidden. The MonoBehaviour part publishes itself
 * through a static Instance, sequences views at login, and runs an energy countdown coroutine that
 * writes a label on MainSceneTopUI while that view is in sight. The cache is static, so it
 * outlives any one component until OnDestroy clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the most recently awakened UIManager wins.
    /// </summary>
    public static UIManager Instance;
   
    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Holds a cached view object, not a type, so ShowLastView can call ShowUp on that exact
    /// instance.
    /// </summary>
    private static object lastViewUI = null;

    private static Dictionary<Type, object> ui_Dic = new Dictionary<Type, object>();
    public bool isLastView
    {
        get
        {
            return lastViewUI != null;
        }
    }

    /// <summary>
    /// 是否包含
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static bool isContian<T>()
    {
        if (ui_Dic.ContainsKey(typeof(T)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 得到每个View，有则返回，没有就缓存，返回
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static T GetUI<T>()
    {
        if (ui_Dic.ContainsKey(typeof(T)))
        {
            return (T)ui_Dic[typeof(T)];
        }
        else
        {
            // Activator.CreateInstance needs a public parameterless constructor; the new object
            // stays cached under its exact type until RemoveOneUI or OnDestroy drops it.
            ui_Dic.Add(typeof(T), Activator.CreateInstance(typeof(T)));

            return (T)ui_Dic[typeof(T)];
        }
    }

    /// <summary>
    /// 跟新最后的View
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static void UpdateLastView<T>()
    {
        // Reads the cache by indexer, so T must have been fetched through GetUI first or a
        // KeyNotFoundException is thrown.
        lastViewUI = ui_Dic[typeof(T)];
    }

    /// <summary>
    /// 清除最后视图
    /// </summary>
    public static void ClearLastView()
    {
        lastViewUI = null;
    }

    /// <summary>
    /// 显示最后视图
    /// </summary>
    public static void ShowLastView()
    {
        if (lastViewUI != null)
        {
            // Each cached view needs one public parameterless ShowUp; with none, mi is null and
            // Invoke throws.
            MethodInfo mi = lastViewUI.GetType().GetMethod("ShowUp");
            mi.Invoke(lastViewUI, null);

            // Cleared after showing, so a second call does nothing until UpdateLastView runs
            // again.
            lastViewUI = null;
        }
    }

    /// <summary>
    /// 隐藏所有
    /// </summary>
    public static void HideAllUI()
    {
        // Clearing first means ShowLastView cannot bring anything back afterwards;
        // HideAllUINotClean keeps the remembered view for that.
        ClearLastView();
        foreach (KeyValuePair<Type, object> item in ui_Dic)
        {
            MethodInfo mi = item.Value.GetType().GetMethod("Hide");
            mi.Invoke(item.Value, null);
        }
    }

    public static void HideAllUINotClean(){
        foreach (KeyValuePair<Type, object> item in ui_Dic)
        {
            MethodInfo mi = item.Value.GetType().GetMethod("Hide");
            mi.Invoke(item.Value, null);
        }
    }

    /// <summary>
    /// 隐藏指定类型以外的所有UI
    /// </summary>
    public static void HideSomeUI(Type[] _persistTypes)
    {
        // An empty array hides nothing at all rather than hiding every view.
        if (_persistTypes.Length == 0)
        {
            return;
        }
        foreach (KeyValuePair<Type, object> item in ui_Dic)
        {
            // Matching is by exact type, so a derived view type is not kept unless listed itself.
            if (Array.IndexOf(_persistTypes, item.Key) >= 0)
            {
                continue;
            }
            MethodInfo mi = item.Value.GetType().GetMethod("Hide");
            mi.Invoke(item.Value, null);
        }
        
    }

    /// <summary>
    /// Only drops the cache entry; lastViewUI can still point at the removed object.
    /// </summary>
    public static bool RemoveOneUI<T>()
    {
        if (ui_Dic.ContainsKey(typeof(T)))
        {
            ui_Dic.Remove(typeof(T));
            return true;
        }
        return false;
    }

    /// <summary>
    /// 登录显示战场地图
    /// </summary>
    public void LoginShowBattleMap()
    {
        CoreDataManager.Instance.cameraFlag = 1;
        GetUI<BattleMapUI>().ShowUp();
        // The gift pack 50004 opens only when the battle id is 4 and ReturnIsGet(10301) is false.
        if (CoreDataManager.Instance.BattleData.id==4 && !CoreDataManager.Instance.ReturnIsGet(10301))
        {
            GetUI<PopPackGift>().ShowUp(50004);
        }
    }

    /// <summary>
    /// 登录显示战斗回放
    /// </summary>
    public void LoginRePlayBattle()
    {
        CoreDataManager.Instance.cameraFlag = 1;
        GetUI<BattleMapUI>().ShowUp();
        // Each view is shown once and hidden again, leaving both cached but hidden before the
        // market view and mask appear and the game start message goes out.
        GetUI<BattleDetailInfoUI>().ShowUp();
        GetUI<BattleMapUI>().Hide();
        GetUI<BattleDetailInfoUI>().Hide();
        GetUI<MarketViewUI>().ShowUp();
        GetUI<MaskViewManager>().ShowUp();
        GameMessageHandler.SendGameStart(CoreDataManager.Instance.BattleData.id);
    }
    /// <summary>
    /// 登录显示新手礼包
    /// </summary>
    public void LoginShowNovicePack()
    {
        GetUI<MainSceneBottomUI>().ShowUp();
        GetUI<MainSceneTopUI>().ShowUp();
        Guidance.instance.ShowNoviceReward();
    }

    /// <summary>
    /// Remaining seconds, shared with the static coroutine through static fields.
    /// </summary>
    public static int CurrTime;
    /// <summary>
    /// Absolute moment the countdown ends.
    /// </summary>
    private static DateTime _time;
    /// <summary>
    /// Last second written to the label; used to update once per second.
    /// </summary>
    private static int lastTime;
    private Coroutine energyCountDown;
    public void EnergyTimeDown()
    {
        if (UIManager.isContian<MainSceneTopUI>() && UIManager.GetUI<MainSceneTopUI>().ItemManager != null
                && UIManager.GetUI<MainSceneTopUI>().IsInThisView)
        {
            (UIManager.GetUI<MainSceneTopUI>().ItemManager["Obj_TimeDown"] as GameObject).SetActive(false);
        }

        // Taken from player data on every call, so calling again restarts the countdown from the
        // server value.
        CurrTime = CoreDataManager.PlayerInfoData.countDown;

        // Stops the countdown started earlier, if one is still running.
        if (energyCountDown != null)
        {
            StopCoroutine(energyCountDown);
            energyCountDown = null;
        }
        // Zero or negative clears the label and starts no coroutine; Obj_TimeDown stays hidden
        // from the top of the method.
        if (CurrTime <= 0)
        {
            if (UIManager.isContian<MainSceneTopUI>() && UIManager.GetUI<MainSceneTopUI>().ItemManager != null)
            {
                (UIManager.GetUI<MainSceneTopUI>().ItemManager)["Label_EnergyTimeDown"] = string.Empty;
            }
            return;
        }

        if (UIManager.isContian<MainSceneTopUI>() && UIManager.GetUI<MainSceneTopUI>().ItemManager != null 
                && UIManager.GetUI<MainSceneTopUI>().IsInThisView)
            {
            (UIManager.GetUI<MainSceneTopUI>().ItemManager["Obj_TimeDown"] as GameObject).SetActive(true);
        }
        // Fixing an end time lets the coroutine recompute from the clock, so pauses between polls
        // do not make the count drift.
        _time = DateTime.Now.AddSeconds(CurrTime);
        energyCountDown = StartCoroutine(EnergyRecoveryCountDown());
    }

    /// <summary>
    /// Static iterator, started from the instance in EnergyTimeDown.
    /// </summary>
    static IEnumerator EnergyRecoveryCountDown()
    {
        lastTime = CurrTime;
        while (CurrTime > 0)
        {
            // Truncates toward zero: 4.9 seconds left reads as 4.
            CurrTime = (int)(_time - DateTime.Now).TotalSeconds;
            if (CurrTime <= 0)
            {
                break;
            }

            if (UIManager.isContian<MainSceneTopUI>() && UIManager.GetUI<MainSceneTopUI>().ItemManager != null
                 && UIManager.GetUI<MainSceneTopUI>().IsInThisView)
            {

                int roundCurrTime = Mathf.RoundToInt(CurrTime);

                // Polling every 0.3 s, the label changes only when the whole second drops.
                if (roundCurrTime < lastTime)
                {
                    // Minutes are shown modulo 3, giving the time inside a 180-second cycle: 250
                    // seconds gives min 4, se 10 and the label 1:10.
                    int min = CurrTime / 60;
                    int se = CurrTime % 60;
                    (UIManager.GetUI<MainSceneTopUI>().ItemManager)["Label_EnergyTimeDown"] = (min % 3).ToString() + ":" + (se < 10 ? "0" : string.Empty) + se.ToString();
                    lastTime = CurrTime;

                    // At each exact multiple of 180 one cycle ends: with maxPower 10 and lastTime
                    // 360 the call passes 8.
                    if (lastTime % 180 == 0)
                    {
                        UIManager.GetUI<MainSceneTopUI>().RecoveryEnergy(CoreDataManager.PlayerInfoData.maxPower - lastTime / 180);
                    }

                }

            }

            yield return new WaitForSeconds(0.3f);
        }

        // After the loop the label is cleared, power is set back to maxPower and the timer object
        // is hidden, but only if the top view is in sight at that moment.
        if (UIManager.isContian<MainSceneTopUI>() && UIManager.GetUI<MainSceneTopUI>().ItemManager != null
                && UIManager.GetUI<MainSceneTopUI>().IsInThisView)
        {
            (UIManager.GetUI<MainSceneTopUI>().ItemManager)["Label_EnergyTimeDown"] = string.Empty;

            if (CoreDataManager.PlayerInfoData.power <= CoreDataManager.PlayerInfoData.maxPower)
            {
                UIManager.GetUI<MainSceneTopUI>().RecoveryEnergy(CoreDataManager.PlayerInfoData.maxPower);
            }
            
            (UIManager.GetUI<MainSceneTopUI>().ItemManager["Obj_TimeDown"] as GameObject).SetActive(false);
        }


    }

    public void OnDestroy()
    {
        // Only the static cache is emptied; lastViewUI and Instance keep their values.
        ui_Dic.Clear();
    }
}
