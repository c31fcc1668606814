/*
 * Wraps a list of item entries for a reply; the parameterless constructor starts it empty, the
 * other keeps the given list.
 */
using System.Collections.Generic;

namespace ServerSimulation
{
    public class S2cItemBack
    {
        public List<PersistenceData.ItemBack> itemBack;

        public S2cItemBack()
        {
            this.itemBack = new List<PersistenceData.ItemBack>();
        }

        public S2cItemBack(List<PersistenceData.ItemBack> items)
        {
            this.itemBack = items;
        }
    }
}
