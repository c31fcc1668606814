/*
 * Pairs a message type number with a payload object and serializes the whole pair to JSON through
 * LitJson in getMap.
 */
using LitJson;

namespace ServerSimulation
{
    public class MessageBase
    {
        public ushort msgType;

        public object jsonData;

        public MessageBase(ushort type, object data)
        {
            this.msgType = type;
            this.jsonData = data;
        }

        public string getMap()
        {
            return JsonMapper.ToJson(this);
        }
    }
}
