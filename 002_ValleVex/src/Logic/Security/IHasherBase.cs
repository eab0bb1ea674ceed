/*
 * Declares ComputeHash, which maps an input string to a hash string.
 */
namespace ValleVex.Logic.Security
{
    public interface IHasherBase
    {
        string ComputeHash(string input);
    }   
}
