// Stands in for CSecurity.BlowFish, the save file's cipher (src/PersistenceDataManager.cs);
// the cipher itself is BouncyCastle's Blowfish in CBC mode with PKCS7 padding.
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace CSecurity
{
    public class BlowFish
    {
        private readonly byte[] key;

        public BlowFish(string key)
        {
            this.key = Encoding.UTF8.GetBytes(key);
        }

        // Base64 of the random 8-byte IV followed by the cipher text of the UTF-8 text.
        public string Encrypt_CBC(string text)
        {
            byte[] iv = SecureRandom.GetNextBytes(new SecureRandom(), 8);
            byte[] data = Run(true, iv, Encoding.UTF8.GetBytes(text), 0);
            byte[] all = new byte[8 + data.Length];
            Buffer.BlockCopy(iv, 0, all, 0, 8);
            Buffer.BlockCopy(data, 0, all, 8, data.Length);
            return Convert.ToBase64String(all);
        }

        public string Decrypt_CBC(string text)
        {
            byte[] all = Convert.FromBase64String(text);
            byte[] iv = new byte[8];
            Buffer.BlockCopy(all, 0, iv, 0, 8);
            return Encoding.UTF8.GetString(Run(false, iv, all, 8));
        }

        private byte[] Run(bool encrypt, byte[] iv, byte[] input, int offset)
        {
            var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new BlowfishEngine()));
            cipher.Init(encrypt, new ParametersWithIV(new KeyParameter(key), iv));
            return cipher.DoFinal(input, offset, input.Length - offset);
        }
    }
}
