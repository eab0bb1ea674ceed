/*
 * Checks that the shared symmetric crypto base round-trips text and bytes with AES and rejects a
 * wrong key, and that the MD5 hasher yields lowercase hex.
 */
using System.Security.Cryptography;
using ValleVex.Logic.Security;
using ValleVex.Logic.Security.SymmetricCrypto;

namespace ValleVex.Tests.Security
{
    public class SymmetricCryptoTests
    {
        private class AesCrypto : SymmetricCryptoBase
        {
            protected override SymmetricAlgorithm GetSymmetricAlgorithm() => Aes.Create();
        }

        /// <summary>
        /// Each call builds a fresh instance whose 16-byte key repeats the given byte. Decrypting
        /// with a separate instance therefore shows that no state is carried between instances, and
        /// Create(2) gives a different key from Create(1).
        /// </summary>
        private static AesCrypto Create(byte key = 1) => new AesCrypto
        {
            KeySize = 128,
            BlockSize = 128,
            Key = Enumerable.Repeat(key, 16).ToArray(),
            InitializationVector = new byte[16]
        };

        [Fact]
        public void Encrypts_text_to_hex_and_back()
        {
            var cipher = Create().Encrypt("secret text");

            // The cipher text must be uppercase hex in whole 32-character groups, that is whole
            // 16-byte blocks.
            Assert.Matches("^([0-9A-F]{32})+$", cipher);
            Assert.Equal("secret text", Create().Decrypt(cipher));
        }

        [Fact]
        public void Encrypts_bytes_and_back()
        {
            var data = new byte[] { 0, 1, 254, 255 };

            Assert.Equal(data, Create().Decrypt(Create().Encrypt(data)));
        }

        [Fact]
        public void Wrong_key_fails_to_decrypt()
        {
            var cipher = Create(1).Encrypt("secret text");

            // ThrowsAny also accepts subclasses of CryptographicException.
            Assert.ThrowsAny<CryptographicException>(() => Create(2).Decrypt(cipher));
        }

        [Fact]
        public void Md5_hashes_to_hex()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new Md5Hasher().ComputeHash("abc"));
        }
    }
}
