/*
 * Enumerates the SHA variants Sha1, Sha256, Sha384 and Sha512.
 */
namespace ValleVex.Logic.Security
{
    public enum ShaAlgorithm
    {
        Sha1,
        Sha256,
        Sha384,
        Sha512
    }
}
