namespace ServerSimulation
{
    /// <summary>
    /// One id, read by the client as S2C_FirstThreeStar.
    /// </summary>
    public class S2cIntMessage
    {
        public int id;

        public S2cIntMessage(int id)
        {
            this.id = id;
        }
    }
}
