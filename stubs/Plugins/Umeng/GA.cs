// Stands in for Umeng.GA, the Umeng game analytics calls (levels, purchases, payments); it records nothing.
namespace Umeng
{
    public class GA
    {
        public enum PaySource
        {
            Source9 = 9
        }

        public static void StartLevel(string level)
        {
        }

        public static void FinishLevel(string level)
        {
        }

        public static void FailLevel(string level)
        {
        }

        public static void Buy(string item, int amount, double price)
        {
        }

        public static void Pay(double cash, PaySource source, double coin)
        {
        }
    }
}
