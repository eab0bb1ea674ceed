/*
 * Reads a text MWD log from a stream in three passes that share one StreamReader: labelled header
 * lines up to the [MWD DATA] marker, then one sample per line up to [EXTRA INFO] or the end, then
 * the rest of the text as extra info. Each pass hands the last line it read to the next pass, so
 * the marker line that stopped one loop is the line the next pass checks. The rock contact date
 * from the header goes into every sample to build its timestamp. Samples whose depths do not
 * strictly increase, or whose last depth is not positive, raise InvalidHoleDepthException.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Garvobex.Um.Core.Navigation;
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Extensions;
using ValleVex.Logic;

namespace Garvobex.Um.Core.Parsers.Mwd.Boomer
{
    public static class BoomerMwdFileLogParser
    {
        /// <summary>
        /// The header must be parsed first, because its ContactDate dates every sample and its stop
        /// line decides whether any MWD data is read.
        /// </summary>
        public static BoomerMwdLog ParseFromStream(StreamReader streamReader, string fileName)
        {
            (string currentLine, BoomerMwdLogHeader boomerMwdLogHeader) = ParseFileInfo(streamReader, fileName);

            (string lastReadLine, MwdData mwdData) = ParseMwdData(currentLine, streamReader, boomerMwdLogHeader.ContactDate);

            // When ParseMwdData reached the end of the stream it returns an empty string, and that
            // gives Nothing here.
            Maybe<ExtraInfo> extraInfo = ParseExtraInfo(lastReadLine, streamReader);

            return new BoomerMwdLog(fileName, boomerMwdLogHeader, mwdData, extraInfo);
        }

        private static (string, BoomerMwdLogHeader) ParseFileInfo(StreamReader streamReader, string logFileName)
        {
            // Records whether a Hole number label was seen, so that a fallback id can be taken
            // from the file name.
            bool holeIdRead = false;
            var boomerMwdLogHeader = new BoomerMwdLogHeader();
            var currentLine = streamReader.ReadLine();

            // Each label and its value sit on separate lines: a matched label reads the next line
            // as its value, and the read at the bottom of the loop then moves past that value.
            // Labels compare case-insensitively.
            while (!streamReader.EndOfStream && !currentLine.Equals("[MWD DATA]", StringComparison.InvariantCultureIgnoreCase))
            {
                if (currentLine.Equals("Hole number", StringComparison.InvariantCultureIgnoreCase))
                {
                    currentLine = streamReader.ReadLine();
                    boomerMwdLogHeader.HoleId = currentLine;

                    holeIdRead = true;
                }
                else if (currentLine.Equals("Date and time at rockcontact", StringComparison.InvariantCultureIgnoreCase))
                {
                    currentLine = streamReader.ReadLine();
                    boomerMwdLogHeader.ContactDate = Parser.DateTime(currentLine);
                }
                else if (currentLine.Equals("Boom", StringComparison.InvariantCultureIgnoreCase))
                {
                    currentLine = streamReader.ReadLine();
                    boomerMwdLogHeader.BoomNumber = Parser.Int(currentLine);
                }
                else if (currentLine.Replace("\t", "").Replace(" ", "").ToLower().StartsWith("xyz"))
                {
                    // Matches any label that starts with xyz once tabs and spaces are removed. The
                    // value line holds three tab-separated numbers, each divided by 1000, so 12500
                    // becomes 12.5.
                    currentLine = streamReader.ReadLine();
                    var startPoint = new AcPoint();
                    var splitLine = currentLine.Split('\t');
                    startPoint.X = Parser.Double(splitLine[0]) / 1000D;
                    startPoint.Y = Parser.Double(splitLine[1]) / 1000D;
                    startPoint.Z = Parser.Double(splitLine[2]) / 1000D;
                    boomerMwdLogHeader.StartPoint = startPoint;
                }
                else if (currentLine.ToLower().StartsWith("lookout"))
                {
                    // The value line is tab-separated, and each of its first two fields is divided
                    // by 10, so 455 gives 45.5 degrees.
                    currentLine = streamReader.ReadLine();
                    var splitLine = currentLine.Split('\t');
                    boomerMwdLogHeader.LookoutDegrees = Parser.Double(splitLine[0]) / 10D;
                    boomerMwdLogHeader.LookoutDirectionDegrees = Parser.Double(splitLine[1]) / 10D;

                    // The sample distance appears to be optional
                    if (splitLine.Length > 2 && splitLine[2] != string.Empty)
                    {
                        boomerMwdLogHeader.SampleDistance = Parser.Double(splitLine[2]).ToJust();
                    }
                }
                else if (currentLine.Equals("Section number * 1000", StringComparison.InvariantCultureIgnoreCase))
                {
                    currentLine = streamReader.ReadLine();
                    // The value is stored divided by 1000, so 12000 gives section 12.
                    boomerMwdLogHeader.SectionNumber = Parser.Double(currentLine) / 1000;
                }
                else if (currentLine.Equals("Tunnel", StringComparison.InvariantCultureIgnoreCase))
                {
                    currentLine = streamReader.ReadLine();
                    boomerMwdLogHeader.TunnelName = currentLine;
                }
                else if (currentLine.Equals("Hole type", StringComparison.InvariantCultureIgnoreCase))
                {
                    currentLine = streamReader.ReadLine();
                    int holeTypeId = Parser.Int(currentLine);
                    boomerMwdLogHeader.HoleTypeId = holeTypeId;
                }
                else if (currentLine.Contains("RCS"))
                {
                    // Unlike the other labels, a line containing RCS is itself the value. No extra
                    // line is read, and this match is case-sensitive.
                    boomerMwdLogHeader.RCSVersion = currentLine;
                }
                else if (currentLine.Equals("Rig serial number", StringComparison.InvariantCultureIgnoreCase))
                {
                    currentLine = streamReader.ReadLine();
                    boomerMwdLogHeader.RigSerial = currentLine;
                }

                // Moves past the label, or past the value line that a matched label just consumed.
                currentLine = streamReader.ReadLine();
            }

            if (!holeIdRead)
            {
                // With no Hole number label, the id is the file name without its extension, so
                // logs/H17.txt gives H17.
                boomerMwdLogHeader.HoleId = Path.GetFileNameWithoutExtension(logFileName);
            }

            // currentLine is the [MWD DATA] marker, or the last line read if the stream ended
            // first.
            return (currentLine, boomerMwdLogHeader);
        }

        private static (string currentLine, MwdData mwdData) ParseMwdData(string currentLine, StreamReader streamReader, DateTime contactDateTime)
        {
            var mwdData = new MwdData();
            // Samples are read only when the header pass stopped on the marker; otherwise the
            // sample list stays empty.
            if (currentLine.Equals("[MWD DATA]", StringComparison.InvariantCultureIgnoreCase))
            {
                // The line right after the marker is skipped and never parsed as a sample.
                streamReader.ReadLine();
                currentLine = streamReader.ReadLine();
                // Every line up to [EXTRA INFO] or the end of the stream must be a valid sample,
                // or parsing throws.
                while (currentLine != null && !currentLine.Equals("[EXTRA INFO]", StringComparison.InvariantCultureIgnoreCase))
                {
                    MwdLogDataSample mwdDataSample = ParseMwdDataSample(currentLine, contactDateTime);
                    mwdData.Samples.Add(mwdDataSample);
                    currentLine = streamReader.ReadLine();
                }
            }

            if (!IsValid(mwdData))
            {
                throw new InvalidHoleDepthException();
            }

            // A null from the end of the stream becomes an empty string, so ParseExtraInfo can
            // call Equals on it.
            return (currentLine ?? string.Empty, mwdData);
        }

        private static MwdLogDataSample ParseMwdDataSample(string dataSample, DateTime firstSampleDateTime)
        {
            // Each sample carries the contact date, so the line only needs to supply the time of
            // day.
            var mwdDataSample = new MwdLogDataSample(firstSampleDateTime);

            string[] dataArray = dataSample.SeparateSingleLine(new[] { '\t', ' ' });
            // A line must split into exactly ten fields, nine readings plus a timestamp, or
            // InvalidMwdSampleException is thrown.
            if (dataArray.Length != 10)
            {
                throw new InvalidMwdSampleException();
            }

            // Column order is fixed: depth, penetration rate, then percussive, feed and damping
            // pressure, rotation speed, rotation pressure, water flow and water pressure. Feed
            // pressure comes before rotation pressure here, unlike the order of the properties.
            mwdDataSample.HoleDepthInMillimeter = Parser.Int(dataArray[0]);
            mwdDataSample.PenetrationRateInDecimeterPerMinute = Parser.Double(dataArray[1]);
            mwdDataSample.PercussivePressureInBar = Parser.Double(dataArray[2]);
            mwdDataSample.FeedPressureInBar = Parser.Double(dataArray[3]);
            mwdDataSample.DampingPressureInBar = Parser.Double(dataArray[4]);
            mwdDataSample.RotationSpeedInRoundsPerMinute = Parser.Double(dataArray[5]);
            mwdDataSample.RotationPressureInBar = Parser.Double(dataArray[6]);
            mwdDataSample.WaterFlowInLitresPerMinute = Parser.Double(dataArray[7]);
            mwdDataSample.WaterPressureInBar = Parser.Double(dataArray[8]);

            // The last field is hh:mm:ss, so 14:05:09 stamps the sample at 14:05:09 on the contact
            // day.
            var timeStamp = dataArray[9].Split(':');
            int hour = timeStamp[0].ParseIntInvariant();
            int min = Parser.Int(timeStamp[1]);
            int sec = Parser.Int(timeStamp[2]);
            mwdDataSample.SetSampleDate(hour, min, sec);

            return mwdDataSample;
        }

        private static Maybe<ExtraInfo> ParseExtraInfo(string lastReadLine, StreamReader streamReader)
        {
            // Extra info exists only when the data loop stopped on its marker.
            if (!lastReadLine.Equals("[EXTRA INFO]", StringComparison.InvariantCultureIgnoreCase))
            {
                return Maybe<ExtraInfo>.Nothing;
            }

            // Everything after the marker is read at once. The first parsed navigation entry is
            // kept, or the default when none is parsed, together with the raw text as ASCII bytes.
            var extraInfoStr = streamReader.ReadToEnd();
            return new ExtraInfo
            {
                NavigationData = NavigationHelper.ParseNavigationData(extraInfoStr).FirstOrDefault(),
                Serialized = Encoding.ASCII.GetBytes(extraInfoStr)
            }.ToJust();
        }

        private static bool IsValid(MwdData mwdData)
        {
            MwdLogDataSample lastdataSample = mwdData.Samples.Last();
            // Windows of two consecutive samples give each step's change in depth. Depths 100,
            // 200, 350 give 100 and 150, which pass; depths 100, 100 give 0, which fails.
            var differences = mwdData.Samples
                .Windowed(2)
                .Select(x => x[1].HoleDepthInMillimeter - x[0].HoleDepthInMillimeter);

            bool checkHoleDepthIncrement = differences.All(depthDifference => depthDifference > 0);

            // The final depth must also be greater than zero.
            return lastdataSample.HoleDepthInMillimeter > 0 && checkHoleDepthIncrement;
        }
    }
}
