/*
 * Wraps a list of role entries for a reply, keeping the caller's list object itself.
 */
using System.Collections.Generic;

namespace ServerSimulation
{
    public class S2cRoleBack
    {
        public List<PersistenceData.RoleBack> rolesBack;

        public S2cRoleBack(List<PersistenceData.RoleBack> rolesBack)
        {
            this.rolesBack = rolesBack;
        }
    }
}
