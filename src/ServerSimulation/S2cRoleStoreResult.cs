namespace ServerSimulation
{
    /// <summary>
    /// Recruit result, read by the client as S2C_RoleRecruit.
    /// </summary>
    public class S2cRoleStoreResult
    {
        public int resultCode;
        public int id;

        public void setResultCode(int resultCode) { this.resultCode = resultCode; }

        public void setId(int id) { this.id = id; }
    }
}
