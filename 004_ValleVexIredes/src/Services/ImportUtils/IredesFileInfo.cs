/*
 * Carries a file path together with the IREDES version and root namespace read from it; the
 * version defaults to 1.0.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    public class IredesFileInfo
    {
        public IredesFileInfo()
        {
            IredesVersion = IredesVersionEnum._1_0;
        }

        public IredesVersionEnum IredesVersion { get; set; }
        public string NameSpace { get; set; }
        public string FilePath { get; set; }
    }
}
