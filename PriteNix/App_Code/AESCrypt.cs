using System;
using System.Security.Cryptography;
using System.IO;

namespace PriteNix.App_Code
{
    /// <summary>
    /// A class used to encrypt and decrypt string values.
    /// </summary>
    internal static class AESCrypt
    {
        /// <summary>
        /// Creates a key from the current constant variables.
        /// </summary>
        private static byte[] CreateKey()
        {
            // The same phrase, salt and length always derive the same 32-byte key, which selects
            // AES-256; changing any of these constants leaves earlier encrypted strings
            // undecryptable.
            return new Rfc2898DeriveBytes(_keyPhrase, _salt).GetBytes(_keyBytes);
        }

        /// <summary>
        /// Encrypts a string.
        /// </summary>
        /// <param name="stringToEncrypt">The string to encrypt.</param>
        public static string Encrypt(string stringToEncrypt)
        {
            string encryptedString = null;

            //encrypt string
            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = CreateKey();
                // The IV must be 16 bytes, the AES block size, and Decrypt must set the same one.
                aesAlg.IV = _vector;

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (ICryptoTransform encryptor = aesAlg.CreateEncryptor())
                    {
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                            {
                                // A null or empty input writes no bytes, so the output is a single
                                // padding block: 16 bytes, or 24 Base64 characters. It decrypts to
                                // an empty string, not null.
                                swEncrypt.Write(stringToEncrypt);
                            }
                        }
                    }

                    // This read comes after the writer and CryptoStream are disposed, because
                    // disposing them writes the final padded block. MemoryStream.ToArray still
                    // works on a closed stream.
                    encryptedString = Convert.ToBase64String(msEncrypt.ToArray());
                }
            }

            return encryptedString;
        }

        /// <summary>
        /// Decrpyt an encrypted string value.
        /// </summary>
        /// <param name="stringToDecrypt">The string to decrypt.</param>
        public static string Decrypt(string stringToDecrypt)
        {
            string decryptedString = null;

            using (Aes aesAlg = Aes.Create())
            {
                aesAlg.Key = CreateKey();
                aesAlg.IV = _vector;

                // Null or malformed Base64 throws here. A wrong key or corrupted data throws a
                // CryptographicException from the padding check during ReadToEnd.
                using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(stringToDecrypt)))
                {
                    using (ICryptoTransform decryptor = aesAlg.CreateDecryptor())
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                            {
                                decryptedString = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
            }

            return decryptedString;
        }

        /// <summary>
        /// Variable constant to be user during encryption and decryption.
        /// </summary>
        private static readonly byte[] _vector = new byte[] { byte.Parse("15"), byte.Parse("2"), byte.Parse("126"), byte.Parse("12"), byte.Parse("56"), byte.Parse("107"), byte.Parse("100"), byte.Parse("98"), byte.Parse("126"), byte.Parse("104"), byte.Parse("88"), byte.Parse("99"), byte.Parse("78"), byte.Parse("42"), byte.Parse("31"), byte.Parse("66") };
        /// <summary>
        /// Variable constant to be user during encryption and decryption.
        /// </summary>
        private static readonly string _keyPhrase = "KEY_PHRASE_PLACEHOLDER";
        /// <summary>
        /// Variable constant to be user during encryption and decryption.
        /// </summary>
        private static readonly byte[] _salt = new byte[] { byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0") };
        /// <summary>
        /// Variable constant to be user during encryption and decryption.
        /// </summary>
        private static readonly int _keyBytes = 32;
    }
}
