/*
 * Describes a symmetric cipher set up through key size, block size, key and IV, which encrypts and
 * decrypts both strings and byte arrays.
 */
using System.Security.Cryptography;

namespace ValleVex.Logic.Security.SymmetricCrypto
{
    public interface ISymmetricCrypto
    {
        int KeySize { get; set; }

        int BlockSize { get; set; }

        byte[] Key { get; set; }

        byte[] InitializationVector { get; set; }

        string Encrypt(string text);

        string Decrypt(string text);

        byte[] Encrypt(byte[] data);

        byte[] Decrypt(byte[] data);
    }
}
