/*
 * Declares reading a T from a file path, with a fallback default value, and writing a T to a file
 * path.
 */
namespace ValleVex.Io.Serialization
{
    public interface IXmlFileSerializer<T>
    {
        T Read(string filePath, T defaultValue);
        void Write(string filePath, T setting);
    }
}
