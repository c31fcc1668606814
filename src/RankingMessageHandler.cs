/*
 * Requests ranking data and stores the two ranking replies in CoreDataManager. SendRankInfo starts
 * the request as a coroutine on MessageHandlerManager.Instance, and the MessageHandler-tagged
 * methods receive the overall ranking and the player's own ranking under separate response ids.
 */
using UnityEngine;


public class RankingMessageHandler : MessageHandlerController
{

    public RankingMessageHandler() { }

    public override void DeInitialize()
    {

    }

    public override void Initialize()
    {

    }

    public static void SendRankInfo()
    {
        C2S_RankInfo _msg = new C2S_RankInfo();
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(_msg));
    }
    [MessageHandler((ushort)ResponseCommondId.rankInfoGrabSucced)]
    public void GetRankInfo(CustomMessageBase msg)
    {
        S2C_RankInfo _data = msg.DeSerialize<S2C_RankInfo>();
        CoreDataManager.Instance.InitRankInfo(_data);
    }

    [MessageHandler((ushort)ResponseCommondId.wealFInfo)]
    public void GetPlayerRankInfo(CustomMessageBase msg)
    {
        S2C_PlayerRankInfo _data = msg.DeSerialize<S2C_PlayerRankInfo>();
        CoreDataManager.Instance.InitPlayerRankInfo(_data);
    }

}
