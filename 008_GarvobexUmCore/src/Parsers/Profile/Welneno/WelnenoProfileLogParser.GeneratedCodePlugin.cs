/*
 * Turns a legacy binary profile log into a ProfileLog. The stream overload buffers all input into
 * a byte array, and ClassProfilerLog decodes it. SetDataInProfileLog then copies the decoded
 * fields, falling back to Undefined or UnknownNotNavigated for numbers with no enum member, and
 * raises too-early navigation dates to a fixed lower bound. Points are converted one by one
 * through each point's own transform into the TM reference system. Site and tunnel names are
 * copied only when the decoder set them.
 */
using ValleVex;
using ValleVex.AcMath;
using Garvobex.Um.Core.Navigation;
using Garvobex.Um.Core.Profile.Welneno;
using System.Collections.Generic;
using System.IO;

namespace Garvobex.Um.Core.Parsers.Profile.Welneno
{
    public class WelnenoProfileLogParser
    {
        /// <summary>
        /// Parse Welneno (legacy ("old")) .bin file into a ProfileLog ("new") 
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static ProfileLog Parse(Stream stream)
        {
            // The decoder takes a byte array, so the whole stream is read into memory first.
            // ToArray then makes a second copy, so the data is briefly held twice.
            using var memoryStream = new MemoryStream();

            stream.CopyTo(memoryStream);

            return Parse(memoryStream.ToArray());
        }

        /// <summary>
        /// Parse Welneno (legacy ("old")) .bin file byte array into a ProfileLog ("new")
        /// </summary>
        /// <param name="welnenoArray"></param>
        /// <returns></returns>
        public static ProfileLog Parse(byte[] welnenoArray)
        {
            var welnenoParser = new ClassProfilerLog();
            welnenoParser.ConvertLog(welnenoArray);

            var log = new ProfileLog();

            SetDataInProfileLog(log, welnenoParser);

            // Null names are skipped, so the ProfileLog keeps its default null for that property.
            if (welnenoParser._SiteName != null)
            {
                log.SiteName = welnenoParser._SiteName;
            }

            if (welnenoParser._TunnelName != null)
            {
                log.TunnelName = welnenoParser._TunnelName;
            }

            return log;
        }

        private static void SetDataInProfileLog(ProfileLog profileLog, ClassProfilerLog welnenoParseResult)
        {
            var logType = (int)welnenoParseResult._Type; // Will be same values if parsing went well.
            // The raw type number is cast to ProfileLogType; a number with no matching member
            // becomes Undefined instead of failing.
            profileLog.LogType = EnumOperations.TryGetEnumValue<ProfileLogType>(logType).ValueOrDefault(ProfileLogType.Undefined);

            var rawNavType = welnenoParseResult._NavType;
            profileLog.NavigationType = EnumOperations.TryGetEnumValue<ProfileNavigationType>(rawNavType).ValueOrDefault(ProfileNavigationType.UnknownNotNavigated);
            profileLog.NavigationDate = welnenoParseResult._NavDate;
            // Any earlier date, including a default DateTime.MinValue, is replaced by the bound
            // built here. NavigationDate is therefore never earlier than that bound.
            if(profileLog.NavigationDate < new System.DateTime(1900, 1, 1))
            {
                profileLog.NavigationDate = new System.DateTime(1900, 1, 1);
            }
            profileLog.NavigationDetails = welnenoParseResult._NavDetails.ToMaybe();
            profileLog.SectionNumber = welnenoParseResult._PelScan;
            profileLog.Points = TransformPointsFromWelnenoToTmReferenceSystem(welnenoParseResult.ListPoints);
            profileLog.NavigationData = welnenoParseResult.CreateUmGeoNavigationData();
        }

        /// <summary>
        /// Keeps input order and yields exactly one output point per input point. The conversion
        /// itself is done by each point's own transform method.
        /// </summary>
        private static List<AcPoint> TransformPointsFromWelnenoToTmReferenceSystem(List<ClassProfileLogPoint> pointsInWelnenoReferenceSystem)
        {
            var pointsInTmReferenceSystem = new List<AcPoint>();
            foreach (var profileLogPoint in pointsInWelnenoReferenceSystem)
            {
                var welnenoToTmReferenceSystemPoint = profileLogPoint.TransformPointFromWelnenoToTmReferenceSystem();
                pointsInTmReferenceSystem.Add(welnenoToTmReferenceSystemPoint);
            }

            return pointsInTmReferenceSystem;
        }

        /// <summary>
        /// Copies the vector's X, Y and Z into an AcPoint unchanged, without any reference-system
        /// transform.
        /// </summary>
        public static AcPoint CreateAcPoint(Vector welnenoVector) => new AcPoint(welnenoVector.X, welnenoVector.Y, welnenoVector.Z);
    }

    /// <summary>
    /// Result of Parse. Points is always assigned a list, which may be empty when the source has no
    /// points.
    /// </summary>
    public class ProfileLog
    {
        public string? SiteName { get; set; }
        public string? TunnelName { get; set; }
        public ProfileLogType LogType { get; set; }
        public ProfileNavigationType NavigationType { get; set; }

        public System.DateTime NavigationDate { get; set; }

        public Maybe<string> NavigationDetails { get; set; }
        public double SectionNumber { get; set; }

        public List<AcPoint> Points { get; set; } = null!;

        public NavigationData NavigationData { get; set; } = null!;
    }
}
