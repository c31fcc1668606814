namespace PersistenceData
{
    /// <summary>
    /// A bought buff and how many runs it has left (the client's BuffInfo).
    /// </summary>
    public class Buff
    {
        public int buffId;
        public int number;

        public Buff()
        {
        }

        public Buff(int buffId, int number)
        {
            this.buffId = buffId;
            this.number = number;
        }
    }
}
