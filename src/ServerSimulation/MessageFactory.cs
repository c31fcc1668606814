namespace ServerSimulation
{
    /// <summary>
    /// Builds the ERROR reply that carries one ErrorMessageConstant code.
    /// </summary>
    public class MessageFactory
    {
        public static MessageBase buildErrorMessage(int errorCode)
        {
            return new MessageBase(MessageType.ERROR, new S2cErrorMessage(errorCode));
        }
    }
}
