/*
 * Reads and writes integer counters of the single stored player. Daily values go to
 * PersistenceDataManager.Player.dailyData and lasting values to its persistenceData, both indexed
 * by keyId. The userId and session arguments are ignored, so every call reaches the same player.
 */
using UnityEngine;

namespace ServerSimulation
{
	public class PlayerDataManager
	{
		public PlayerDataManager()
		{
			return;
		}
		
		public void ClearData()
		{
			return;
		}
		
		public int getDailyInteger(int userId, int keyId)
		{
			return PersistenceDataManager.Player.dailyData[keyId];
		}
		
		public int getPersistenceInteger(int userId, int keyId)
		{
			return PersistenceDataManager.Player.persistenceData[keyId];
		}
		
		public void setDailyInteger(int userId, int keyId, int value)
		{
			setDailyInteger(null, userId, keyId, value);
			return;
		}
		
		public void setDailyInteger(object session, int userId, int keyId, int value)
		{
			PersistenceDataManager.Player.dailyData[keyId] = value;
			return;
		}
		
		public void setPersistenceInteger(int userId, int keyId, int value)
		{
			setPersistenceInteger(null, userId, keyId, value);
			return;
		}
		
		public void setPersistenceInteger(object session, int userId, int keyId, int value)
		{
			PersistenceDataManager.Player.persistenceData[keyId] = value;
			return;
		}
	}
}
