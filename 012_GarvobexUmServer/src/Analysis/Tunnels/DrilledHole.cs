/*
 * A drilled hole in reference-system coordinates with its bit diameter, hole type, penetration
 * rate, boom index and round-log details. Length is the straight distance from start to end. Net
 * drill time is that length divided by the penetration rate, or nothing when the rate is not
 * positive.
 */
using System;
using Garvobex.Um.Core;
using ValleVex;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class DrilledHole : Entity
    {
        protected internal HoleType HoleType { get; protected set; }

        protected DrilledHole()
        {
            
        }

        /// <summary>
        /// The shorter constructor supplies a new default RoundLogHoleInformation.
        /// </summary>
        public DrilledHole(ReferenceSystemCoordinate startPoint, ReferenceSystemCoordinate endPoint, double drillBitDiameterInMillimeter, HoleType holeType, double penetrationRateInMetersPerMinute,  int boomIndex) : this(startPoint, endPoint, drillBitDiameterInMillimeter, holeType, penetrationRateInMetersPerMinute, boomIndex, new RoundLogHoleInformation()) { }

        public DrilledHole(ReferenceSystemCoordinate startPoint, ReferenceSystemCoordinate endPoint, double drillBitDiameterInMillimeter, HoleType holeType, double penetrationRateInMetersPerMinute,  int boomIndex, RoundLogHoleInformation roundLogHoleInformation)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            DrillBitDiameterInMillimeter = drillBitDiameterInMillimeter;
            PenetrationRateInMetersPerMinute = penetrationRateInMetersPerMinute;
            HoleType = holeType;
            BoomIndex = boomIndex;
            RoundLogHoleInformation = roundLogHoleInformation;
        }

        public virtual ReferenceSystemCoordinate StartPoint { get; protected set; }

        public virtual ReferenceSystemCoordinate EndPoint { get; protected set; }

        public virtual double DrillBitDiameterInMillimeter { get; protected set; }

        public virtual double PenetrationRateInMetersPerMinute { get; protected set; }

        public virtual int BoomIndex { get; protected set; }

        public virtual RoundLogHoleInformation RoundLogHoleInformation { get; protected set; }

        /// <summary>
        /// Looks the type up in a dictionary, so a HoleType missing from that map throws
        /// KeyNotFoundException.
        /// </summary>
        public HoleTypeCategory Category => HoleType.GetCategory();

        public double Length => (EndPoint.ToAcPoint() - StartPoint.ToAcPoint()).Length;

        public Maybe<TimeSpan> NetDrillTime
        {
            get
            {
                // A rate that is zero within epsilon or negative gives Nothing, so the division
                // below only runs with a positive divisor.
                if (PenetrationRateInMetersPerMinute.IsWithinEpsilonOf(0) || PenetrationRateInMetersPerMinute < 0)
                {
                    return Maybe<TimeSpan>.Nothing;
                }

                // Minutes equal metres divided by metres per minute, e.g. a 5 m hole at 2.5 m/min
                // gives 2 minutes.
                return (Length / PenetrationRateInMetersPerMinute).Pipe(TimeSpan.FromMinutes).ToJust();
            }
        }
    }
}
