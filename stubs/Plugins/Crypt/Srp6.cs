// Stands in for mClient.Crypt.Srp6, the SRP-6 client of src/SSLManager.cs: SHA-1, k = 3,
// numbers hashed as unsigned little-endian bytes.
using System.Security.Cryptography;
using System.Text;
using Num = System.Numerics.BigInteger;

namespace mClient.Crypt
{
    public class Srp6
    {
        private readonly Num modulus;
        private readonly Num generator;

        public Srp6(BigInteger N, BigInteger g)
        {
            modulus = N.value;
            generator = g.value;
        }

        public BigInteger GetA(BigInteger a)
        {
            return new BigInteger(Num.ModPow(generator, a.value, modulus));
        }

        // S = (B - k g^x)^(a + u x) mod N
        public BigInteger ClientGetS(BigInteger a, BigInteger B, BigInteger x, BigInteger u)
        {
            Num baseValue = ((B.value - 3 * Num.ModPow(generator, x.value, modulus)) % modulus + modulus) % modulus;
            return new BigInteger(Num.ModPow(baseValue, a.value + u.value * x.value, modulus));
        }

        // M = H(H(N) xor H(g), H(user), s, A, B, K)
        public BigInteger GetM(string user, BigInteger s, BigInteger A, BigInteger B, BigInteger K)
        {
            byte[] hn = Hash(modulus.ToByteArray(true));
            byte[] hg = Hash(generator.ToByteArray(true));
            for (int i = 0; i < hn.Length; i++)
            {
                hn[i] ^= hg[i];
            }
            return new BigInteger(Hash(hn, Hash(Encoding.UTF8.GetBytes(user)), s.getBytes(), A.getBytes(), B.getBytes(), K.getBytes()));
        }

        public static byte[] GetLogonHash(string user, string password)
        {
            return Hash(Encoding.UTF8.GetBytes(user + ":" + password));
        }

        public static BigInteger Getx(BigInteger s, byte[] logonHash)
        {
            return new BigInteger(Hash(s.getBytes(), logonHash));
        }

        public static BigInteger Getu(BigInteger A, BigInteger B)
        {
            return new BigInteger(Hash(A.getBytes(), B.getBytes()));
        }

        public static byte[] GetM2(BigInteger A, BigInteger M, BigInteger K)
        {
            return Hash(A.getBytes(), M.getBytes(), K.getBytes());
        }

        // K: the even and the odd bytes of S hashed apart, the two hashes interleaved (40 bytes).
        public static byte[] ShaInterleave(BigInteger S)
        {
            byte[] t = S.getBytes();
            byte[] even = new byte[t.Length / 2];
            byte[] odd = new byte[t.Length / 2];
            for (int i = 0; i < even.Length; i++)
            {
                even[i] = t[2 * i];
                odd[i] = t[2 * i + 1];
            }
            byte[] h1 = Hash(even);
            byte[] h2 = Hash(odd);
            byte[] k = new byte[40];
            for (int i = 0; i < 20; i++)
            {
                k[2 * i] = h1[i];
                k[2 * i + 1] = h2[i];
            }
            return k;
        }

        private static byte[] Hash(params byte[][] parts)
        {
            using (var sha = IncrementalHash.CreateHash(HashAlgorithmName.SHA1))
            {
                foreach (byte[] part in parts)
                {
                    sha.AppendData(part);
                }
                return sha.GetHashAndReset();
            }
        }
    }
}
