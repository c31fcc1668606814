/*
 * Gathers one user's changes to items and player fields and turns them into messages added to a
 * PackageMessage. buildPackageMessage asks the player manager from ParkourManager for a
 * player-info message and a backpack message, each only when its dictionary has entries.
 */
using System.Collections.Generic;

namespace ServerSimulation
{
    public class UpdateItemData
    {
        public class ItemData
        {
            public int itemType;

            public int itemId;

            public int itemNum;

            public ItemData(int itemType, int itemId, int itemNum)
            {
                this.itemType = itemType;
                this.itemId = itemId;
                this.itemNum = itemNum;
            }
        }
        public int userId;

        public Dictionary<PlayerSimpleInfo, int> updatePlayerSimpleInfo;

        public Dictionary<int, int> updateItem;

        public List<UpdateItemData.ItemData> updateItems = new List<UpdateItemData.ItemData>();

        public MessageBase headerMessage;

        /// <summary>
        /// Only userId and updateItems are set here; updatePlayerSimpleInfo and updateItem must be
        /// assigned before buildPackageMessage, which reads their Count.
        /// </summary>
        public UpdateItemData(int userId, List<UpdateItemData.ItemData> updateItems)
        {
            this.userId = userId;
            this.updateItems = updateItems;
        }

        public PackageMessage buildPackageMessage(PackageMessage packageMessage)
        {
            if (this.updatePlayerSimpleInfo.Count > 0)
            {
                packageMessage.addMessage(ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(this.updatePlayerSimpleInfo));
            }
            if (this.updateItem.Count > 0)
            {
                packageMessage.addMessage(ParkourManager.getPlayerManager().buildBagpackUpdateMessage(this.updateItem));
            }
            // Returns the same package it was given, with any new messages appended after the
            // existing ones.
            return packageMessage;
        }
    }
}
