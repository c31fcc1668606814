/*
 * Holds MAX_LEVEL, which POPlayerData's named constructor uses as the starting power cap.
 */
namespace ServerSimulation
{
    public class ServerSetting
    {
        public const int MAX_LEVEL = 50;
    }
}
