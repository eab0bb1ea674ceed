/*
 * Parses an optional date in the invariant culture and takes the name of each subfolder of the
 * given folder as a rig serial. It passes both, with four file extensions, to
 * RraFileService.GetFilesFrom. It then prints one line per returned file with its rig, name, type,
 * byte count and creation time.
 */
using Garvobex.RraFileService;
using Garvobex.Um.Core;

namespace Examples
{
    // Lists the rig files in an RRA folder (<folder>/<rig serial>/From Machine/...) written after a date.
    public static class RraExample
    {
        public static void Run(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: rra <folder> [yyyy-mm-dd]");
                return;
            }

            // DateTime.Parse throws on a date it cannot read; when no date is given,
            // DateTime.MinValue is used.
            var from = args.Length > 1 ? DateTime.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : DateTime.MinValue;
            var rigSerials = Directory.GetDirectories(args[0]).Select(Path.GetFileName);
            var files = new RraFileService(new FileSystem(), new FileTypeEstablisher())
                .GetFilesFrom(from, args[0], rigSerials, new[] { "log", "mwd", "xml", "lg5" });
            foreach (var file in files)
            {
                Console.WriteLine($"{file.RigSerial}: {file.FileName} ({file.Type}, {file.Bytes.Length} bytes, written {file.CreationDate:yyyy-MM-dd HH:mm:ss})");
            }
        }
    }
}
