using System.Collections.Generic;

namespace ServerSimulation
{
    /// <summary>
    /// Buff list reply, read by the client as S2C_BuffLst.
    /// </summary>
    public class S2cBuffList
    {
        public List<PersistenceData.Buff> buffs;

        public S2cBuffList()
        {
            this.buffs = new List<PersistenceData.Buff>();
        }

        public S2cBuffList(List<PersistenceData.Buff> buffs)
        {
            this.buffs = buffs;
        }
    }
}
