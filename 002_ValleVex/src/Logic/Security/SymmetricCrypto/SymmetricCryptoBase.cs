/*
 * Encrypts and decrypts through a SymmetricAlgorithm that a subclass supplies, configured afresh
 * on each call from KeySize, BlockSize, Key and InitializationVector. String encryption writes the
 * text through a CryptoStream and converts the ciphertext bytes with ToStringHexadecimal.
 * Decryption turns that string back with ToByteArray and reads the plaintext. The byte-array
 * overloads wrap the string ones, and each call hands its input and transform to the inner
 * operation through the _text and _cryptoTransform fields.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace ValleVex.Logic.Security.SymmetricCrypto
{
    public abstract class SymmetricCryptoBase : ISymmetricCrypto
    {
        private ICryptoTransform _cryptoTransform;
        private string _text;

        /// <summary>
        /// Run disposes the returned algorithm after each operation, so every call must return a
        /// new instance.
        /// </summary>
        protected abstract SymmetricAlgorithm
            GetSymmetricAlgorithm();

        public int KeySize { get; set; }

        public int BlockSize { get; set; }

        public byte[] Key { get; set; }

        public byte[] InitializationVector { get; set; }

        public string Encrypt(string text)
        {
            _text = text;
            return Run(EncryptText, CreateEncryptorTransform);
        }

        public string Decrypt(string text)
        {
            _text = text;
            return Run(DecryptText, CreateDecryptorTransform);
        }

        /// <summary>
        /// Bytes go through ToStringHexadecimal, then string encryption, then UTF-16 encoding,
        /// which spends two bytes per character: a 32-character ciphertext string becomes 64 bytes.
        /// </summary>
        public byte[] Encrypt(byte[] data)
        {
            var hex = data.ToStringHexadecimal();
            var encrypt = Encrypt(hex);
            return System.Text.Encoding.Unicode.GetBytes(encrypt);
        }

        public byte[] Decrypt(byte[] data)
        {
            var id = System.Text.Encoding.Unicode.GetString(data);
            return Decrypt(id).ToByteArray();
        }

        private static ICryptoTransform CreateEncryptorTransform(SymmetricAlgorithm algorithm, byte[] key,
            byte[] initializationVector)
        {
            return algorithm.CreateEncryptor(key, initializationVector);
        }

        private static ICryptoTransform CreateDecryptorTransform(SymmetricAlgorithm algorithm, byte[] key,
            byte[] initializationVector)
        {
            return algorithm.CreateDecryptor(key, initializationVector);
        }

        /// <summary>
        /// Order matters: setting BlockSize discards the IV and setting KeySize discards the key,
        /// so each size is set before its value. The Key and IV must fit those sizes, for example a
        /// 16-byte IV for a 128-bit block, or the setters throw.
        /// </summary>
        private string Run(Func<string, string> cryptoOperation,
            Func<SymmetricAlgorithm, byte[], byte[], ICryptoTransform> createTransform)
        {
            string result;

            using (var algorithm = GetSymmetricAlgorithm())
            {
                algorithm.BlockSize = BlockSize;
                algorithm.IV = InitializationVector;
                algorithm.KeySize = KeySize;
                algorithm.Key = Key;
                _cryptoTransform = createTransform.Invoke(algorithm, Key, InitializationVector);
                result = cryptoOperation.Invoke(_text);
                algorithm.Clear();
            }

            return result;
        }

        /// <summary>
        /// Disposing the StreamWriter closes the CryptoStream, which writes the final padded block,
        /// and also closes the MemoryStream; ToArray still works on a closed MemoryStream. The
        /// writer's default encoding turns the text into UTF-8.
        /// </summary>
        private string EncryptText(string text)
        {
            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, _cryptoTransform, CryptoStreamMode.Write))
                {
                    using (var streamWriter = new StreamWriter(cryptoStream))
                    {
                        streamWriter.Write(text);
                    }

                    return memoryStream.ToArray().ToStringHexadecimal();
                }
            }
        }

        /// <summary>
        /// StreamReader's default UTF-8 decoding matches EncryptText's writer; a wrong key or IV
        /// usually fails with a CryptographicException when the padding is removed.
        /// </summary>
        private string DecryptText(string text)
        {
            using (var memoryStream = new MemoryStream(text.ToByteArray()))
            {
                using (var cryptoStream = new CryptoStream(memoryStream, _cryptoTransform, CryptoStreamMode.Read))
                {
                    using (var streamReader = new StreamReader(cryptoStream))
                    {
                        return streamReader.ReadToEnd();
                    }
                }
            }
        }
    }
}
