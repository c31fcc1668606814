// Stands in for Umeng.Analytics, Umeng's analytics and online config; it records nothing and its
// online config holds no parameters.
namespace Umeng
{
    public class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
        }

        public static void SetLogEnabled(bool value)
        {
        }

        public static void SetOnlineDebug(bool value)
        {
        }

        public static void UpdateOnlineConfig()
        {
        }

        public static string GetConfigParams(string key)
        {
            return "";
        }

        public static void Event(string eventId)
        {
        }
    }
}
