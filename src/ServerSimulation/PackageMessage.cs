/*
 * Collects MessageBase objects to send as one reply; getMap serializes them and then empties the
 * list, so each batch is read once.
 */
using LitJson;
using System.Collections.Generic;

namespace ServerSimulation
{
    public class PackageMessage
    {
        public List<MessageBase> messages = new List<MessageBase>();

        public PackageMessage()
        {
        }

        public PackageMessage(MessageBase messageBase)
        {
            this.messages.Add(messageBase);
        }

        public void addMessage(MessageBase messageBase)
        {
            this.messages.Add(messageBase);
        }

        public string getMap()
        {
            string map;
            // A single message is sent bare as that message's own JSON; zero or several are
            // wrapped as an object holding the messages list.
            if (this.messages.Count == 1)
            {
                map = this.messages[0].getMap();
            }
            else
            {
                map = JsonMapper.ToJson(this);
            }
            this.clear();
            return map;
        }

        public void clear()
        {
            this.messages.Clear();
        }
    }
}
