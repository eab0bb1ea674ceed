/*
 * Parses a text Boomer quality log into a BoomerQualityLog in three passes over one StreamReader.
 * The first pass reads header lines up to [ROUNDDATA] and the round fields after it. The second
 * reads hole lines grouped under [BOOMn] sections. The third takes any trailing block, which
 * becomes both the navigation data and the raw ExtraInfo bytes. Holes whose matrix index points at
 * an earlier matrix are re-expressed in the last matrix's system, which is the one returned. The
 * passes must run in this order because each continues reading where the previous one stopped.
 */
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Logic;
using Atlas.Um.Bul.ImportExport.Common;
using Garvobex.Um.Core;
using Garvobex.Um.Core.Navigation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

// ReSharper disable PossibleNullReferenceException
// ReSharper disable CognitiveComplexity
// ReSharper disable LocalizableElement
// ReSharper disable StringLiteralTypo
#nullable enable

namespace Garvobex.Um.Core.Parsers.QualityLog.Boomer
{
    /// <summary>
    /// Class for parsing Boomer Quality files into BoomerQualityLog objects
    /// </summary>
    // ReSharper disable once UnusedType.Global
    public static class BoomerQualityLogParser
    {
        #region Public functions
        /// <summary>
        /// Creates a Boomer Quality object based on a file and a stream
        /// </summary>
        /// <param name="filePath">Full path to file</param>
        /// <param name="stream">File stream</param>
        /// <returns>BoomerQualityLog object</returns>
        public static BoomerQualityLog Parse(string filePath, Stream stream)
        {
            // The reader is never disposed here, so the caller's stream is left open.
            var streamReader = new StreamReader(stream);

            var log = ParseRoundLogFileInfo(streamReader, filePath);

            ParseBoomData(log, streamReader);

            return log;
        }
        #endregion

        #region Private functions - Parsing
        private static void ParseBoomData(BoomerQualityLog log, StreamReader streamReader)
        {
            log.Holes = ParseBoomData(streamReader, out var extraInfo);

            streamReader.ConsumeWhiteSpace();

            ParseNavigationDataAndExtraInfo(log, extraInfo);
        }

        private static void ParseNavigationDataAndExtraInfo(
            BoomerQualityLog log,
            string? extraInfo)
        {
            // Holes must already be parsed at this point, because re-navigation rewrites their
            // start and end points in place.
            log.NavigationData = ParseNavigationDataAndExtraInfo(extraInfo, log.Holes, out var extraInfoBytes);
            log.ExtraInfo = extraInfoBytes.ToMaybe();
        }

        private static NavigationData ParseNavigationDataAndExtraInfo(
            string? extraInfo,
            IEnumerable<BoomerQualityLogHole> holes,
            out byte[]? extraInfoBytes)
        {
            // Maps a hole's points from the system of its own matrix into geo coordinates, then
            // into the newest matrix's system. The hole object is changed in place.
            void RenavigateHole(BoomerQualityLogHole hole, NavigationData oldNavigationData, NavigationData newNavigationData)
            {
                // Old nav data -> GEO Sys
                var holeStartGeoPoint = NavigationHelper.TransformFromReferenceToGeoSystem(hole.StartPoint, oldNavigationData);
                var holeEndGeoPoint = NavigationHelper.TransformFromReferenceToGeoSystem(hole.EndPoint, oldNavigationData);

                // GEO Sys -> New nav data
                hole.StartPoint = NavigationHelper.TransformFromGeoToReferenceSystem(holeStartGeoPoint, newNavigationData);
                hole.EndPoint = NavigationHelper.TransformFromGeoToReferenceSystem(holeEndGeoPoint, newNavigationData);
            }

            // Stays null when there is no extra info; every later use checks for null first.
            List<NavigationData> allNavigationData = null!;
            if (extraInfo != null)
            {
                allNavigationData = NavigationHelper.ParseNavigationData(extraInfo);
            }

            extraInfoBytes = null;
            if (extraInfo != null)
            {
                // ExtraInfo keeps the whole trailing block as ASCII bytes. The ASCII encoder
                // replaces any non-ASCII character with '?'.
                extraInfoBytes = Encoding.ASCII.GetBytes(extraInfo);
            }

            // Set navigation data to the last given navigation data or the standard navigation data if it doesn't
            // exist.
            NavigationData navigationData;
            // With no parsed matrices, the returned system is the identity rotation with zero
            // translation, so reference and geo coordinates coincide.
            if (allNavigationData == null || allNavigationData.Count == 0)
            {
                navigationData = new NavigationData
                {
                    RotationMatrix = AcMatrix.GetIdentityMatrix(3),
                    TranslationVector = new AcPoint(0, 0, 0)
                };
            }
            else
            {
                navigationData = allNavigationData[allNavigationData.Count - 1];
            }

            foreach (var hole in holes)
            {
                // A one-based index of 1 selects element 0. An index past the list, such as 4 with
                // three matrices, leaves the hole untouched.
                if (allNavigationData != null && hole.TransformationMatrixOneBasedIndex - 1 < allNavigationData.Count)
                {
                    // Get the navigation data for the hole
                    var holeNavigationData = allNavigationData[hole.TransformationMatrixOneBasedIndex - 1];

                    // We need to re-navigate the hole if the transformation matrix index for the hole is lower
                    // than the amount of matrices (i.e. there is a new navigation data) and the hole is supposed
                    // to use a matrix one step from the back to allow for calculated approximations of the hole
                    // point coordinates
                    if (allNavigationData.Count > 1 &&
                        allNavigationData.Count != hole.TransformationMatrixOneBasedIndex)
                    {
                        // With three matrices, a hole on matrix 2 is moved from matrix 2 into
                        // matrix 3. Holes already on matrix 3, and logs with only one matrix, are
                        // left as read.
                        var lastNavigationData = allNavigationData[allNavigationData.Count - 1];
                        RenavigateHole(hole, holeNavigationData, lastNavigationData);
                    }
                }
            }

            return navigationData;
        }

        /// <summary>
        /// Reads from the first line containing "[BOOM" until an empty line or the end of the
        /// stream. Each hole line takes the boom index of the latest header before it.
        /// </summary>
        private static List<BoomerQualityLogHole> ParseBoomData(
            StreamReader streamReader,
            out string? extraInfo)
        {
            extraInfo = null;
            var holes = new List<BoomerQualityLogHole>();

            // Locate start of boomdata
            var line = GetNextNotEmptyLine(streamReader);
            // Lines before the first boom header are skipped. Reaching the end of the stream
            // without finding one throws.
            while (!line.Contains("[BOOM"))
            {
                if (streamReader.EndOfStream)
                {
                    throw new ApplicationException("Invalid file format. Boom data is missing.");
                }

                line = GetNextNotEmptyLine(streamReader);
            }

            var boomIndex = 0;

            // Read holes
            while (!string.IsNullOrEmpty(line))
            {
                // Only the single character after "[BOOM" is read, so "[BOOM3]" gives boomIndex 2
                // and the header holds just one digit. The line right after each header is read
                // and thrown away, so it is never parsed as a hole.
                if (line.StartsWith("[BOOM"))
                {
                    // number of booms is defined by [BOOM<n>] n = 1..5
                    boomIndex = Parser.Int(line.Substring(5, 1)) - 1;
                    GetNextNotEmptyLine(streamReader);
                }
                else if (line.StartsWith("Transform") ||
                         Regex.IsMatch(line, @"^\[[a-zA-Z0-9\s]+\].*$"))
                {
                    // Extra info
                    extraInfo = line + "\n" + streamReader.ReadToEnd();
                }
                else
                {
                    // Parse hole
                    holes.Add(ParseHole(line, boomIndex));
                }

                // Extra info starts at a line beginning with Transform, or at a bracketed name of
                // letters, digits and spaces such as "[NAV DATA]"; boom headers also match that
                // pattern but are caught first. Extra info swallows the rest of the stream, so
                // this read returns null and ends the loop.
                line = GetNextNotEmptyLine(streamReader);
            }

            return holes;
        }

        /// <summary>
        /// Skips the first line, then scans to [ROUNDDATA]. On the way it keeps the last line
        /// containing RCS and notes whether any line contains RDCOM. It then reads fields in a
        /// fixed order: three file names, a section line in the new format only, the start and end
        /// dates, then the serial and holes-missed pair.
        /// </summary>
        private static BoomerQualityLog ParseRoundLogFileInfo(StreamReader streamReader, string filePath)
        {
            var log = new BoomerQualityLog();

            var foundLogFormatVersion2 = false;
            var rcsVersion = "";

            GetNextNotEmptyLine(streamReader);

            var nextLine = GetNextNotEmptyLine(streamReader);
            while (!nextLine.Contains("[ROUNDDATA]"))
            {
                if (nextLine.Contains("RCS"))
                {
                    rcsVersion = nextLine;
                }
                else if (nextLine.Contains("RDCOM"))
                {
                    foundLogFormatVersion2 = true;
                }

                if (streamReader.EndOfStream)
                {
                    throw new ApplicationException("Invalid file format. Rounddata does not exist.");
                }

                nextLine = GetNextNotEmptyLine(streamReader);
            }

            log.RcsVersion = rcsVersion;
            log.LogFilename = Path.GetFileName(filePath);
            log.DrillPlanFilename = GetNextNotEmptyLine(streamReader);
            log.TunnelFilename = GetNextNotEmptyLine(streamReader);
            log.LaserFilename = GetNextNotEmptyLine(streamReader);

            // New log format (since RCS v1.8)
            if (foundLogFormatVersion2 || (RcsVersionNumberExists(log.RcsVersion) && GetRcsVersionNumber(log.RcsVersion) >= new Version(1, 8)))
            {
                // The new format gives the section in millimetres on its own line, so "12500"
                // becomes 12.5.
                nextLine = GetNextNotEmptyLine(streamReader);
                log.SectionNumber = Parser.Double(nextLine) / 1000.0;
            }
            // Old log format (before RCS v1.8)
            else
            {
                // The old format takes the first integer in the file name, sign included. For
                // example, "Sec117.txt" gives 117.
                var sectionNumberMatch = Regex.Match(Path.GetFileName(filePath), @"(?<SectionNumber>-?\d+)", RegexOptions.CultureInvariant);
                if (sectionNumberMatch.Success)
                {
                    log.SectionNumber = Parser.Double(sectionNumberMatch.Groups["SectionNumber"].Value);
                }
            }

            log.StartLogDate = NavigationHelper.ParseDateTime(GetNextNotEmptyLine(streamReader));
            log.EndLogDate = NavigationHelper.ParseDateTime(GetNextNotEmptyLine(streamReader));

            // Holes missed
            string serialNumber = GetNextNotEmptyLine(streamReader);
            string holesMissedText = GetNextNotEmptyLine(streamReader);

            // Two layouts are accepted. If the second line mentions "number" in any case, the
            // first line holds the holes-missed count and the serial stays empty. Otherwise the
            // first line is the serial and the second is the count.
            int holesMissed;
            if (holesMissedText.ToUpper().Contains("NUMBER"))
            {
                holesMissed = Parser.Int(serialNumber);
                serialNumber = string.Empty;
            }
            else
            {
                holesMissed = Parser.Int(holesMissedText);
                // In the layout with a serial, one more line is read and thrown away so the reader
                // ends where the other layout does.
                GetNextNotEmptyLine(streamReader);
            }

            log.RigSerial = serialNumber;
            log.HolesMissed = holesMissed;

            return log;
        }

        /// <summary>
        /// Reads fields in a fixed order from one whitespace-separated hole line. The trailing
        /// fields (calculated depth, drilling type, matrix index, end angle and end direction) are
        /// optional and take default values when the line ends early.
        /// </summary>
        private static BoomerQualityLogHole ParseHole(string holeString, int boomId)
        {
            if (!holeString.Contains("\n"))
            {
                holeString += "\n";
            }

            // The line is separated on tabs, spaces and line breaks
            var parser = new Parser(holeString.SeparateSingleLine(new[] { '\t', ' ', '\n' }));
            const double MILLIMETERS_IN_A_METER = 1000.0;

            var log = new BoomerQualityLogHole
            {
                HoleId = parser.ReadInt().ToStringInvariant()
            };

            // POINT- UNITS ARE MILLIMETER!
            const int POINT_OFFSET = 25; // 25 m offset in X and Y Coordinates
            // Start coordinates arrive in millimetres and become metres rounded to three decimals,
            // with X and Y shifted by 25. X 30000 gives 5, and Z 1234 gives 1.234.
            var startPoint = new AcPoint
            {
                X = Math.Round(parser.ReadDouble() / MILLIMETERS_IN_A_METER - POINT_OFFSET, 3),
                Y = Math.Round(parser.ReadDouble() / MILLIMETERS_IN_A_METER - POINT_OFFSET, 3),
                Z = Math.Round(parser.ReadDouble() / MILLIMETERS_IN_A_METER, 3),
            };
            log.StartPoint = startPoint;

            log.BoomIndex = boomId;

            const double DEGREES_TO_DECI_DEGREES = 10.0;
            const double MILLIMETERS_TO_METER = 1000.0;
            // Angles are read in tenths, so 905 becomes 90.5 before the conversion to radians;
            // depth is read in millimetres.
            var dropAngle = parser.ReadDouble() / DEGREES_TO_DECI_DEGREES;
            var lookout = parser.ReadDouble() / DEGREES_TO_DECI_DEGREES;
            var depth = parser.ReadDouble() / MILLIMETERS_TO_METER;

            // The end point is projected from the start point along the drop angle and lookout,
            // with the depth as the line's length.
            var dirLine = AcLine.FromPointLookoutDirectionAndLength(
                log.StartPoint,
                dropAngle.ConvertToRadians(),
                lookout.ConvertToRadians(),
                depth);

            log.EndPoint = dirLine.EndPoint;

            log.HoleType = GetEnumValue<HoleType>(parser.ReadInt());
            // An unknown bit type maps to Others, but an unknown hole type, status or auto type
            // throws through GetEnumValue.
            log.BitType = EnumOperations.TryGetEnumValue<BitType>(parser.ReadInt()).ValueOrDefault(BitType.Others);
            log.Drilltime = parser.ReadInt();
            const double DECIMETER_TO_CENTIMETER = 100.0;
            log.PenetrationRate = parser.ReadDouble() / DECIMETER_TO_CENTIMETER; // cm/s
            log.HoleStatus = GetEnumValue<HoleStatus>(parser.ReadInt());

            // Only the value 1 sets ReqDepth; any other number leaves it false.
            log.ReqDepth = parser.ReadInt() == 1;
            // The planned depth is divided by 1000, like the other lengths here.
            log.PlannedDepth = parser.ReadDouble() / MILLIMETERS_TO_METER;
            log.AutoType = GetEnumValue<AutoType>(parser.ReadInt());
            log.HoleEndDate = parser.ReadDateTime(2);
            log.NumberOfStops = parser.ReadInt();

            log.CalculatedDepth = parser.IsEof ? 0.0 : parser.ReadDouble() / MILLIMETERS_TO_METER;

            log.TypeOfDrilling =
                !parser.IsEof //
                    ? parser.ReadInt()
                    : 0;

            // A missing index and an index of 0 both mean 1, the first matrix in the navigation
            // block.
            log.TransformationMatrixOneBasedIndex =
                parser.IsEof //
                    ? 1
                    : parser.ReadInt().Pipe(matrixIndex => matrixIndex == 0 ? 1 : matrixIndex);

            const double DECIGONS_TO_DEGREES = 10.0;
            // End angles are in tenths like the start angles, and become 0 when the line ends
            // before them.
            log.AngleEnd = parser.IsEof ? 0.0 : parser.ReadDouble() / DECIGONS_TO_DEGREES;
            log.DirectionEnd = parser.IsEof ? 0.0 : parser.ReadDouble() / DECIGONS_TO_DEGREES;

            return log;
        }

        /// <summary>
        /// Returns the enum member for the number, or throws an exception that names the enum type.
        /// </summary>
        private static TEnum GetEnumValue<TEnum>(int value) where TEnum : Enum =>
            EnumOperations.TryGetEnumValue<TEnum>(value)
                .Fold(
                    x => x,
                    () => throw new Exception("Wrong type for " + typeof(TEnum).Name));
        #endregion
        #region Private functions - Help functions

        /// <summary>
        /// Skips up to ten consecutive empty lines; an eleventh throws. A line holding only spaces
        /// is not counted as empty and comes back as "" after TrimEnd. At the end of the stream the
        /// result is null.
        /// </summary>
        private static string? GetNextNotEmptyLine(TextReader tr)
        {
            var count = 0;
            var line = tr.ReadLine();
            while (line == string.Empty)
            {
                count++;

                if (count > 10)
                {
                    throw new Exception("Too many empty lines.");
                }

                line = tr.ReadLine();
            }

            line = line?.TrimEnd();

            return line;
        }
        #endregion

        /// <summary>
        /// False for null or empty text; otherwise true whenever the line contains any run of
        /// digits.
        /// </summary>
        private static bool RcsVersionNumberExists(string? rcsVersion)
        {
            if (string.IsNullOrEmpty(rcsVersion)) { return false; }

            return GetRcsVersionRegexMatch(rcsVersion!).Success;
        }
        /// <summary>
        /// Takes the first number found in the line, with an optional minor part, so "RCS v1.10"
        /// gives version 1.10 and compares above 1.8.
        /// </summary>
        private static Match GetRcsVersionRegexMatch(string rcsVersion) => Regex.Match(rcsVersion, @"(?<Major>\d+)(?:\.(?<Minor>\d+))?", RegexOptions.CultureInvariant);

        /// <summary>
        /// A missing minor part counts as 0, so "RCS 2" gives version 2.0, which compares at or
        /// above 1.8.
        /// </summary>
        private static Version GetRcsVersionNumber(string? rcsVersion)
        {
            var match = GetRcsVersionRegexMatch(rcsVersion!);
            if (!match.Success)
            {
                throw new ApplicationException("Unable to match RCS version number.");
            }

            return new Version(int.Parse(match.Groups["Major"].Value), match.Groups["Minor"].Success ? int.Parse(match.Groups["Minor"].Value) : 0);
        }
    }
}
