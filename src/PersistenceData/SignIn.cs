namespace PersistenceData
{
    /// <summary>
    /// Sign-in state: the last sign-in time, the round, sign-ins this round and VIP make-ups.
    /// </summary>
    public class SignIn
    {
        public string LastSign;
        public int Round;
        public int TotalSign;
        public int VIPSigned;
        public int VIPSignAdd;
    }
}
