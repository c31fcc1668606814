/*
 * Helpers that change player data and build the matching server messages. Rewards flow through
 * addRewards: non-hero rewards go to updateItem, which changes counters and item stacks and
 * records the new totals, and each hero goes to addRole. Power recovery is computed from elapsed
 * time at one point per three minutes. addMoney raises the VIP level from the payment total. The
 * build methods wrap the resulting values in MessageBase objects that callers add to a
 * PackageMessage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace ServerSimulation
{
	public class PlayerManager
	{
		public MessageBase buildPlayerSimpleInfoMessage(Dictionary<PlayerSimpleInfo, int> map)
		{
			// A countDown of -1 is sent when the caller has no recovery countdown.
			return buildPlayerSimpleInfoMessage(map, -1);
		}
		
		/// <summary>
		/// Builds the item first charge message.
		/// </summary>
		/// <returns>The item first charge base.</returns>
		/// <param name="firstCharge">First charge.</param>
		public MessageBase buildItemFirstChargeMessage(int firstCharge,List<BackMall> mList)
		{
			S2cFirstCharge itemData = new S2cFirstCharge();
			foreach(BackMall m in mList)
			{
				int id = m.id;
				// An id that selectItemConstant does not know maps to -1. Since firstCharge & -1
				// equals firstCharge, such an id is marked as charged only when firstCharge is -1.
				int f = selectItemConstant(id);
				POFirstCharge t = new POFirstCharge();
				t.setItemId(id);
				// firstCharge is read as bit flags; an item counts as charged when all bits of its
				// constant are set.
				if((firstCharge & f)==f)
				{
					t.setFistCharge(1);
				}
				else
				{
					t.setFistCharge(0);
				}
				itemData.getFirstCharge().Add(t);
			}
			MessageBase messageBase = new MessageBase(MessageType.FIRST_CHARGE, itemData);
			return messageBase;
		}
		
		/// <summary>
		/// Maps mall ids 10001 to 10006 to their PersistenceDataKeyConstant flag and returns -1 for
		/// any other id.
		/// </summary>
		public int selectItemConstant(int id)
		{
			int v = -1;
			switch (id) 
			{
			
			case (10001):
				v = PersistenceDataKeyConstant.ITEM_10001;
				break;
			case (10002):
				v = PersistenceDataKeyConstant.ITEM_10002;
				break;
			case (10003):
				v = PersistenceDataKeyConstant.ITEM_10003;
				break;
			case (10004):
				v = PersistenceDataKeyConstant.ITEM_10004;
				break;
			case (10005):
				v = PersistenceDataKeyConstant.ITEM_10005;
				break;
			case (10006):
				v = PersistenceDataKeyConstant.ITEM_10006;
				break;
			default:
				break;
			}
			return v;
		}
		
		/// <summary>
		/// Adds changeValue to the chosen counter and returns the same player object. Field types
		/// other than the four listed are left unchanged.
		/// </summary>
		public POPlayerData setPlayerSimpleField(PlayerSimpleInfo playerSimpleInfo, POPlayerData player, int changeValue)
		{
			switch(playerSimpleInfo)
			{
				case PlayerSimpleInfo.energyCan:
					player.energyCan = player.energyCan + changeValue;
					break;
				case PlayerSimpleInfo.coins:
					player.coins = player.coins + changeValue;
					break;
				case PlayerSimpleInfo.power:
					player.power = player.power + changeValue;
					break;
				case PlayerSimpleInfo.money:
					player.money = player.money + changeValue;
					break;
				default:
					break;
			}
			return player;
		}
		
		public int getPlayerSimpleField(PlayerSimpleInfo playerSimpleInfo, POPlayerData player)
		{
			switch(playerSimpleInfo)
			{
				case PlayerSimpleInfo.energyCan:
					return player.energyCan;
				case PlayerSimpleInfo.coins:
					return player.coins;
				case PlayerSimpleInfo.power:
					return player.power;
				case PlayerSimpleInfo.money:
					return player.money;
				default:
				// Any field other than the four counters reads as -1.
				return -1;
			}
		}
		
		public MessageBase buildRoleUpdateMessage(int id,int roleId,bool isDelete)
		{
			S2cRoleUpdate s2cRoleUpdate = new S2cRoleUpdate();
			s2cRoleUpdate.setId(id);
			s2cRoleUpdate.setDelete(isDelete);
			s2cRoleUpdate.setRoleId(roleId);
			MessageBase messageBase = new MessageBase(MessageType.ROLE_UPDATE,s2cRoleUpdate);
			return messageBase;
		}
		
		public MessageBase buildPlayerSimpleInfoMessage(Dictionary<PlayerSimpleInfo, int> map, int countDown)
		{
			S2cPlayerSimpleInfo s2cPlayerSimpleInfo = new S2cPlayerSimpleInfo();
			
			// Only keys present in the map are set on the message; maxPower and vipLevel are
			// sendable here although setPlayerSimpleField does not change them.
			foreach (PlayerSimpleInfo info in map.Keys)
			{
				switch (info)
				{
					case PlayerSimpleInfo.energyCan:
						s2cPlayerSimpleInfo.setEnergyCan(map[info]);
						break;
					case PlayerSimpleInfo.coins:
						s2cPlayerSimpleInfo.setCoins(map[info]);
						break;
					case PlayerSimpleInfo.money:
						s2cPlayerSimpleInfo.setMoney(map[info]);
						break;
					case PlayerSimpleInfo.power:
						s2cPlayerSimpleInfo.setPower(map[info]);
						break;
					case PlayerSimpleInfo.maxPower:
						s2cPlayerSimpleInfo.setMaxPower(map[info]);
						break;
					case PlayerSimpleInfo.vipLevel:
						s2cPlayerSimpleInfo.setVipLevel(map[info]);
						break;
				default:
					break;
				}
			}
			s2cPlayerSimpleInfo.countDown = countDown;
			MessageBase messageBase = new MessageBase(MessageType.PLAYER_SIMPLE_INFO, s2cPlayerSimpleInfo);
			return messageBase;
		}
		
		public MessageBase buildBagpackUpdateMessage(Dictionary<int,int> items)
		{
			S2cBagpackUpdate s2cItemBack = new S2cBagpackUpdate();
			
			List<PersistenceData.ItemBack> item = new List<PersistenceData.ItemBack>();
			foreach(int id in items.Keys)
			{
				PersistenceData.ItemBack itemData = new PersistenceData.ItemBack(id,items[id]);
				item.Add(itemData);
			}
			
			s2cItemBack.setItemBack(item);
			MessageBase messageBase = new MessageBase(MessageType.BAGPACK_UPDATE, s2cItemBack);
			return messageBase;
		}
		
		public MessageBase buildSignInResultMessage(int totalSign, int signed, int maxSigned, int vipSignedTotal, int vipSignAdd, int round)
		{
			S2cSignInResult s2cSignInResult = new S2cSignInResult();
			s2cSignInResult.setTotalSign(totalSign);
			s2cSignInResult.setSigned(signed);
			s2cSignInResult.setMaxSigned(maxSigned);
			s2cSignInResult.setVipSingedTotal(vipSignedTotal);
			s2cSignInResult.setVipSignAdd(vipSignAdd);
			s2cSignInResult.round = round;
			
			MessageBase messageBase = new MessageBase(MessageType.SIGN_IN_INFO, s2cSignInResult);
			return messageBase;
		}
		
		/// <summary>
		/// One power point is restored per 180000 ms since lastRecoveryTime, capped at maxPower and
		/// floored at 0. For example, power 5 of 10 after 7.5 minutes gives a ratio of 2.5, floored
		/// to 2, so 7.
		/// </summary>
		public int calculateRecoveryPower(int currentPower, int maxPower, DateTime lastRecoveryTime)
		{
			if (currentPower >= maxPower)
			{
				return currentPower;
			}
			DateTime now = DateTime.Now;
			TimeSpan timeSpan = now - lastRecoveryTime;
			float result = (float)timeSpan.TotalMilliseconds * ((float)1 /(60*3*1000));
			int count = Mathf.FloorToInt(result);
			//体力恢复
			currentPower = UnityEngine.Mathf.Min(currentPower + count, maxPower);
			if (currentPower <= 0)
			{
				currentPower = 0;
			}
			return currentPower;
		}
		
		/// <summary>
		/// Returns the seconds until the next point. For example, 7.5 minutes elapsed leaves a
		/// fraction of 0.5, so (1 - 0.5) * 180 = 90. When power is or becomes full, the default of
		/// 180 is returned.
		/// </summary>
		public int getNextRecoveryPowerTime(int currentPower, int maxPower, DateTime lastRecoveryTime)
		{
			int nextRecoveryPowerTime = 3*60;
			if (currentPower >= maxPower)
			{
				return nextRecoveryPowerTime;
			}

			DateTime now = DateTime.Now;
			TimeSpan timeSpan = now - lastRecoveryTime;
			float result = (float)timeSpan.TotalMilliseconds * ((float)1 /(60*3*1000));
			int count = Mathf.FloorToInt(result);
			currentPower = UnityEngine.Mathf.Min(currentPower + count, maxPower);
			if (currentPower < maxPower)
			{
				nextRecoveryPowerTime = (int)((1 -(result - count))*60*3);
			}	
			return nextRecoveryPowerTime;
		}
		
		/// <summary>
		/// Same recovery as the three-argument overload. allPowerCountdownTime receives the seconds
		/// until full. For example, 7.5 minutes elapsed from 5 of 10 gives 7, with the next point
		/// in 90 seconds, so 3 * 180 - (180 - 90) = 450. It stays -1 when power is already or
		/// becomes full.
		/// </summary>
		public int calculateRecoveryPower(int currentPower, int maxPower, 
		                                  DateTime lastRecoveryTime, out int allPowerCountdownTime)
		{
			int nextRecoveryPowerTime = -1;
			allPowerCountdownTime = -1;
			if (currentPower >= maxPower)
			{
				return currentPower;
			}
			DateTime now = DateTime.Now;
			TimeSpan timeSpan = now - lastRecoveryTime;
			float result = (float)timeSpan.TotalMilliseconds * ((float)1 /(60*3*1000));
			int count = Mathf.FloorToInt(result);
			//体力恢复
			currentPower = UnityEngine.Mathf.Min(currentPower + count, maxPower);
			if (currentPower <= 0)
			{
				currentPower = 0;
			}
			if (currentPower < maxPower)
			{
				int lessPower = maxPower - currentPower;
				nextRecoveryPowerTime = (int)((1 -(result - count))*60*3);
				allPowerCountdownTime = lessPower * 60 * 3 - (3 * 60 - nextRecoveryPowerTime);
			}	
			return currentPower;
		}
		
		public MessageBase buildUpdateFistCharge(StaticMallData minfo)
		{
			S2cFirstCharge itemData = new S2cFirstCharge();
			POFirstCharge t = new POFirstCharge();
			t.setFistCharge(1);
			t.setItemId(minfo.id);
			itemData.getFirstCharge().Add(t);
			MessageBase messageBase = new MessageBase(MessageType.UPDATE_FIST_CHARGE, itemData);
			return messageBase;
		}
		
		/// <summary>
		/// Applies updateItems in order. Item types 1 to 3 add to coins, energy cans and power and
		/// record the new totals; type 4 stacks an item and records its new count. Dictionary.Add
		/// throws if one call repeats a counter type or an item id.
		/// </summary>
		public UpdateItemData updateItem(POPlayerData player, UpdateItemData updateItemData)
		{
			updateItemData.updatePlayerSimpleInfo = new Dictionary<PlayerSimpleInfo, int>();
			updateItemData.updateItem = new Dictionary<int, int>();
			for (int i = 0; i < updateItemData.updateItems.Count; i++)
			{
				UpdateItemData.ItemData itemData = updateItemData.updateItems[i];
				if (itemData.itemType == 1)
				{
					player.coins += itemData.itemNum;
					updateItemData.updatePlayerSimpleInfo.Add(PlayerSimpleInfo.coins, player.coins);
				}
				else if (itemData.itemType == 2)
				{
					player.energyCan += itemData.itemNum;
					updateItemData.updatePlayerSimpleInfo.Add(PlayerSimpleInfo.energyCan, player.energyCan);
				}
				else if (itemData.itemType == 3)
				{
					player.power += itemData.itemNum;
					updateItemData.updatePlayerSimpleInfo.Add(PlayerSimpleInfo.power, player.power);
				}
				else if (itemData.itemType == 4)
				{
					int itemId = itemData.itemId;
					int itemNum = itemData.itemNum;
					int _itemNum = updateItem(player.items, itemId, itemNum);
					updateItemData.updateItem.Add(itemId, _itemNum);
				}
			}
			return updateItemData;
		}
		
		/// <summary>
		/// Adds num to every stack with this itemId, capped at the item's maxCount, or creates a
		/// capped stack when none exists. For example, 8 + 5 with maxCount 10 stores 10. It returns
		/// the new count. The item must exist in the static item data, because its maxCount is read
		/// directly.
		/// </summary>
		public int updateItem(List<PersistenceData.ItemBack> items, int itemId, int num)
		{
			bool isContains = false;
			int value = 0;
			StaticItemData itemInfo = CoreStaticDataManager.instance.GetItemByID(itemId);
			int maxCount = itemInfo.maxCount;
			foreach (var item in items)
			{
				if (item.itemId == itemId)
				{
					value = System.Math.Min(item.number + num, maxCount);
					item.number = value;
					isContains = true;
				}
			}
			
			if (!isContains)
			{
				value = System.Math.Min(num, maxCount);
				PersistenceData.ItemBack itemBack = new PersistenceData.ItemBack();
				itemBack.itemId = itemId;
				itemBack.number = value;
				items.Add(itemBack);
			}
			return value;
		}

		/// <summary>
		/// Gives a hero at level 1, star 1 unless one of its family (roleId / 100) is owned; returns
		/// the ROLE_UPDATE message, or null when nothing was given.
		/// </summary>
		public MessageBase addRole(POPlayerData player, int roleId)
		{
			foreach (PersistenceData.RoleBack role in player.roles)
			{
				if (ServerTools.checkIDSame(role.roleId, roleId))
				{
					return null;
				}
			}
			// The new record id is one more than the number of roles already owned.
			int id = player.roles.Count + 1;
			player.roles.Add(new PersistenceData.RoleBack() { id = id, roleId = roleId, level = 1, star = 1 });
			ServerTools.checkHeroPackage(roleId);
			ParkourManager.getTaskManager().updateTaskGetHero(player.id, roleId);
			return buildRoleUpdateMessage(id, roleId, false);
		}

		/// <summary>
		/// Grants rewards of the GeneralConstant types (a hero's id is its role id) and adds their
		/// update messages to the package.
		/// </summary>
		public void addRewards(POPlayerData player, List<UpdateItemData.ItemData> rewards, PackageMessage packageMessage)
		{
			// Non-hero rewards are granted together through updateItem, whose messages are added
			// first; heroes are then granted one by one.
			List<UpdateItemData.ItemData> items = rewards.FindAll(r => r.itemType != GeneralConstant.HERO);
			updateItem(player, new UpdateItemData(player.id, items)).buildPackageMessage(packageMessage);
			foreach (UpdateItemData.ItemData reward in rewards)
			{
				// A hero listed twice is granted once: the second addRole finds the first one and
				// returns null.
				MessageBase roleMessage = reward.itemType == GeneralConstant.HERO ? addRole(player, reward.itemId) : null;
				if (roleMessage != null)
				{
					packageMessage.addMessage(roleMessage);
				}
			}
		}

		/// <summary>
		/// Adds a real-money payment (in tenths of a yuan, like mall prices) and raises the VIP level
		/// to the highest one whose experience the total reaches.
		/// </summary>
		public void addMoney(POPlayerData player, int money, Dictionary<PlayerSimpleInfo, int> map)
		{
			player.money += money;
			// Ends at the highest level whose experience the total reaches, or the current level
			// if that is higher, whatever the enumeration order. How many task updates fire does
			// depend on that order.
			foreach (StaticVipData vip in CoreStaticDataManager.instance.m_dicStaticVIPData.Values)
			{
				if (player.money >= vip.experience && vip.level > player.vipLevel)
				{
					player.vipLevel = vip.level;
					ParkourManager.getTaskManager().updateTaskVIPLevel(player.id, vip.level);
				}
			}
			// The map indexer overwrites any earlier values, so repeated payments into one map
			// keep the latest totals.
			map[PlayerSimpleInfo.money] = player.money;
			map[PlayerSimpleInfo.vipLevel] = player.vipLevel;
		}
	}
}
