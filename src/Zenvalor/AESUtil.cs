/*
 * Encrypts and decrypts byte arrays with AES in CBC mode with PKCS7 padding, using a key and IV
 * from the caller. Both static methods follow the same steps: check the inputs, configure a
 * RijndaelManaged instance, wrap a MemoryStream in a write-mode CryptoStream, push the whole input
 * through it, flush the final block and copy out the bytes. Neither method keeps state between
 * calls.
 */
using System.IO;
using System.Security.Cryptography;

namespace Zenvalor
{
    public class AESUtil
    {
        /// <summary>
        /// AES加密
        /// </summary>
        public static byte[] EncryptAES(byte[] SrcBytes, byte[] Key, byte[] IV)
        {
            // Empty arrays are rejected the same way as null ones, with ArgumentNullException.
            if (SrcBytes == null || SrcBytes.Length == 0)
                throw new System.ArgumentNullException("SrcBytes");

            if (Key == null || Key.Length == 0)
                throw new System.ArgumentNullException("Key");

            if (IV == null || IV.Length == 0)
                throw new System.ArgumentNullException("IV");

            byte[] dstBytes = null;

            using (RijndaelManaged aes = new RijndaelManaged())
            {
                aes.Key = Key;
                aes.IV = IV;

                // A 128-bit block with PKCS7 always adds 1 to 16 bytes, so the output is the input
                // rounded up to the next multiple of 16. For example, 20 bytes become 32 and 32
                // bytes become 48.
                aes.BlockSize = 128;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (var outStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(outStream, encryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(SrcBytes, 0, SrcBytes.Length);
                        // FlushFinalBlock writes the padded last block; without it the final
                        // partial block would be missing from outStream when ToArray reads it.
                        cryptoStream.FlushFinalBlock();
                        dstBytes = outStream.ToArray();
                    }
                }
            }

            return dstBytes;
        }

        /// <summary>
        /// AES解密
        /// </summary>
        public static byte[] DecryptAES(byte[] SrcBytes, byte[] Key, byte[] IV)
        {
            if (SrcBytes == null || SrcBytes.Length == 0)
                throw new System.ArgumentNullException("SrcBytes");

            if (Key == null || (Key != null && Key.Length == 0))
                if (Key == null || Key.Length == 0)
                    throw new System.ArgumentNullException("Key");

            if (IV == null || IV.Length == 0)
                throw new System.ArgumentNullException("IV");

            byte[] DstBytes = null;

            using (RijndaelManaged aes = new RijndaelManaged())
            {
                aes.Key = Key;
                aes.IV = IV;

                aes.BlockSize = 128;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (var outStream = new MemoryStream())
                {
                    using (var cryptoStream = new CryptoStream(outStream, decryptor, CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(SrcBytes, 0, SrcBytes.Length);
                        // In decrypt mode FlushFinalBlock checks and strips the PKCS7 padding. A
                        // wrong key or IV, or an input length that is not a multiple of 16,
                        // normally throws CryptographicException here instead of returning bytes.
                        cryptoStream.FlushFinalBlock();
                        DstBytes = outStream.ToArray();
                    }
                }
            }

            return DstBytes;
        }

    }
}
