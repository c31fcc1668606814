/*
 * Checks SSLManager's SRP-6 style client proof against a server-side computation: a verifier from
 * a random salt, then the shared key from b and v, so M and m2 must match.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using Xunit;

public class SslManagerTests
{
    /// <summary>
    /// Unsigned little-endian; Le(Num(x)) drops high-order zero bytes, so salt, K and M compare in
    /// trimmed form.
    /// </summary>
    static byte[] Le(BigInteger v) => v.ToByteArray(true);
    static BigInteger Num(byte[] b) => new BigInteger(b, true);
    static byte[] H(params byte[][] parts) => SHA1.HashData(parts.SelectMany(p => p).ToArray());

    [Fact]
    public void ClientProofMatchesServerComputationFromVerifier()
    {
        BigInteger N = (BigInteger.One << 256) - 189, g = 7;
        string user = "player", token = "secret";
        byte[] salt = Le(Num(RandomNumberGenerator.GetBytes(32)));
        string md5 = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(token))).ToLowerInvariant();
        BigInteger x = Num(H(salt, H(Encoding.UTF8.GetBytes(user + ":" + md5))));
        BigInteger v = BigInteger.ModPow(g, x, N);
        BigInteger b = Num(RandomNumberGenerator.GetBytes(32));
        // Multiplier 3 times v plus g^b, mod N.
        BigInteger B = (3 * v + BigInteger.ModPow(g, b, N)) % N;

        new SSLManager(Le(B), Le(g), Le(N), salt).GetAAndM(user, token, out var A, out var M, out var m2);

        BigInteger a = Num(A.getBytes());
        BigInteger u = Num(H(Le(a), Le(B)));
        byte[] S = Le(BigInteger.ModPow(a * BigInteger.ModPow(v, u, N) % N, b, N));
        // Even and odd bytes of S are hashed apart and the two digests interleaved into the
        // 40-byte K.
        byte[] h1 = H(S.Where((_, i) => i % 2 == 0).ToArray()), h2 = H(S.Where((_, i) => i % 2 == 1).ToArray());
        byte[] K = Le(Num(Enumerable.Range(0, 40).Select(i => i % 2 == 0 ? h1[i / 2] : h2[i / 2]).ToArray()));
        byte[] hng = H(Le(N)).Zip(H(Le(g)), (p, q) => (byte)(p ^ q)).ToArray();
        byte[] expectedM = Le(Num(H(hng, H(Encoding.UTF8.GetBytes(user)), salt, Le(a), Le(B), K)));

        Assert.Equal(expectedM, M.getBytes());
        Assert.Equal(H(Le(a), expectedM, K), m2);
    }
}
