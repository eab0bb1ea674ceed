/*
 * Names one MWD channel by its unit, short name and full name.
 */
namespace Garvobex.Um.Core.Parsers.Mwd.Iredes
{
    public class IredesMwdParameter
    {
        public string Unit { get; set; }
        public string ShortName { get; set; }
        public string FullName { get; set; }
    }
}
