/*
 * Saved role entry: a position id, a role type id, level and star, plus its own RoleStore holding
 * price and prerequisite-task data. POPlayerData.getRole treats id as a 1-based list position.
 */
namespace PersistenceData
{
    public class RoleBack
    {
        private int _id;

        private int _roleId;

        private int _level;

        private int _star;

        /// <summary>
        /// 角色表
        /// </summary>
        private  RoleStore _roleStore;

        /// <summary>
        /// Copies nine fields of rolestore into a new RoleStore owned by this entry; rolestore must
        /// not be null.
        /// </summary>
        public RoleBack(int id,int roleId,int level,int star,StaticRoleStoreData rolestore) {
            _roleStore = new RoleStore();
            _roleStore.id = rolestore.id;
            _roleStore.roleId = rolestore.roleId;
            _roleStore.priceType1 = rolestore.priceType1;
            _roleStore.price1 = rolestore.price1;
            _roleStore.priceType2 = rolestore.priceType2;
            _roleStore.price2 = rolestore.price2;
            _roleStore.preTaskId1 = rolestore.preTaskId1;
            _roleStore.preTaskId2 = rolestore.preTaskId2;
            _roleStore.preTaskId3 = rolestore.preTaskId3;
            _id = id;
            _roleId = roleId;
            _level = level;
            _star = star;
        }

        /// <summary>
        /// Always creates an empty RoleStore, so roleStore is not null even for an entry built
        /// without store data, such as the starting role in POPlayerData.
        /// </summary>
        public RoleBack() {
            _roleStore = new RoleStore();
        }

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        public RoleStore roleStore
        {
            get { return _roleStore; }
            set { _roleStore = value; }
        }
    }
}
