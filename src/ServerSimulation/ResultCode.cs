namespace ServerSimulation
{
    /// <summary>
    /// A bare result, read by the client as S2C_ResultCode.
    /// </summary>
    public class ResultCode
    {
        public int resultCode;

        public ResultCode(int resultCode)
        {
            this.resultCode = resultCode;
        }
    }
}
