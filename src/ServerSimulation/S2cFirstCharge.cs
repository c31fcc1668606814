using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// First-charge flags per recharge item, read by the client as S2C_FirstRecharge.
    /// </summary>
    public class S2cFirstCharge
    {
        public List<POFirstCharge> firstCharge = new List<POFirstCharge>();

        public List<POFirstCharge> getFirstCharge()
        {
            return firstCharge;
        }
    }
}
