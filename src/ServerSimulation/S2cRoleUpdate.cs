namespace ServerSimulation
{
    /// <summary>
    /// One role gained or changed, read by the client as S2C_RoleUpdate.
    /// </summary>
    public class S2cRoleUpdate
    {
        public int roleId;
        public bool delete;
        public int id;

        public void setRoleId(int roleId) { this.roleId = roleId; }

        public void setDelete(bool delete) { this.delete = delete; }

        public void setId(int id) { this.id = id; }
    }
}
