/*
 * Shared static state for POPlayerData. Each tracked amount is also kept as its value plus a
 * random offset, the Real properties subtract that offset back out, and the init flags record
 * whether coins, energyCan and money have had their first assignment.
 */
using UnityEngine;

public class POPlayerSetting
{
    public static long fakeEnergyCan = -1;
    public static long fakeCoins = -1;
    public static int randomCoins = -1;
    public static int randomEnergyCan = -1;

    public static bool initEnergyCan = false;
    public static bool initCoins = false;
    public static bool initMoney = false;

    public POPlayerSetting() {
    }

    /// <summary>
    /// 获得真实EC
    /// </summary>
    public static int RealEnergyCan
    {
        // e.g. a value of 200 with offset 50000 is stored as 50200, and this returns 50200 - 50000
        // = 200.
        get { return (int)(fakeEnergyCan - randomEnergyCan); }
    }

    /// <summary>
    /// 获得真实Coin
    /// </summary>
    public static int RealCoins {
        get { return (int)(fakeCoins - randomCoins); }

    }

    /// <summary>
    /// 设置EC
    /// </summary>
    /// <param name="_real"></param>
    public static void SetFakeEnergyCan(int _real)
    {
        fakeEnergyCan = _real + randomEnergyCan;
    }


    /// <summary>
    /// 设置Coins
    /// </summary>
    /// <param name="_real"></param>
    public static void SetFakeCoins(int _real)
    {
        fakeCoins = _real + randomCoins;
    }

    

}
