/*
 * Reads the file named on the command line into memory, lets FileTypeEstablisher name its log type
 * and hands the same stream to the matching parser. It prints one summary line, and for quality
 * logs one line per hole. A file of no known log type is tried as a LandXML tunnel line only when
 * its extension is .xml.
 */
using Garvobex.Um.Core;
using Garvobex.Um.Core.Parsers.DrillPlan;
using Garvobex.Um.Core.Parsers.Mwd.Boomer;
using Garvobex.Um.Core.Parsers.Mwd.Iredes;
using Garvobex.Um.Core.Parsers.Profile.Welneno;
using Garvobex.Um.Core.Parsers.QualityLog.Boomer;
using Garvobex.Um.Core.Parsers.QualityLog.Iredes;
using ValleVex;
using ValleVex.AcMath;

namespace Examples
{
    // Detects the type of a log or LandXML file and prints what was parsed from it.
    public static class CoreExample
    {
        public static void Run(string[] args)
        {
            // Without an argument, only the usage line is printed and nothing is read.
            if (args.Length == 0)
            {
                Console.WriteLine("usage: core <log or LandXML file>");
                return;
            }

            var path = args[0];
            // The whole file is copied into one seekable stream, which serves both the type check
            // and the parser chosen after it.
            using var stream = new MemoryStream(File.ReadAllBytes(path));
            var type = new FileTypeEstablisher().GetFileType(path, stream);
            Console.WriteLine($"{Path.GetFileName(path)}: {type}");
            switch (type)
            {
                case LogFileType.IredesQualityLog:
                    var iredes = IredesQualityLogParser.Parse(path, stream);
                    // Only the IREDES quality log carries a rig family; the Boomer line below
                    // prints the serial alone.
                    Console.WriteLine($"section {iredes.SectionNumber}, tunnel {iredes.TunnelFilename}, rig {iredes.RigFamily} {iredes.RigSerial}");
                    iredes.Holes.ForEach(h => Hole(h.HoleId, h.HoleType, h.HoleStatus, h.StartPoint, h.EndPoint));
                    break;
                case LogFileType.BoomerQualityLog:
                    var boomer = BoomerQualityLogParser.Parse(path, stream);
                    Console.WriteLine($"section {boomer.SectionNumber}, tunnel {boomer.TunnelFilename}, rig {boomer.RigSerial}");
                    boomer.Holes.ForEach(h => Hole(h.HoleId, h.HoleType, h.HoleStatus, h.StartPoint, h.EndPoint));
                    break;
                case LogFileType.IredesDrillPlan:
                    var plan = IredesDrillPlanParser.Parse(path, stream);
                    // ValueOrDefault gives the empty string when the plan carries no name.
                    Console.WriteLine($"plan {plan.PlanName.ValueOrDefault("")} with {plan.Holes.Count} holes");
                    break;
                case LogFileType.IredesMwdLog:
                    // This parser takes only the stream, unlike the quality log parsers, which
                    // also take the path.
                    var mwd = IredesMwdLogParser.Parse(stream);
                    Console.WriteLine($"hole {mwd.MwdHoleId}: {mwd.MwdSamples.Count()} samples of {string.Join(", ", mwd.Parameters.Select(p => p.FullName))}");
                    break;
                case LogFileType.BoomerMwdLog:
                    // The Boomer MWD parser reads text, so the stream is wrapped in a
                    // StreamReader, and the path comes second.
                    var boomerMwd = BoomerMwdFileLogParser.ParseFromStream(new StreamReader(stream), path);
                    Console.WriteLine($"hole {boomerMwd.Header.HoleId}: {boomerMwd.MwdData.Samples.Count} samples to {boomerMwd.MwdData.DepthInMeter} m");
                    break;
                case LogFileType.WelnenoProfileLog:
                    var profile = WelnenoProfileLogParser.Parse(stream);
                    Console.WriteLine($"{profile.LogType} scan at section {profile.SectionNumber}: {profile.Points.Count} points");
                    break;
                // The when filter lets an unrecognized file reach the LandXML parser only if its
                // extension is .xml, compared without case, so both a.XML and a.xml qualify. Every
                // other unrecognized file falls to default.
                case LogFileType.Unrecognized when Path.GetExtension(path).Equals(".xml", StringComparison.OrdinalIgnoreCase):
                    var tunnel = new LandXmlTunnelParser(new LandXmlFileParserFactory()).Parse(stream);
                    // Fold takes the first function when parsing produced a tunnel and the second
                    // when it produced none.
                    Console.WriteLine(tunnel.Fold(
                        t => $"LandXML tunnel line {t.TunnelName}:\n" + string.Join("\n", t.Coordinates.Select(p => $"  ({p.X}, {p.Y}, {p.Z})")),
                        () => "not a valid LandXML file"));
                    break;
                default:
                    Console.WriteLine("not a log or LandXML file");
                    break;
            }
        }

        /// <summary>
        /// Start coordinates print in full, while end coordinates are rounded to at most three
        /// decimals by 0.###. For example, an end X of 12.34567 prints as 12.346, and 5 prints as
        /// 5.
        /// </summary>
        private static void Hole(string id, HoleType type, HoleStatus status, AcPoint start, AcPoint end) =>
            Console.WriteLine($"  hole {id} {type} {status}: ({start.X}, {start.Y}, {start.Z}) -> ({end.X:0.###}, {end.Y:0.###}, {end.Z:0.###})");
    }
}
