/*
 * Client side of an SRP-6 style logon. The constructor turns the server's B, g, N and s bytes into
 * big integers. GetAAndM combines them with the account and the token's GetStringMd5 digest to
 * produce A, the proof M and m2.
 */
using System;
using System.Net.Sockets;
using System.Security.Cryptography;


public class SSLManager
{
    public mClient.Crypt.BigInteger B;
    public mClient.Crypt.BigInteger g;
    public mClient.Crypt.BigInteger N;
    public mClient.Crypt.BigInteger s;
    public SSLManager(byte[] params_B, byte[]  params_g, byte[] params_N, byte[] params_s)
    {
        B = new mClient.Crypt.BigInteger(params_B);
        g = new mClient.Crypt.BigInteger(params_g);
        N = new mClient.Crypt.BigInteger(params_N);
        s = new mClient.Crypt.BigInteger(params_s);
    }
    
    public void GetAAndM(string account, string token, out mClient.Crypt.BigInteger A, out mClient.Crypt.BigInteger M,out byte[] m2)
    {
        string md5Token = CryptographyManager.instance.GetStringMd5(token);
        mClient.Crypt.Srp6 client = new mClient.Crypt.Srp6(N, g);
        mClient.Crypt.BigInteger S;
        mClient.Crypt.BigInteger a;
        mClient.Crypt.BigInteger u;
        byte[] account_passwordHash = mClient.Crypt.Srp6.GetLogonHash(account, md5Token);
        mClient.Crypt.BigInteger x = mClient.Crypt.Srp6.Getx(s, account_passwordHash);
        // Draws a new random 256-bit a until S is non-negative and exactly 32 bytes long, so
        // ShaInterleave always receives a 32-byte S.
        do
        {
            a = mClient.Crypt.BigInteger.Random(256);
            A = client.GetA(a);
            u = mClient.Crypt.Srp6.Getu(A, B);
            S = client.ClientGetS(a, B, x, u);
        }
        while ((S < 0) || (S.getBytes().Length != 32));
        var K = mClient.Crypt.Srp6.ShaInterleave(S);
        var t4 = new mClient.Crypt.BigInteger(K);
        M = client.GetM(account, s, A, B, t4);

        m2 = mClient.Crypt.Srp6.GetM2(A, M, t4);
    }

}
