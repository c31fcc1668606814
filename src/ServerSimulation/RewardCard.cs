namespace ServerSimulation
{
    /// <summary>
    /// One reward card (a reward type, id and amount), kept in the save and read by the client as
    /// S2C_RewardCard.
    /// </summary>
    public class RewardCard
    {
        public int rewardType;
        public int rewardId;
        public int rewardAmount;

        public RewardCard()
        {
        }

        public RewardCard(int _type, int _id, int _count)
        {
            rewardType = _type;
            rewardId = _id;
            rewardAmount = _count;
        }
    }
}
