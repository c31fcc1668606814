namespace PersistenceData
{
    /// <summary>
    /// An item held and its count (the client's S2C_ItempackInfo).
    /// </summary>
    public class ItemBack
    {
        public int itemId;
        public int number;

        public ItemBack()
        {
        }

        public ItemBack(int itemId, int number)
        {
            this.itemId = itemId;
            this.number = number;
        }
    }
}
