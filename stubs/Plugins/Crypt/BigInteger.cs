// Stands in for mClient.Crypt.BigInteger, the SRP-6 number type src/SSLManager.cs uses:
// unsigned little-endian byte arrays over System.Numerics.BigInteger.
using System.Security.Cryptography;

namespace mClient.Crypt
{
    public class BigInteger
    {
        internal readonly System.Numerics.BigInteger value;

        internal BigInteger(System.Numerics.BigInteger value)
        {
            this.value = value;
        }

        public BigInteger(byte[] bytes)
        {
            value = new System.Numerics.BigInteger(bytes, true);
        }

        public byte[] getBytes()
        {
            return value.ToByteArray(true);
        }

        public static BigInteger Random(int bits)
        {
            return new BigInteger(RandomNumberGenerator.GetBytes(bits / 8));
        }

        public static bool operator <(BigInteger a, int b)
        {
            return a.value < b;
        }

        public static bool operator >(BigInteger a, int b)
        {
            return a.value > b;
        }
    }
}
