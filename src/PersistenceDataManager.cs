/*
 * Keeps one cached player record, loading it lazily from an encrypted JSON file in the persistent
 * data folder and writing it back on Save. Both accessors load first, reset the daily counters
 * when the stored day has passed, and only then create a fresh record if nothing could be loaded.
 */
using UnityEngine;
using System;
using System.IO;

public class PersistenceDataManager
{
    private static string fileName = "/save.dat";
    /// <summary>
    /// Shared cache for both accessors; null means not yet loaded, or cleared.
    /// </summary>
    private static POPlayerData player;
    public static POPlayerData Player
    {
        get
        {
            if (player == null)
            {
                player = Load();
            }

            if (CheckDaily(player))
            {
                ResetDailyData(player);
            }

            if (player == null)
            {
				player = new POPlayerData(SystemInfo.deviceUniqueIdentifier);
            }

            return player;
        }
    }

    public static void ClearPlayer()
    {
        // The next access reloads from disk, so changes not yet saved are discarded.
        player = null;
    }

    /// <summary>
    /// The name is used only when no saved record could be loaded.
    /// </summary>
    public static POPlayerData GetPlayerData(string name)
    {
        if (player == null)
        {
            player = Load();
        }

        if (CheckDaily(player))
        {
            ResetDailyData(player);
        }

        if (player == null)
        {
            player = new POPlayerData(name);
        }

        return player;
    }

    public static void Save()
    {
        Save(player);
    }
    public static void Save(POPlayerData p)
    {
        try
        {
            if (p != null)
            {
                string jsonString = LitJson.JsonMapper.ToJson(p);
                string key = SystemInfo.deviceUniqueIdentifier;
                // The key is the device identifier, so the file reads back only with that same
                // identifier.
                CSecurity.BlowFish bf = new CSecurity.BlowFish(key);
                string s = bf.Encrypt_CBC(jsonString);
                File.WriteAllText(Application.persistentDataPath + fileName, s);
            }
        }
        catch (Exception ex)
        {
            // Failures are logged and swallowed, so the caller cannot tell that nothing was
            // written.
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Returns null when the file is missing or any step throws, and the accessors then create a
    /// new player.
    /// </summary>
    public static POPlayerData Load()
    {
        try
        {
            if (File.Exists(Application.persistentDataPath + fileName))
            {
                string s = File.ReadAllText(Application.persistentDataPath + fileName);
                string key = SystemInfo.deviceUniqueIdentifier;
                CSecurity.BlowFish bf = new CSecurity.BlowFish(key);
                string s2 = bf.Decrypt_CBC(s);
                POPlayerData p = LitJson.JsonMapper.ToObject<POPlayerData>(s2);
                return p;
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }

        return null;
    }

    public static void Delete()
    {
        if (File.Exists(Application.persistentDataPath + fileName))
        {
            File.Delete(Application.persistentDataPath + fileName);
        }
    }

    public static bool CheckDaily(POPlayerData _player)
    {
        if (_player != null)
        {
            DateTime oldDate = DateTime.Parse(_player.lastDailyDate);
            DateTime newDate = DateTime.Now;
            // Compares year, month and day separately and returns false only when none of them is
            // later than the stored value. For example, with stored month 5 day 31 and current
            // month 6 day 1, the month is later, so this returns true.
            if (newDate.Year <= oldDate.Year && newDate.Month <= oldDate.Month && newDate.Day <= oldDate.Day)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        return false;
    }

    public static void ResetDailyData(POPlayerData _player)
    {
        for (int i = 0; i < _player.dailyData.Length; i++)
        {
            _player.dailyData[i] = 0;
        }
        // Written in a form that DateTime.Parse reads back in CheckDaily.
        _player.lastDailyDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
