namespace PersistenceData
{
    /// <summary>
    /// A copy of a hero's recruit store row (the client's S2C_RoleStore).
    /// </summary>
    public class RoleStore
    {
        public int id;
        public int roleId;
        public int priceType1;
        public int price1;
        public int priceType2;
        public int price2;
        public int preTaskId1;
        public int preTaskId2;
        public int preTaskId3;
    }
}
