using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// Bought flags of the gift packs, read by the client as S2C_PackgeGiftInfo.
    /// </summary>
    public class S2cMallBuyInfo
    {
        public List<PersistenceData.MallBack> mallInfos;
    }
}
