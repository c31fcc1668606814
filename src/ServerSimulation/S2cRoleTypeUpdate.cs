namespace ServerSimulation
{
    /// <summary>
    /// A role's new static id after a star-up, read by the client as S2C_RoleUpdateById.
    /// </summary>
    public class S2cRoleTypeUpdate
    {
        public int id;
        public int roleid;

        public S2cRoleTypeUpdate(int id, int roleid)
        {
            this.id = id;
            this.roleid = roleid;
        }
    }
}
