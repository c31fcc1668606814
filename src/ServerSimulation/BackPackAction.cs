/*
 * Handles the sellItem request. It reads an item id and a count from JSON, removes that many of
 * the item from the saved player and pays price times count in coins. It returns a JSON package of
 * update messages, or only an error message when the player holds too few of the item.
 */
using System;
using System.Collections.Generic;
using PersistenceData;
using LitJson;
namespace ServerSimulation
{
    public class BackPackAction : ServerHandlerController
    {
        public BackPackAction()
        {
        }
        [ServerHandlerAttribute("test1/sellItem")]
        public string sellItem(String param)
        {
            PackageMessage packMsg = new PackageMessage();
            POPlayerData player = PersistenceDataManager.Player;
            JsonData json = JsonMapper.ToObject(param);
            // The item id is read from the itemName key.
            int itemId = (int)json["itemName"];
            int number = (int)json["number"];
            List<ItemBack> items = player.items;
            int resultNum = -1;
            ItemBack itemBack = null;
            // Keeps the last matching entry; if none matches, resultNum stays -1 and the request
            // fails as not enough.
            foreach (ItemBack item in items)
            {
                if (item.itemId == itemId)
                {
                    itemBack = item;
                    resultNum = item.number - number;
                }
            }
            UInt16 msgType = 0;
            Object body = null;
            // e.g. holding 3 and selling 5 gives -2, which returns only the error.
            if (resultNum < 0)
            {
                MessageBase msg = MessageFactory.buildErrorMessage(ErrorMessageConstant.BACKPACK_ITEM_NOENOUGH);
                packMsg.addMessage(msg);
                return JsonMapper.ToJson(packMsg);
            }
            else
            {
                StaticItemData itemData = CoreStaticDataManager.instance.GetItemByID(itemId);
                int price = itemData.price;
                // e.g. selling 2 of an item priced 15 pays 30 coins.
                int totalCoin = number * price;
                itemBack.number = itemBack.number - number;
                // Goes through the coins setter, so the gain is reported to the task manager and
                // the offset copy is refreshed.
                player.coins += totalCoin;
                Dictionary<int, int> items2 = new Dictionary<int, int>();
                items2.Add(itemId, resultNum);
                MessageBase bagpackMsg = ParkourManager.getPlayerManager().buildBagpackUpdateMessage(items2);
                packMsg.addMessage(bagpackMsg);
                Dictionary<PlayerSimpleInfo, int> datas = new Dictionary<PlayerSimpleInfo, int>();
                datas.Add(PlayerSimpleInfo.coins, player.coins);
                MessageBase playerMsg = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(datas);
                packMsg.addMessage(playerMsg);
                msgType = MessageType.SELL_SUCCESS;
                ResultCode result = new ResultCode(BackPackConstant.BACKPACK_ACTION_SUCCESS);
                body = result;
            }
            MessageBase msg1 = new MessageBase(msgType, body);
            packMsg.addMessage(msg1);
            MessageBase msg2 = new MessageBase(msgType, body);
            packMsg.addMessage(msg2);
            return JsonMapper.ToJson(packMsg);
        }
    }
}
