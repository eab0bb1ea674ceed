namespace ValleVex.Logic.Security.SymmetricCrypto
{
    /// <summary>
    /// This interface serves as a general contract for all symmetric encryptors
    /// </summary>
    public interface ISymmetricCrypto
    {
        /// <summary>
        /// Gets or sets the secret key
        /// </summary>
        byte[] Key { get; set; }

        /// <summary>
        /// Gets or sets the initializaition vector
        /// </summary>
        byte[] InitializationVector { get; set; }

        /// <summary>
        /// Encrypts and decrypts using the current Key and InitializationVector. Both string and
        /// byte forms are offered.
        /// </summary>
        string Encrypt(string text);
        string Decrypt(string text);

        byte[] Encrypt(byte[] data);
        byte[] Decrypt(byte[] data);
    }
}
