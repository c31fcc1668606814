using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// A run's settlement, read by the client as S2C_FinalScore.
    /// </summary>
    public class S2cFinalScore
    {
        public int score;
        public int coin;
        public int energyCan;
        public List<int> itemBack;
    }
}
