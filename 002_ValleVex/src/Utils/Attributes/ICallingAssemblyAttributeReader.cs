namespace ValleVex.Utils.Attributes
{
    /// <summary>
    /// Reads attributes of the calling assembly.
    /// </summary>
    public interface ICallingAssemblyAttributeReader : IAssemblyAttributeReader
    {
    }
}
