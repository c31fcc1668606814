/*
 * Handles hero recruitment from the role store. The request's "id" selects a store entry, and
 * ownership is checked by comparing role ids divided by 100. An unowned hero is sold if its
 * prerequisite tasks are done and the player can pay both price slots. Prices for every slot are
 * verified before any is deducted, so a failed purchase leaves balances unchanged. Success appends
 * the new role to the player, sets related mall flags, updates tasks and returns result, role and
 * resource messages in one package.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using ServerSimulation;
using PersistenceData;


namespace ServerSimulation
{
	public class RoleStoreAction : ServerHandlerController
	{
		
			
			[ServerHandler("rolestore/recruit")]
			public string recruit(string param){
				
					bool RecruitSucceed = false;
					var requestparam = LitJson.JsonMapper.ToObject(param);
					int reqroleid = (int)requestparam["id"];
					
					Dictionary<int, StaticRoleStoreData> dicRoleStoreData = CoreStaticDataManager.instance.m_dicStaticRoleStoreData;
					// The dictionary indexer throws KeyNotFoundException if the requested id has
					// no store entry.
					StaticRoleStoreData staticRoleStore=dicRoleStoreData[reqroleid];//某一个RoleID的Store
					POPlayerData player =PersistenceDataManager.Player;
					PackageMessage pkgMsg = new PackageMessage();
					int isOwned = getRoleState(player,staticRoleStore); //RoleID是否在玩家的Roles队列中
					// Any owned role sharing the same id / 100 counts as owned and blocks
					// recruiting.
					if(isOwned != 1){ //没拥有
						pkgMsg = recruitSave(player , staticRoleStore);
						RecruitSucceed = true;
					}
					// Result code 1001 marks the already-owned case; failures inside recruitSave
					// are reported instead by the error message in its own package.
					if(!RecruitSucceed)				
					{
								S2cRoleStoreResult recruitFail = new S2cRoleStoreResult();
								recruitFail.setResultCode(1001);
								MessageBase msgbase = new MessageBase(MessageType.ROLE_STORE_RESULT,recruitFail);
								pkgMsg.addMessage(msgbase);
					}
					return LitJson.JsonMapper.ToJson(pkgMsg);
			}
		
			private int getRoleState(POPlayerData player,StaticRoleStoreData role){
					List<PersistenceData.RoleBack> rolebacks= player.roles;
                    return getRoleState(rolebacks,role);
			}
		
			private PackageMessage recruitSave(POPlayerData player,StaticRoleStoreData rolestore){
					PackageMessage packageMessage = new PackageMessage();
                    // Prerequisite tasks gate the whole purchase.
                    bool canRecuit =ParkourManager.getRoleStoreManager().checkRolePreTask(player,rolestore);
					if(canRecuit) {
					// The two price slots are parallel arrays; a slot whose type is invalid is
					// ignored by the affordability check.
					PlayerSimpleInfo[] needtypes={(PlayerSimpleInfo)rolestore.priceType1,(PlayerSimpleInfo)rolestore.priceType2};
					int[] needvalues={rolestore.price1,rolestore.price2};

					packageMessage = new PackageMessage();

					Dictionary<PlayerSimpleInfo, int> updatePlayerSimpleMap = new Dictionary<PlayerSimpleInfo, int>();
					// The first pass only checks; any shortfall returns a fresh package holding
					// just one error, so nothing is charged.
					for (int i = 0; i < needvalues.Length; i++)
					{
						PlayerSimpleInfo info=needtypes[i];
							//money is not enought
						if (needvalues[i] > ParkourManager.getPlayerManager().getPlayerSimpleField(info,player)&&(int)info!=(int) PlayerSimpleInfo.invalid)
						{
							if (info == PlayerSimpleInfo.coins)
							{
								packageMessage = new PackageMessage();
								packageMessage.addMessage(MessageFactory.buildErrorMessage(ErrorMessageConstant.GAME_COIN_NOT_ENOUGH));
							}
							else if (info == PlayerSimpleInfo.energyCan)
							{
								packageMessage = new PackageMessage();
								packageMessage.addMessage(MessageFactory.buildErrorMessage(ErrorMessageConstant.GAME_CAN_NOT_ENOUGH));
							}
							else
							{
								packageMessage = new PackageMessage();
								packageMessage.addMessage(MessageFactory.buildErrorMessage(ErrorMessageConstant.INTERNAL_ERROR));
							}
							return packageMessage;
						}
					}
					// The second pass deducts each price by passing its negative amount and
					// records the resulting balance for the update message.
					for (int i = 0; i < needvalues.Length; i++)
					{
						PlayerSimpleInfo info=needtypes[i];
						{
							player = ParkourManager.getPlayerManager().setPlayerSimpleField(info,player,-needvalues[i]);
							updatePlayerSimpleMap.Add(info, ParkourManager.getPlayerManager().getPlayerSimpleField(info,player));
						}
					}

						//give player role
                    int nextid = player.roles.Count + 1;
					player.roles.Add(new RoleBack { id = nextid, roleId = rolestore.roleId, level=1,  star=1 });
                    // Sets mall flags tied to certain hero groups.
                    ServerTools.checkHeroPackage(rolestore.roleId);
                    ParkourManager.getTaskManager().updateTaskGetHero(player.id, rolestore.roleId);
						//send message to player
						S2cRoleStoreResult recruitSucceed = new S2cRoleStoreResult();
						// 1000 is the success code, paired with 1001 for the already-owned case in
						// recruit.
						recruitSucceed.setResultCode(1000);
						recruitSucceed.setId(rolestore.roleId);

						MessageBase msgbase = new MessageBase(MessageType.ROLE_STORE_RESULT,recruitSucceed);
						packageMessage.addMessage(msgbase);

						MessageBase roleUpdateMessage = ParkourManager.getPlayerManager().buildRoleUpdateMessage(nextid, rolestore.roleId, false);
						packageMessage.addMessage(roleUpdateMessage);

						packageMessage.addMessage(ParkourManager.getPlayerManager().buildPlayerSimpleInfoMessage(updatePlayerSimpleMap));
					
						try
						{
						// Only positive energy-can prices are reported as purchases; analytics
						// errors are logged and swallowed.
						for(int i=0;i<needtypes.Length;i++){
						if(needtypes[i]==PlayerSimpleInfo.energyCan
							&&needvalues[i]>0){
							Umeng.GA.Buy("角色招募",1,needvalues[i]);
						}
						}
						}catch(System.Exception err){UnityEngine.Debug.Log(err.Message);}
				}
				else
				{
						packageMessage = new PackageMessage();
						packageMessage.addMessage(MessageFactory.buildErrorMessage(ErrorMessageConstant.ACTIVITY_NOT_COMPLETED));
				}
				return packageMessage;
			}	
		
			/*判断Role是不是已经拥有*/	
			private int getRoleState(List<PersistenceData.RoleBack> roleBacks,StaticRoleStoreData role){
				//已经拥有有一样的ID 0代表没有，1代表既定
				foreach(var item in roleBacks){
				// checkOwned compares id / 100; for example, 10301 and 10305 both give 103.
				bool ifHasOne =checkOwned(item.roleId,role.roleId);
					if(ifHasOne){return 1;}
				}
					return 0;

			}
		
			private bool checkOwned(int roleid,int roleid2){
					bool result =false;
						if((roleid / 100) == (roleid2 / 100)){result = true;}
						return result;
			}
		
			
	}
}
