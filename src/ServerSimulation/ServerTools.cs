/*
 * Static helpers that group role ids by their hundreds part. They treat related role ids as one
 * hero and set mall flags when specific heroes are recruited.
 */
using LitJson;
using PersistenceData;

namespace ServerSimulation
{
	public class ServerTools
	{
		/// <summary>
		/// Hero groups compared against roleid / 100.
		/// </summary>
		private const int CAT = 103;
		private const int HULK = 104;

		public ServerTools ()
		{
		}
		
		public static bool checkIDSame(int id1, int id2){
			bool result = false;
			if((id1 / 100) == (id2 / 100)){
				result = true;
			}
			return result;
		}
		
		public static void checkHeroPackage(int roleid){
			POPlayerData player =PersistenceDataManager.Player;
			if(CAT == (roleid / 100)){
				// For example, roleid 10302 gives 103, which sets this flag.
				player.persistenceData[PersistenceDataKeyConstant.MALL_50004] = 1;
			}else if(HULK == (roleid / 100)){
				player.persistenceData[PersistenceDataKeyConstant.MALL_50003] = 1;
			}
		}
	}
}
