namespace PersistenceData
{
    /// <summary>
    /// A gift pack's bought flag (the client's PackgeGiftData).
    /// </summary>
    public class MallBack
    {
        public int mallId;
        public int mallData;
    }
}
