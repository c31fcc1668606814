/*
 * Defines the attribute that tags a handler method with its message type, and the component base
 * class that the manager finds, registers and initializes.
 */
using UnityEngine;
using LitJson;

public class MessageHandlerAttribute : System.Attribute
{
    public ushort msgType;
    public MessageHandlerAttribute(ushort messageType)
    {
        this.msgType = messageType;
    }
}

public abstract class MessageHandlerController : MonoBehaviour
{
    public abstract void Initialize();
    public abstract void DeInitialize();
}
