/*
 * Sends item sales to the server and handles bag replies. A sale starts with SendItemSell. A
 * success reply shows a notice and reopens BagUI, and a failure reply shows the server's result
 * code. A 1497 update is stored through CoreDataManager.UpdateBagpackInfo.
 */
using UnityEngine;

public class ItemBagMessageHandler : MessageHandlerController
{

    public override void DeInitialize()
    {
        
    }

    public override void Initialize()
    {
   
    }



    #region Client to Server messages

    /// <summary>
    /// 发送出售物品到服务器
    /// </summary>
    /// <param name="_itemId">物品ID</param>
    /// <param name="_itemCount">售出物品数量</param>
    public static void SendItemSell(int _itemId, int _itemCount)
    {
        C2S_ItemSell c2sSell = new C2S_ItemSell(_itemId, _itemCount);
        MessageHandlerManager.Instance.StartCoroutine(HttpManager.instance.ConnectUrl(c2sSell));
    }

    #endregion




    #region Service to Client messages

    [MessageHandler((ushort)1002)]
    public void ModifyBagSucceed(CustomMessageBase msg)
    {

    }

    [MessageHandler((ushort)1003)]
    public void ModifyBagFail(CustomMessageBase msg)
    {

    }

    [MessageHandler((ushort)1012)]
    public void ItemSellSucced(CustomMessageBase msg)
    {
        UIManager.GetUI<WarnManager>().ShowUp(string.Format("出售成功: "), null);
        //重新刷新打包界面
        UIManager.GetUI<BagUI>().ShowUp();
    }

    [MessageHandler((ushort)1013)]
    public void ItemSellFail(CustomMessageBase msg)
    {
        S2C_ResultCode msgCode = msg.DeSerialize<S2C_ResultCode>();
        // The numeric result code is appended to the failure text.
        UIManager.GetUI<WarnManager>().ShowUp("出售失败: "+msgCode.resultCode, null);
    }

    #endregion


    [MessageHandler((ushort)1497)]
    public void UpdateItemBag(CustomMessageBase msg)
    {
        S2C_BagpackUpdate msgCode = msg.DeSerialize<S2C_BagpackUpdate>();
        CoreDataManager.Instance.UpdateBagpackInfo(msgCode);
    }
}
