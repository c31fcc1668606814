namespace ServerSimulation
{
    /// <summary>
    /// VIP gift flags, read by the client as S2C_VipPackage.
    /// </summary>
    public class ResultVIP
    {
        public int resultVIP;

        public ResultVIP(int resultVIP)
        {
            this.resultVIP = resultVIP;
        }
    }
}
