using System;
using System.Security.Cryptography;
using System.Text;

namespace ValleVex.Logic.Security
{
    /// <summary>
    /// MD5 of the UTF-8 bytes of the input, as lower-case hex.
    /// </summary>
    public class Md5Hasher : IHasherBase
    {
        public string ComputeHash(string input)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
