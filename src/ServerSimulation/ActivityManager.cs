/*
 * Class in the ServerSimulation namespace that declares no members.
 */
namespace ServerSimulation
{
    public class ActivityManager
    {
    }
}
