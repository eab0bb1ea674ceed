using System;

namespace ValleVex.Logic.Security
{
    /// <summary>
    /// Encrypts and decrypts the offline license file. This build holds no key for that file, so
    /// both directions throw: an offline license can be neither written nor read.
    /// </summary>
    public static class Encryptor
    {
        public static string Encrypt(string text)
        {
            throw new NotSupportedException("No key for the offline license file is held in this build.");
        }

        public static string Decrypt(string text)
        {
            throw new NotSupportedException("No key for the offline license file is held in this build.");
        }
    }
}
