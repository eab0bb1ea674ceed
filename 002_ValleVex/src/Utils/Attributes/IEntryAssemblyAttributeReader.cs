namespace ValleVex.Utils.Attributes
{
    /// <summary>
    /// Reads attributes of the entry assembly.
    /// </summary>
    public interface IEntryAssemblyAttributeReader : IAssemblyAttributeReader
    {
    }
}
