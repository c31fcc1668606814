// Stands in for CryptographyManager, the hashing helper src/SSLManager.cs calls.
using System;
using System.Security.Cryptography;
using System.Text;

public class CryptographyManager
{
    public static CryptographyManager instance = new CryptographyManager();

    // MD5 of the UTF-8 text, as lower-case hex.
    public string GetStringMd5(string text)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
    }
}
