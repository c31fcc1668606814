/*
 * Simulates server-side role progression for the local player. Each handler parses a JSON request
 * holding a role "id" and finds that role in the persisted player data. It then changes level,
 * star, coins, energy cans or backpack items and returns a serialized PackageMessage. Levels are
 * capped per star at star * 20: levelUp and levelAll refuse once a role reaches its cap, and
 * starUp is allowed only exactly at it. Successful changes also push a player-resource update
 * message, notify the task manager and fire analytics events. The private helpers split starUp
 * into a check pass, which computes remaining amounts without touching state, and an apply pass
 * that writes them.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ServerSimulation;
using PersistenceData;

namespace ServerSimulation
{
	/// <summary>
	/// Player role handler.
	/// </summary>
    public class PlayerRoleAction: ServerHandlerController {
		
		/// <summary>
		/// Levels one role repeatedly until it reaches the star cap or the global maximum, or runs
		/// out of coins, then reports the final level and coin balance. Example: star 2 gives a cap
		/// of 40, so a role at level 37 gets at most 3 iterations.
		/// </summary>
		[ServerHandler("test/levelAll")]
        public string levelAll(string para) {
			PackageMessage packageMessage = new PackageMessage();
			
			POPlayerData player = PersistenceDataManager.Player;
			
			JsonData dataJ = JsonMapper.ToObject(para);
			// The request is expected to be a JSON object whose "id" is an integer role id.
			int roleId = (int)dataJ["id"];
			
            PersistenceData.RoleBack role = player.getRole(roleId);
			// lTemp keeps the starting level so the loop's effect can be detected afterwards.
			int lTemp = role.level;
			// Checked before the star cap so that a fully maxed role reports MAX_LEVEL rather than
			// STAR_NOT_ENOUGH.
			if(role.level == GeneralConstant.MAX_LEVEL){
				MessageBase messageBase = MessageFactory.buildErrorMessage(ErrorMessageConstant.MAX_LEVEL);
				packageMessage.addMessage(messageBase);
				return JsonMapper.ToJson(packageMessage);
			}
			int star = role.star;
			int coins = player.coins;
			int energyCan = player.energyCan;
			// At the cap for the current star no level can be bought; the role needs a star-up
			// first.
			if((star * 20) == lTemp){
				MessageBase messageBase = MessageFactory.buildErrorMessage(ErrorMessageConstant.STAR_NOT_ENOUGH);
				packageMessage.addMessage(messageBase);
				return JsonMapper.ToJson(packageMessage);
			}
			// num is the number of levels left under this star's cap and bounds the loop.
			int num = (star * 20) - role.level;
			for(int i= num; i>0; i-- ){
				// The global maximum can lie below the star cap, so it is rechecked on each step.
				if(role.level == GeneralConstant.MAX_LEVEL) break;
				// Cost is looked up by the current level, so each iteration may cost a different
				// amount.
				StaticNeedMaterials staticNeedMaterials = CoreStaticDataManager.instance.GetLevelMatieralByID(role.level);
				int materialType = staticNeedMaterials.Material01;
				int costNum = staticNeedMaterials.MaterialCount01;
				Dictionary<PlayerSimpleInfo, int> updatePlayerSimpleMap = new Dictionary<PlayerSimpleInfo, int>();
				int energyCanResult = energyCan - costNum;
				// Stops at the first level the remaining coins cannot pay for; levels already
				// bought stay bought.
				if(player.coins < costNum) break;
					int resultCoin = player.coins-costNum;
					// Coins are written to the player immediately, so each iteration sees the
					// reduced balance.
					player.coins = resultCoin;
					role.level = role.level + 1;
					Umeng.Analytics.Event("levelup");
					var text = player.coins;
			}
			// An unchanged level means not even one step was affordable, so nothing was spent and
			// COIN_NOT_ENOUGH is returned.
			if(lTemp == role.level){
				MessageBase messageBase = MessageFactory.buildErrorMessage(ErrorMessageConstant.COIN_NOT_ENOUGH);
				packageMessage.addMessage(messageBase);
				return JsonMapper.ToJson(packageMessage);
			}
			// Task progress is updated once, with the final level, rather than per step.
			ParkourManager.getTaskManager().updateTaskHeroLevel(udid, role.roleId, role.level);
			// Reply order is the success marker, then the new coin balance, then the role's level
			// carried in a ROLE_LEVEL message.
			MessageBase messageBaseToDevice = new MessageBase(MessageType.ALL_LEVEL_SUCCESS, new ResultCode(0));
			packageMessage.addMessage(messageBaseToDevice);
			
			PlayerSimpleInfo playerSimpleField = PlayerSimpleInfo.coins;
			int playerSimpleFieldValue = player.coins;
			
			Dictionary<PlayerSimpleInfo, int> updatePlayerSimpleMap1 = new Dictionary<PlayerSimpleInfo, int>();
			updatePlayerSimpleMap1.Add(playerSimpleField, player.coins);
			MessageBase messageBase1 = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updatePlayerSimpleMap1);
			// The level travels as the ResultCode value, hence the cast to ushort.
			MessageBase messageBase2 = new MessageBase(MessageType.ROLE_LEVEL, new ResultCode((ushort)role.level));
			
			packageMessage.addMessage(messageBase1);
			packageMessage.addMessage(messageBase2);
			
			return JsonMapper.ToJson(packageMessage);
        }

		/// <summary>
		/// Buys a single level for one role. It pays with coins or energy cans, depending on the
		/// material type configured for the current level. Every outcome ends with one status
		/// message appended last; on success a resource update message comes before it.
		/// </summary>
		[ServerHandler("test/levelUp")]
        public string levelUp(string para) {
			PackageMessage packageMessage = new PackageMessage();
			
			POPlayerData player = PersistenceDataManager.Player;
			
			JsonData dataJ = JsonMapper.ToObject(para);
			int roleId = (int)dataJ["id"];
			
			PersistenceData.RoleBack role= player.getRole(roleId);
			int level = role.level;
			if(role.level == GeneralConstant.MAX_LEVEL){
				MessageBase messageBase = MessageFactory.buildErrorMessage(ErrorMessageConstant.MAX_LEVEL);
				packageMessage.addMessage(messageBase);
				return JsonMapper.ToJson(packageMessage);
			}
			// The cost row is looked up by the current level before any checks run.
			StaticNeedMaterials levelMatieralById = CoreStaticDataManager.instance.GetLevelMatieralByID(level);
			int star = role.star;
			int coins = player.coins;
			int energyCan = player.energyCan;
			// messageType and messageData are filled by whichever branch runs and are sent
			// together at the end. If the material type is neither coin nor energy can, they stay
			// 0 and null.
			ushort messageType = 0;
			object messageData = null;
			if((star * 20) == level){
				messageType = MessageType.ERROR;
				S2cErrorMessage resultCode = new S2cErrorMessage(ErrorMessageConstant.STAR_NOT_ENOUGH);
				messageData = resultCode;
			}else{
				int materialType = levelMatieralById.Material01;
				int costNum = levelMatieralById.MaterialCount01;
				Dictionary<PlayerSimpleInfo, int> updatePlayerSimpleMap = new Dictionary<PlayerSimpleInfo, int>();
				PlayerSimpleInfo playerSimpleField;
				if(materialType == GeneralConstant.COIN){
					// Too few coins yields a generic ERROR message, whereas too few energy cans
					// below yields LEVEL_FAIL.
					if(coins < costNum){
						messageType = MessageType.ERROR;
						S2cErrorMessage resultCode = new S2cErrorMessage(ErrorMessageConstant.COIN_NOT_ENOUGH);
						messageData = resultCode;
					}else{
						// Coins are deducted and the level raised together, only after the balance
						// check passes.
						int coinResult = coins-costNum;
						player.coins = coinResult;
						role.level = role.level + 1;
						messageType = MessageType.LEVEL_SUCCESS;
						ResultCode re = new ResultCode(PlayerRoleConstant.LEVEL_SUCCESS);
						messageData = re;
						playerSimpleField = PlayerSimpleInfo.coins;
						int playerSimpleFieldValue = player.coins;
						updatePlayerSimpleMap.Add(playerSimpleField, playerSimpleFieldValue);
						MessageBase messageBase = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updatePlayerSimpleMap);
						packageMessage.addMessage(messageBase);
						ParkourManager.getTaskManager().updateTaskHeroLevel(udid, role.roleId, role.level);
					}
				}else if(materialType == GeneralConstant.ENERGYCAN){
					if(energyCan < costNum){
						messageType = MessageType.LEVEL_FAIL;
						S2cErrorMessage resultCode = new S2cErrorMessage(PlayerRoleConstant.LEVEL_ENERGYCAN_NOT_ENOUGH);
						messageData = resultCode;
					}else{
						int energyCanResult = energyCan - costNum;
						player.energyCan = energyCanResult;
						role.level = role.level + 1;
						Umeng.Analytics.Event("levelup");
						messageType = MessageType.LEVEL_SUCCESS;
						ResultCode re = new ResultCode(PlayerRoleConstant.LEVEL_SUCCESS);
						messageData = re;
						playerSimpleField = PlayerSimpleInfo.energyCan;
						updatePlayerSimpleMap.Add(playerSimpleField, player.energyCan);
						MessageBase messageBase = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updatePlayerSimpleMap);
						packageMessage.addMessage(messageBase);
						ParkourManager.getTaskManager().updateTaskHeroLevel(udid, role.roleId, role.level);
						// Analytics failures are caught and logged, so they cannot abort the reply
						// after state has changed.
						try{
						Umeng.GA.Buy("角色升级",1,costNum);
						}
						catch(System.Exception err){UnityEngine.Debug.Log(err.Message);}
					}
				}
			}
			MessageBase messageBaseToDevice = new MessageBase(messageType, messageData);
			packageMessage.addMessage(messageBaseToDevice);
			return JsonMapper.ToJson(packageMessage);
        }
		
		/// <summary>
		/// Raises a role's star when the role sits exactly at its star cap. It consumes a currency
		/// cost and up to four backpack item costs, all taken from the material row for roleId + 1.
		/// </summary>
		[ServerHandler("test/starUp")]
		public string starUp(string para){
			PackageMessage packageMessage = new PackageMessage();
			
			// Player data here is fetched by key rather than through
			// PersistenceDataManager.Player.
			POPlayerData player = PersistenceDataManager.GetPlayerData("test");
			
			JsonData dataJ = JsonMapper.ToObject(para);
			int roleId = (int)dataJ["id"];
			
			PersistenceData.RoleBack role= player.getRole(roleId);
			int naowID = role.roleId;
			int star = role.star;
			int level = role.level;
			ushort messageType = 0;
			object messageData = null;
			// Only a role at exactly star * 20 may star up; for example, star 3 needs level 60.
			if((star * 20) == level){
				// The material row is keyed by the next role id, which is the id the role is given
				// further down on success.
				StaticNeedMaterials starMatieralById = CoreStaticDataManager.instance.GetStarMatieralByID(naowID + 1);
				int materialType = starMatieralById.Material01;
				int costNum = starMatieralById.MaterialCount01;
				int itemId1 = starMatieralById.Material02;
				int itemIdNum1 = starMatieralById.MaterialCount02;
				int itemId2 = starMatieralById.Material03;
				int itemIdNum2 = starMatieralById.MaterialCount03;
				int itemId3 = starMatieralById.Material04;
				int itemIdNum3 = starMatieralById.MaterialCount04;
				int itemId4 = starMatieralById.Material05;
				int itemIdNum4 = starMatieralById.MaterialCount05;
				List<PersistenceData.ItemBack> backpackItems = player.items;
				// Each checkItem result is the count left after paying, -1 when the slot needs
				// nothing, or -2 when the backpack lacks enough. These checks run before any
				// mutation.
				int result1 = checkItem(backpackItems, itemId1, itemIdNum1);
				int result2 = checkItem(backpackItems, itemId2, itemIdNum2);
				int result3 = checkItem(backpackItems, itemId3, itemIdNum3);
				int result4 = checkItem(backpackItems, itemId4, itemIdNum4);
				
				// result is the currency balance left after paying, or -1 if the cost is
				// unaffordable.
				int result = checkCostEnough(player, materialType, costNum);

				// All costs are validated first, so a failure leaves player data untouched; only
				// then are the balance and items written.
				if(result1 != -2 && result2 != -2 && result3 != -2 && result4 != -2 && result != -1){
					// caculateCost stores the precomputed remaining balance instead of subtracting
					// again.
					caculateCost(player, materialType, result);
					// Slots marked -1 required nothing and are skipped; a remaining count of 0 is
					// still written.
					if(result1 != -1){
						updateItem(backpackItems, itemId1, result1);
					}
					if(result2 != -1){
						updateItem(backpackItems, itemId2, result2);
					}
					if(result3 != -1){
						updateItem(backpackItems, itemId3, result3);
					}
					if(result4 != -1){
						updateItem(backpackItems, itemId4, result4);
					}
					messageType = MessageType.STAR_SUCCESS;
					S2cErrorMessage re = new S2cErrorMessage(PlayerRoleConstant.STAR_SUCCESS);
					messageData = re;
					
					Dictionary<PlayerSimpleInfo, int> updatePlayerSimpleMap = new Dictionary<PlayerSimpleInfo, int>();
					PlayerSimpleInfo playerSimpleField;
					int playerSimpleFieldValue;
					// The update message reports whichever currency was charged; any type other
					// than energy can is reported as coins.
					if(materialType == GeneralConstant.ENERGYCAN){
						playerSimpleField = PlayerSimpleInfo.energyCan;
						playerSimpleFieldValue = player.energyCan;
					}else{
						playerSimpleField = PlayerSimpleInfo.coins;
						playerSimpleFieldValue = player.coins;
					}
					role.star = role.star + 1;
					Umeng.Analytics.Event("starup");
					// The role id advances with the star, so the next star-up looks up the
					// following material row.
					role.roleId = role.roleId + 1;
					updatePlayerSimpleMap.Add(playerSimpleField, playerSimpleFieldValue);
					MessageBase messageBase = ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updatePlayerSimpleMap);
					packageMessage.addMessage(messageBase);
					
					// The backpack update maps each item id to its new count; Dictionary.Add
					// throws if two slots name the same item.
					Dictionary<int, int> updateMapBackPack = new Dictionary<int, int>();
					if(result1 != -1){
						updateItemInfo (updateMapBackPack, itemId1, itemIdNum1, result1);
					}
					if(result2 != -1){
						updateItemInfo (updateMapBackPack, itemId2, itemIdNum2, result2);
					}
					if(result3 != -1){
						updateItemInfo (updateMapBackPack, itemId3, itemIdNum3, result3);
					}
					if(result4 != -1){
						updateItemInfo (updateMapBackPack, itemId4, itemIdNum4, result4);
					}
					MessageBase updateBackpackMessageBase = ParkourManager.getPlayerManager().buildBagpackUpdateMessage(updateMapBackPack);
					packageMessage.addMessage(updateBackpackMessageBase);
					
						// Reports the role's new type using the material row's ID together with
						// the request's original id.
						S2cRoleTypeUpdate roleTypeUpdate = new S2cRoleTypeUpdate(roleId,starMatieralById.ID);
						MessageBase roleTypeUpdateMessageBase = new MessageBase(MessageType.ROLE_TYPE_UPDATE,roleTypeUpdate);
						packageMessage.addMessage(roleTypeUpdateMessageBase);
					
					//增加英雄升星任务
					ParkourManager.getTaskManager().updateTaskGetHero(player.id,role.roleId);
					
					try{
					if(materialType == GeneralConstant.ENERGYCAN){
					Umeng.GA.Buy("角色升星",1,starMatieralById.MaterialCount01);
					}
					}catch(System.Exception err){UnityEngine.Debug.Log(err.Message);}
				}else{
					// A currency shortfall is reported in preference to an item shortfall when
					// both occur.
					if(result == -1){
						messageType = MessageType.ERROR;
						S2cErrorMessage resultCode;
						if(materialType == GeneralConstant.ENERGYCAN){
							resultCode = new S2cErrorMessage(ErrorMessageConstant.CAN_NOT_ENOUGH);
						}else{
							resultCode = new S2cErrorMessage(ErrorMessageConstant.COIN_NOT_ENOUGH);
						}
                		messageData = resultCode;
					}else{
						messageType = MessageType.ERROR;
						S2cErrorMessage resultCode = new S2cErrorMessage(ErrorMessageConstant.ITEM_NOT_ENOUGH);
                		messageData = resultCode;
					}
				}
				
				
			}else{
				// Below the cap, star-up is refused with LEVEL_NOT_ENOUGH.
				messageType = MessageType.ERROR;
				S2cErrorMessage resultCode = new S2cErrorMessage(ErrorMessageConstant.LEVEL_NOT_ENOUGH);
                messageData = resultCode;
			}
			MessageBase messageBaseToDevice = new MessageBase(messageType, messageData);
			packageMessage.addMessage(messageBaseToDevice);
			return JsonMapper.ToJson(packageMessage);
		}
				
		/// <summary>
		/// Checks one item cost against the backpack. Returns -1 for a zero requirement, or the
		/// remaining count from the first entry holding enough (e.g. 5 held and 3 needed gives 2).
		/// Returns -2 if no entry holds enough.
		/// </summary>
		private int checkItem(List<PersistenceData.ItemBack> items, int itemId, int itemIdNum){
			int result = -2;
			if(itemIdNum == 0){
				result = -1;
				return result;
			}
			foreach(PersistenceData.ItemBack item in items){
				if(item.itemId == itemId){
					if(item.number >= itemIdNum){
						result = item.number-itemIdNum;
						return result;
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Returns the balance left after paying costNum in the given currency, or -1 if the player
		/// is short or the type is unrecognized. An exact payment returns 0, which counts as
		/// affordable.
		/// </summary>
		private int checkCostEnough(POPlayerData player, int costType, int costNum){
			int checkResult = -1;
			if(costType == GeneralConstant.ENERGYCAN){
				if(player.energyCan >= costNum){
					checkResult = player.energyCan - costNum;
				}
			}else if(costType == GeneralConstant.COIN){
				if(player.coins >= costNum){
					checkResult = player.coins - costNum;
				}
			}
			return checkResult;
		}
		
		/// <summary>
		/// Overwrites the balance with the remainder computed earlier; unknown cost types change
		/// nothing.
		/// </summary>
		private void caculateCost(POPlayerData player, int costType, int resultCost){
			if(costType == GeneralConstant.ENERGYCAN){
				player.energyCan = resultCost;
			}else if(costType == GeneralConstant.COIN){
				player.coins = resultCost;
			}
		}
		
		/// <summary>
		/// Sets every backpack entry with this item id to the given count.
		/// </summary>
		private void updateItem(List<PersistenceData.ItemBack> items, int itemId, int result){
			foreach(PersistenceData.ItemBack item in items){
				if(item.itemId == itemId){
					item.number = result;
				}
			}
		}
		
		/// <summary>
		/// Skips zero-count requirements so only consumed items appear in the update message.
		/// </summary>
		private void updateItemInfo(Dictionary<int, int> updateMapBackPack, int item, int itemNum, int result){
			if(itemNum == 0) return;
			updateMapBackPack.Add(item, result);
		}
    }

}
