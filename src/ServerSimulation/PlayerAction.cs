/*
 * Simulates the server's answer to a player login without a network. The login handler reads the
 * player stored under the fixed key "123". With no nickname it returns a single LOGIN_FAIL error.
 * Otherwise it builds a PackageMessage of item, role, player info, buff, mall purchase and VIP
 * reward messages and serializes it with LitJson. Login also changes the stored player: it clears
 * firstLogin and grants the rookie package once, before the item list is read, so granted items
 * appear in the same response. The nickname handler stores the name and reruns the login, so its
 * caller gets the full success package.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

namespace ServerSimulation
{
	public class PlayerAction : ServerHandlerController
	{
		#region CONSTANT
		/// <summary>
		/// Mall ids that returnBuyMallInfo reports. 50003 and 50004 read their state from
		/// persistenceData; 50001 reads it from dailyData.
		/// </summary>
		public const int ITEM_50003 = 50003;
		public const int ITEM_50004 = 50004;
		public const int ITEM_50001 = 50001;
		/// <summary>
		/// Value of StaticMallData.itemType that marks a mall entry as a package, the only kind
		/// returnBuyMallInfo looks at.
		/// </summary>
		public const int ITEM_TYPE_PACKAGE = 5;
		/// <summary>
		/// Rookie state that triggers the one-time rookie package on login.
		/// </summary>
		public const int ROOKIE_FINISH_LOGIN = 10;
		/// <summary>
		/// Key of the rookie reward row in the star reward table, and also the code sent in the
		/// ROOKIE_PACKAGE message.
		/// </summary>
		public const int ROOKIE_PACKAGE = 201;
		#endregion
		public PlayerAction()
		{
			return;
		}

		[ServerHandler("player/login")]
		public string Login(string param)
		{
			POPlayerData playerInfo = PersistenceDataManager.GetPlayerData("123");

			PackageMessage packageMessage = new PackageMessage();

			// A null nickname is the failure case, which updateNickName resolves before calling
			// Login again.
			if (playerInfo.nickName == null) 
			{
				ushort key = 0;
				object value = null;
				// The error code sent is the player's id narrowed to ushort.
				ushort errorCode = (ushort)playerInfo.id;

				S2cErrorMessage errorMessage = new S2cErrorMessage(errorCode);
				key = MessageType.LOGIN_FAIL;
				value = errorMessage;

				MessageBase messageBase = new MessageBase(key, value);

				packageMessage.addMessage(messageBase);
			} 
			else 
			{
				//player simple info
				int recoveryPowerTime = -1;
				// recoveryTime must be a string that DateTime.Parse accepts, or the login throws.
				// recoveryPowerTime receives the seconds until power is full, or -1 when it
				// already is.
				int currentPower = ParkourManager.getPlayerManager().
							calculateRecoveryPower(playerInfo.power, playerInfo.maxPower, 
												DateTime.Parse(playerInfo.recoveryTime), out recoveryPowerTime);
				playerInfo.MaxLevelUpdate();
				S2cPlayerInfo s2cPlayerInfo = new S2cPlayerInfo(playerInfo, recoveryPowerTime);
				s2cPlayerInfo.power = currentPower;
				//set first login 0
				if (playerInfo.firstLogin == 1)
				{
					playerInfo.firstLogin = 0;
				}
				//check rookie package
				bool checkRookiePackageResult = checkRookiePackage(playerInfo);
				if (checkRookiePackageResult)
				{
					//back rookie package
					MessageBase messageBackRookiePackage = new MessageBase(MessageType.ROOKIE_PACKAGE, new ResultCode(ROOKIE_PACKAGE));
					packageMessage.addMessage(messageBackRookiePackage);
				}
				//item info
				S2cItemBack s2cItemBack = new S2cItemBack(playerInfo.items);
				MessageBase itemBackMessage = new MessageBase(MessageType.ITEM_BACK, s2cItemBack);
				//role info
				List<PersistenceData.RoleBack> rolesInfo = returnRolesInfo(playerInfo.roles);
				S2cRoleBack s2cRoleBack = new S2cRoleBack(rolesInfo);
				MessageBase roleBackMessage = new MessageBase(MessageType.ROLE_BACK, s2cRoleBack);
				//back info
				packageMessage.addMessage(itemBackMessage);
				packageMessage.addMessage(roleBackMessage);
				packageMessage.addMessage(new MessageBase(MessageType.PLAYER_INFO, s2cPlayerInfo));
				//buff info
				S2cBuffList s2cBuffList = new S2cBuffList();
				// Buffs with a count of zero are left out of BUFF_LIST.
				foreach (var item in playerInfo.Buffs)
				{
					if (item.number != 0)
					{
						s2cBuffList.buffs.Add(item);
					}
				}
				MessageBase messageBase = new MessageBase(MessageType.BUFF_LIST,s2cBuffList);
				packageMessage.addMessage(messageBase);
				//vip reward
				int backStatus = ParkourManager.getPlayerDataManager().
										getPersistenceInteger(udid, PersistenceDataKeyConstant.VIP_REWARD_GET);
				ResultVIP resultVIP = new ResultVIP(backStatus);
				MessageBase vipRewardMessage = new MessageBase(MessageType.VIP_REWARD_GET, resultVIP);
				//PersistenceBuyMallInfo
				List<PersistenceData.MallBack> bInfo = returnBuyMallInfo(playerInfo);
				S2cMallBuyInfo s2cMallBuyInfo = new S2cMallBuyInfo();
				s2cMallBuyInfo.mallInfos = bInfo;
				MessageBase buyMallMassage = new MessageBase(MessageType.MALL_BUY_INFO, s2cMallBuyInfo);
				
				// Messages go out in this order: the optional rookie package, then items, roles,
				// player info, buffs, mall purchase info and VIP reward.
				packageMessage.addMessage(buyMallMassage);
				packageMessage.addMessage(vipRewardMessage);
			}

			string result = LitJson.JsonMapper.ToJson(packageMessage);

			return result;
		}

		/// <summary>
		/// Sets the nickname a failed login asked for, then answers as the login does.
		/// </summary>
		[ServerHandler("player/updateNickName")]
		public string updateNickName(string param)
		{
			// The player changed here is the same fixed record that Login reads, so the rerun
			// takes the success branch when a nickname was given.
			PersistenceDataManager.GetPlayerData("123").nickName = (string)JsonMapper.ToObject(param)["nickName"];
			return Login(param);
		}

		/// <summary>
		/// Returns true only when rookie equals ROOKIE_FINISH_LOGIN. It sets rookie to -1 so the
		/// grant happens once. It reads row ROOKIE_PACKAGE of the star reward table, where a
		/// missing row throws KeyNotFoundException. Each of the five slots is granted only when its
		/// type is non-zero.
		/// </summary>
		private bool checkRookiePackage(POPlayerData player)
		{
			bool result = false;
			if (player.rookie == ROOKIE_FINISH_LOGIN)
			{
				result = true;
				player.rookie = -1;
				Dictionary<int, StaticStarRewardData> dic = CoreStaticDataManager.instance.m_dicStaticStarRewardData;
				StaticStarRewardData starRewardData = dic[ROOKIE_PACKAGE];
				int itemType1 =  starRewardData.reward1Type;
				int itemId1 = starRewardData.reward1Id;
				int itemNumber1 = starRewardData.reward1Number;
				int itemType2 =  starRewardData.reward2Type;
				int itemId2 = starRewardData.reward2Id;
				int itemNumber2 = starRewardData.reward2Number;
				int itemType3 =  starRewardData.reward3Type;
				int itemId3 = starRewardData.reward3Id;
				int itemNumber3 = starRewardData.reward3Number;
				int itemType4 =  starRewardData.reward4Type;
				int itemId4 = starRewardData.reward4Id;
				int itemNumber4 = starRewardData.reward4Number;
				int itemType5 =  starRewardData.reward5Type;
				int itemId5 = starRewardData.reward5Id;
				int itemNumber5 = starRewardData.reward5Number;
				// Both collections are filled by addRookiePackage as it applies each reward slot.
				Dictionary<PlayerSimpleInfo, int> updateMap = new Dictionary<PlayerSimpleInfo, int>();
				S2cBagpackUpdate s2cItemBack = new S2cBagpackUpdate();
				if (itemType1 != 0)
				{
					addRookiePackage(itemType1, itemNumber1, itemId1, 
				                 updateMap, player, s2cItemBack);
				}
				if (itemType2 != 0)
				{
					addRookiePackage(itemType2, itemNumber2, itemId2, 
					                 updateMap, player, s2cItemBack);
				}if (itemType3 != 0)
				{
					addRookiePackage(itemType3, itemNumber3, itemId3, 
					                 updateMap, player, s2cItemBack);
				}
				if (itemType4 != 0)
				{
					addRookiePackage(itemType4, itemNumber4, itemId4, 
					                 updateMap, player, s2cItemBack);
				}if (itemType5 != 0)
				{
					addRookiePackage(itemType5, itemNumber5, itemId5, 
					                 updateMap, player, s2cItemBack);
				}
			}
			return result;
		}

		/// <summary>
		/// Applies one reward slot to the player. Coins, energy cans and power are added to the
		/// counters; items are stacked onto player.items. Types matching none of the four
		/// GeneralConstant values change nothing.
		/// </summary>
		private void addRookiePackage(int itemType, int itemNumber, int itemId,
		                              Dictionary<PlayerSimpleInfo, int> updateMap, POPlayerData player, S2cBagpackUpdate s2cItemBack)
		{
			//change user data
			if (itemType == GeneralConstant.COIN)
			{
				player.coins += itemNumber;
				// Dictionary.Add throws ArgumentException if two slots of the package grant the
				// same counter type, so each of coins, energyCan and power may appear at most
				// once.
				updateMap.Add(PlayerSimpleInfo.coins, player.coins);
			}
			else if (itemType == GeneralConstant.ENERGYCAN)
			{
				player.energyCan += itemNumber;
				updateMap.Add(PlayerSimpleInfo.energyCan, player.energyCan);
			}
			else if (itemType == GeneralConstant.POWER)
			{
				player.power += itemNumber;
				updateMap.Add(PlayerSimpleInfo.power, player.power);
			}
			else if (itemType == GeneralConstant.ITEM)
			{
				List<PersistenceData.ItemBack> items = player.items;
				bool addFlag = true;
				// Only the first stack with a matching itemId grows. No maxCount cap is applied
				// here, unlike PlayerManager.updateItem.
				foreach (var item in items)
				{
					if (item.itemId == itemId)
					{
						item.number += itemNumber;
						addFlag = false;
						s2cItemBack.itemBack.Add(item);
						break;
					}
				}
				if (addFlag)
				{
					PersistenceData.ItemBack itemBack = new PersistenceData.ItemBack(itemId, itemNumber);
					items.Add(itemBack);
					s2cItemBack.itemBack.Add(itemBack);
				}
			}
		}
		
		/// <summary>
		/// Collects the mall entries whose itemType is ITEM_TYPE_PACKAGE. For the three known ids
		/// it pairs each with the player's stored value. Package ids other than these three are
		/// dropped, and output order follows the dictionary's enumeration.
		/// </summary>
		private List<PersistenceData.MallBack> returnBuyMallInfo(POPlayerData player)
		{
			Dictionary<int, StaticMallData> listAll = CoreStaticDataManager.instance.m_dicStaticMallData;
			Dictionary<int, StaticMallData> package = new Dictionary<int, StaticMallData>();
			foreach (var item in listAll)
			{
				if (item.Value.itemType == ITEM_TYPE_PACKAGE)
				{
					package.Add(item.Key, item.Value);
				}
			}
			
			List<PersistenceData.MallBack> dataBack = new List<PersistenceData.MallBack>();
			
			foreach (var item in package)
			{
				PersistenceData.MallBack mallBack = new PersistenceData.MallBack();
				if (item.Key == ITEM_50003)
				{
					mallBack.mallId = ITEM_50003;
					mallBack.mallData = player.persistenceData[PersistenceDataKeyConstant.MALL_50003];
					dataBack.Add(mallBack);
				}
				else if(item.Key == ITEM_50004)
				{
					mallBack.mallId = ITEM_50004;
					mallBack.mallData = player.persistenceData[PersistenceDataKeyConstant.MALL_50004];
					dataBack.Add(mallBack);
				}
				else if(item.Key == ITEM_50001)
				{
					mallBack.mallId = ITEM_50001;
					mallBack.mallData = player.dailyData[DailyDataKeyConstant.MALL_50001];
					dataBack.Add(mallBack);
				}
			}
			return dataBack;
		}
		
		/// <summary>
		/// Returns one RoleBack per store role. For each store role, every owned role that
		/// checkIDSame matches is returned with its stored id, level and star. Store roles that no
		/// owned role matches are then appended as placeholders.
		/// </summary>
		private List<PersistenceData.RoleBack> returnRolesInfo(List<PersistenceData.RoleBack> roles)
		{
			List<StaticRoleStoreData> customRole = new List<StaticRoleStoreData>();
			Dictionary<int, StaticRoleStoreData> dicData = CoreStaticDataManager.instance.m_dicStaticRoleStoreData;
			foreach (var item in dicData.Values)
			{
				customRole.Add(item);
			}
			
			List<PersistenceData.RoleBack> lis = new List<PersistenceData.RoleBack>();
			foreach(var tempCustomRole in customRole)
			{
				int roleId = tempCustomRole.roleId;
				foreach(var role in roles)
				{
					int roleId2 = role.roleId;
					bool sameRole = ServerTools.checkIDSame(roleId, roleId2);
					if(sameRole)
					{
						PersistenceData.RoleBack rB = new PersistenceData.RoleBack(role.id,role.roleId,role.level,role.star,tempCustomRole);
						lis.Add(rB);
					}
				}
			}
			// Removes every store role that an owned role matches, leaving only the unowned ones
			// for the placeholder pass.
			foreach(var role in roles)
			{
				int roleId = role.roleId;
				for(int i = 0; i < customRole.Count; i++)
				{
					int tempRoleId = customRole[i].roleId;
					bool sameRole = ServerTools.checkIDSame(tempRoleId, roleId);
					if(sameRole)
					{
						customRole.Remove(customRole[i]);
						// Steps the index back after Remove, so the element that shifted into slot
						// i is checked too.
						i--;
					}
				}
			}
			
			foreach(var item in customRole)
			{
				// Unowned roles get id 0, level 1 and star 0.
				PersistenceData.RoleBack rB = new PersistenceData.RoleBack(0,item.roleId,1,0,item);
				lis.Add(rB);
			}
			return lis;
		}


	}
}
