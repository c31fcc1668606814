/*
 * Declares an empty manager class holding no state or behavior.
 */
using LitJson;

namespace ServerSimulation
{
	public class ServerInfoManager
	{
		public ServerInfoManager (){}		
	}
}
