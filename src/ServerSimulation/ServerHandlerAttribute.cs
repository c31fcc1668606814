/*
 * Attribute that tags a handler method with a route string, such as buff/buyBuff.
 */
using System;

namespace ServerSimulation
{
    public class ServerHandlerAttribute:Attribute
    {
        public ServerHandlerAttribute(string name) {
            this.name = name;
        }

        public string name;
    }
}
