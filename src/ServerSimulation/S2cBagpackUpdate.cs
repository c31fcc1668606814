using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// Changed bag entries, read by the client as S2C_BagpackUpdate.
    /// </summary>
    public class S2cBagpackUpdate
    {
        public List<PersistenceData.ItemBack> itemBack = new List<PersistenceData.ItemBack>();

        public void setItemBack(List<PersistenceData.ItemBack> itemBack)
        {
            this.itemBack = itemBack;
        }
    }
}
