/*
 * Encrypts a string with AES into Base64 text and decrypts such text back. Encrypt and Decrypt
 * share one key and initialization vector, and the key is derived again on each call from the
 * fixed phrase and salt, so text from Encrypt only decrypts while those fields and _vector stay
 * the same.
 */
using System.IO;
using System.Security.Cryptography;

namespace SellaVio
{
    class Crypt
    {
        /// <summary>
        /// Used as the AES initialization vector, which must be 16 bytes; this array holds 16.
        /// </summary>
        private static readonly byte[] _vector = {
            byte.Parse("15"), byte.Parse("2"), byte.Parse("126"), byte.Parse("12"), byte.Parse("56"), byte.Parse("107"), byte.Parse("100"), byte.Parse("98"),
            byte.Parse("126"), byte.Parse("104"), byte.Parse("88"), byte.Parse("99"), byte.Parse("78"), byte.Parse("42"), byte.Parse("31"), byte.Parse("66") };

        private static readonly string _keyPhrase = "KEY_PHRASE_PLACEHOLDER";

        private static readonly byte[] _salt = {
            byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0"), byte.Parse("0") };

        /// <summary>
        /// 32 bytes give a 256-bit AES key.
        /// </summary>
        private static readonly int _keyBytes = 32;

        private static byte[] CreateKey()
        {
            var k = new Rfc2898DeriveBytes(_keyPhrase, _salt);
            return k.GetBytes(_keyBytes);
        }
        public static string Encrypt(string stringToEncrypt)
        {
            string Result = null;
            using (var provider = Aes.Create())
            {
                provider.Key = CreateKey();
                provider.IV = _vector;
                using (var outStream = new MemoryStream())
                {    
                    // These streams must be disposed before outStream is read, since closing the
                    // CryptoStream writes the final padded block; reading inside this block would
                    // lose it.
                    using (var transform = provider.CreateEncryptor())
                    using (var stream = new CryptoStream(outStream, transform, CryptoStreamMode.Write))
                    using (var writer = new StreamWriter(stream))
                    {
                        // StreamWriter writes UTF-8 by default, which the StreamReader in Decrypt
                        // also reads by default.
                        writer.Write(stringToEncrypt);
                    }
                    Result = System.Convert.ToBase64String(outStream.ToArray());
                }
            }
            return Result;
        }

        public static string Decrypt(string stringToDecrypt)
        {
            string Result = null;
            using (var provider = Aes.Create())
            {
                provider.Key = CreateKey();
                provider.IV = _vector;
                // Text that is not valid Base64 throws a FormatException here, before any
                // decryption.
                using (var inStream = new MemoryStream(System.Convert.FromBase64String(stringToDecrypt)))
                {
                    using (var transform = provider.CreateDecryptor())
                    using (var stream = new CryptoStream(inStream, transform, CryptoStreamMode.Read))
                    using (var reader = new StreamReader(stream))
                    {
                        Result = reader.ReadToEnd();
                    }
                }
            }
            return Result;
        }
    }
}
