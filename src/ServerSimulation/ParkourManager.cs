/*
 * Holds one instance of each manager in static fields created with the class. Every caller of a
 * getter shares the same PlayerManager, PlayerDataManager, RoleStoreManager and TaskManager, along
 * with any state they keep.
 */
namespace ServerSimulation
{
    /// <summary>
    /// Hands out the local server's shared managers.
    /// </summary>
    public class ParkourManager
    {
        /// <summary>
        /// These fields are set by static initializers and never reassigned here, so each getter
        /// returns the same object on every call.
        /// </summary>
        private static PlayerManager playerManager = new PlayerManager();
        private static PlayerDataManager playerDataManager = new PlayerDataManager();
        private static RoleStoreManager roleStoreManager = new RoleStoreManager();
        private static TaskManager taskManager = new TaskManager();

        public static PlayerManager getPlayerManager()
        {
            return playerManager;
        }

        public static PlayerDataManager getPlayerDataManager()
        {
            return playerDataManager;
        }

        public static RoleStoreManager getRoleStoreManager()
        {
            return roleStoreManager;
        }

        public static TaskManager getTaskManager()
        {
            return taskManager;
        }
    }
}
