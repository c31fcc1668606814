namespace ServerSimulation
{
    /// <summary>
    /// ERROR reply, read by the client as S2C_ErrorInfo.
    /// </summary>
    public class S2cErrorMessage
    {
        public int errorCode;

        public S2cErrorMessage(int errorCode)
        {
            this.errorCode = errorCode;
        }
    }
}
