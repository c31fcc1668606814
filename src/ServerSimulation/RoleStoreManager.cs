/*
 * Decides whether a store hero's prerequisite tasks are satisfied. Up to three positive task ids
 * from the store entry must each exist in the player's task list and be completed. An entry with
 * no positive ids always passes.
 */
using System.Collections.Generic;
using LitJson;

namespace ServerSimulation
{
	public class RoleStoreManager
	{
		public RoleStoreManager ()
		{
		}

		public bool checkRolePreTask(POPlayerData player, StaticRoleStoreData roleStore)
		{
		
			List<int> preCheckTaskList = new List<int>();
			if (roleStore.preTaskId1 > 0)
			{
				preCheckTaskList.Add(roleStore.preTaskId1);
			}
			if (roleStore.preTaskId2 > 0)
			{
				preCheckTaskList.Add(roleStore.preTaskId2);
			}
			if (roleStore.preTaskId3 > 0)
			{
				preCheckTaskList.Add(roleStore.preTaskId3);
			}


			PlayerTaskInfo[] playerTasks = ParkourManager.getTaskManager().getPlayerTaskInfos(player.id);
			Dictionary<int, PlayerTaskInfo> map = new Dictionary<int, PlayerTaskInfo>();
			for (int i = 0; i < playerTasks.Length; i++)
			{
				PlayerTaskInfo playerTask = playerTasks[i];
				// The map is keyed by task id; Add throws if the task list repeats an id.
				map.Add(playerTask.getTaskInfo().getTaskId(), playerTask);
			}
			foreach (int id in preCheckTaskList)
			{
				if (map.ContainsKey(id))
				{
					if (!map[id].getCompleted())
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			return true;
		}
	}
}
