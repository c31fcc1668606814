namespace ServerSimulation
{
    /// <summary>
    /// The six reward cards of a settlement, read by the client as S2C_Cards.
    /// </summary>
    public class S2cCards
    {
        public RewardCard[] cards;
    }
}
