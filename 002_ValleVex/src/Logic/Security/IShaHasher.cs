namespace ValleVex.Logic.Security
{
    /// <summary>
    /// Generates shahash from input.
    /// </summary>
    public interface IShaHasher : IHasherBase
    {
        /// <summary>
        /// Selects which SHA variant ComputeHash uses.
        /// </summary>
        ShaAlgorithm ShaAlgorithm { get; set; }
    }
}
