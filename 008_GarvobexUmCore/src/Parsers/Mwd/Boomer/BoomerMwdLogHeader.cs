/*
 * Holds the header values read from labelled lines before the sample block. Any label missing from
 * the file leaves its property at the type's default value.
 */
using System;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.Um.Core.Parsers.Mwd.Boomer
{
    public class BoomerMwdLogHeader
    {
        public string RCSVersion { get; set; }
        
        public string HoleId { get; set; }
        public DateTime ContactDate { get; set; }
        public int BoomNumber { get; set; }
        public AcPoint StartPoint { get; set; }
        public double SectionNumber { get; set; }
        public string TunnelName { get; set; }
        public int HoleTypeId { get; set; }
        public string RigSerial { get; set; }

        public double LookoutDegrees { get; set; }
        public double LookoutDirectionDegrees { get; set; }

        /// <summary>
        /// Stays Nothing unless the lookout value line has a third field that is not empty.
        /// </summary>
        public Maybe<double> SampleDistance { get; set; } = Maybe<double>.Nothing;
    }
}
