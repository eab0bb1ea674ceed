/*
 * Models a rectangular grid of boxes lying in a plane and thickened into a slab, onto which
 * drill-hole samples are spread by inverse-distance weighting. The constructor derives the base
 * direction from the normal and the length direction, builds the two bounding planes and lays out
 * the boxes. FillBoxesWithValues then screens a hole against the slab, projects each sample inside
 * it onto the plane and adds weighted values to the boxes within MaxInfluenceRadius. Position is
 * the midpoint of the back edge: the plate spans Base/2 on either side along the base direction
 * and Length forward along the length direction.
 */
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;
using System;

namespace Garvobex.Um.Core.Mwd
{
    public class Plate
    {
        /// <summary>
        /// Plane through Position with the plate normal, which bounds the slab together with
        /// _secondPlaneNormal; both are fixed at construction, so later changes to Position or
        /// Normal don't move them.
        /// </summary>
        private readonly AcLine _firstPlaneNormal;
        private readonly AcLine _secondPlaneNormal;

        private AcPoint _normal;
        private AcPoint _position;
        private readonly AcPoint _lengthDirectionVector;
        /// <summary>
        /// Set in the Normal setter as normal × length direction, so it is perpendicular to both.
        /// </summary>
        private AcPoint _baseDirectionVector;

        public int NumberOfBaseBoxes { get; set; }
        public int NumberOfLengthBoxes { get; set; }
        public double Length { get; private set; }
        public double Base { get; private set; }
        /// <summary>
        /// Setting Position doesn't move the boxes; CalculateBoxPositions must be called
        /// afterwards.
        /// </summary>
        public Point3D Position { get => _position.ToPoint3D(); set => _position = value.ToAcPoint(); }
        public double ActualBoxSizeInBaseDirection { get; private set; }
        public double ActualBoxSizeInLengthDirection { get; private set; }
        /// <summary>
        /// Indexed as [length index, base index].
        /// </summary>
        public Box[,] Boxes { get; private set; }
        public Point3D LengthDirectionVector => _lengthDirectionVector.ToPoint3D();
        public Point3D BaseDirectionVector { get => _baseDirectionVector.ToPoint3D(); private set => _baseDirectionVector = value.ToAcPoint(); }
        public PlateSetting PlateSetting { get; set; }

        public Point3D Normal
        {
            get => _normal.ToPoint3D();
            set
            {
                _normal = value.ToAcPoint();
                BaseDirectionVector = _normal.CrossProduct(_lengthDirectionVector).Normalize().ToPoint3D();
            }
        }

        public Plate(double length,
                     double baseValue,
                     Point3D normal,
                     Point3D position,
                     Point3D lengthDirectionVector,
                     PlateSetting plateSetting)
            : this(length
                    , baseValue
                    , normal.ToAcPoint()
                    , position.ToAcPoint()
                    , lengthDirectionVector.ToAcPoint()
                    , plateSetting) { }

        private Plate(double length,
                        double baseValue,
                        AcPoint normal,
                        AcPoint position,
                        AcPoint lengthDirectionVector,
                        PlateSetting plateSetting)
        {
            _lengthDirectionVector = lengthDirectionVector.Normalize();
            Length = length;
            Base = baseValue;
            // Must come after _lengthDirectionVector is assigned, because the Normal setter uses
            // it to compute the base direction.
            Normal = normal.ToPoint3D();
            _position = position;
            PlateSetting = plateSetting;
            _firstPlaneNormal = AcLine.FromPointAndDeltaLine(position, normal);
            // The second plane lies PlateThickness along the normal and faces back, so a point on
            // the inner side of both planes is within the slab.
            _secondPlaneNormal = AcLine.FromPointAndDeltaLine(position + normal.NormalizeToLength(PlateSetting.PlateThickness), normal.Invert());

            // Counts use Math.Round's default round-to-even rule: Base 20 at size 0.25 gives 80
            // boxes, Base 1.1 gives 4.4 and so 4, and a ratio of 2.5 gives 2. Any Base under half
            // the box size gives 0 boxes.
            NumberOfBaseBoxes = Convert.ToInt32(Math.Round(Base / PlateSetting.PreferredBoxSize));
            NumberOfLengthBoxes = Convert.ToInt32(Math.Round(Length / PlateSetting.PreferredBoxSize));

            // The actual sizes tile Base and Length exactly, so they differ from PreferredBoxSize
            // whenever the ratio isn't whole; for example Base 1.1 with 4 boxes makes each box
            // 0.275.
            ActualBoxSizeInBaseDirection = Base / NumberOfBaseBoxes;
            ActualBoxSizeInLengthDirection = Length / NumberOfLengthBoxes;

            Boxes = new Box[NumberOfLengthBoxes, NumberOfBaseBoxes];

            for (var i = 0; i < NumberOfLengthBoxes; i++)
            {
                for (var j = 0; j < NumberOfBaseBoxes; j++)
                {
                    Boxes[i, j] = new Box();
                }
            }

            CalculateBoxPositions();
        }

        /// <summary>
        /// Recomputes box centres and outlines from the current position and axes; the constructor
        /// calls it, and it has to run again after Position or Normal change.
        /// </summary>
        public void CalculateBoxPositions()
        {
            // Centre of box [0,0], half a box in from the back-left corner along both axes; with
            // Base 20 and boxes of 0.25 it lies 9.875 along -base and 0.125 along length from
            // Position.
            var firstBoxPosition = _position - _baseDirectionVector.NormalizeToLength(Base / 2 - ActualBoxSizeInBaseDirection / 2) + _lengthDirectionVector.NormalizeToLength(ActualBoxSizeInLengthDirection / 2);

            for (var lengthIndex = 0; lengthIndex < NumberOfLengthBoxes; lengthIndex++)
            {
                for (var baseIndex = 0; baseIndex < NumberOfBaseBoxes; baseIndex++)
                {
                    var currentBox = Boxes[lengthIndex, baseIndex];

                    currentBox.Position = (firstBoxPosition + lengthIndex * _lengthDirectionVector * ActualBoxSizeInLengthDirection + baseIndex * _baseDirectionVector * ActualBoxSizeInBaseDirection).ToPoint3D();

                    // Outlines are 5% wider than a box in the base direction and 5% longer toward
                    // the front, with the back edge at the box's true back, so neighbouring
                    // outlines overlap slightly.
                    currentBox.BackRightCorner = (currentBox.Position.ToAcPoint() + _baseDirectionVector * 1.05 * ActualBoxSizeInBaseDirection / 2 - _lengthDirectionVector * ActualBoxSizeInLengthDirection / 2).ToPoint3D();
                    currentBox.BackLeftCorner = (currentBox.Position.ToAcPoint() - _baseDirectionVector * 1.05 * ActualBoxSizeInBaseDirection / 2 - _lengthDirectionVector * ActualBoxSizeInLengthDirection / 2).ToPoint3D();
                    currentBox.FrontLeftCorner = (currentBox.BackLeftCorner.ToAcPoint() + _lengthDirectionVector * 1.05 * ActualBoxSizeInLengthDirection).ToPoint3D();
                    currentBox.FrontRightCorner = (currentBox.BackRightCorner.ToAcPoint() + _lengthDirectionVector * 1.05 * ActualBoxSizeInLengthDirection).ToPoint3D();

                }
            }
        }

        public Point3D BackLeftCorner => (_position - _baseDirectionVector.NormalizeToLength(Base / 2)).ToPoint3D();

        public Point3D BackRightCorner => (_position + _baseDirectionVector.NormalizeToLength(Base / 2)).ToPoint3D();

        public Point3D FrontLeftCorner => (_position - _baseDirectionVector.NormalizeToLength(Base / 2) + _lengthDirectionVector.NormalizeToLength(Length)).ToPoint3D();

        public Point3D FrontRightCorner => (_position + _baseDirectionVector.NormalizeToLength(Base / 2) + _lengthDirectionVector.NormalizeToLength(Length)).ToPoint3D();

        /// <summary>
        /// True for a point lying on the inner side of, or on, both bounding planes.
        /// </summary>
        public bool IsPointBetweenPlatePlanes(Point3D point)
        {
            return point.ToAcPoint().IsPointAboveOrInPlane(_firstPlaneNormal) && point.ToAcPoint().IsPointAboveOrInPlane(_secondPlaneNormal);
        }


        /// <summary>
        /// Adds one sample to each box whose centre lies within MaxInfluenceRadius of the sample's
        /// projection onto the plate plane; samples outside the slab leave the boxes unchanged.
        /// </summary>
        private void FillBoxesWithValue(AcPoint samplePosition, double value)
        {
            var hasInfluence = false;

            if (IsPointBetweenPlatePlanes(samplePosition.ToPoint3D()))
            {
                var projectedSamplePosition = AcCalculations3D.ProjectPointToPlane(_position, _normal, samplePosition);
                var possibleInfluenceArea = CalculatePossibleInfluenceArea(projectedSamplePosition.ToPoint3D());

                for (var lengthIndex = possibleInfluenceArea.LengthwiseStartIndex; lengthIndex <= possibleInfluenceArea.LengthwiseEndIndex; lengthIndex++)
                {
                    var hadInfluenceInCurrentRow = false;
                    for (var baseIndex = possibleInfluenceArea.BasewiseStartIndex; baseIndex <= possibleInfluenceArea.BasewiseEndIndex; baseIndex++)
                    {
                        var currentBox = Boxes[lengthIndex, baseIndex];
                        var distance = AcCalculations3D.GetDistance(projectedSamplePosition, currentBox.Position.ToAcPoint());

                        if (distance < PlateSetting.MaxInfluenceRadius)
                        {
                            hasInfluence = true;
                            hadInfluenceInCurrentRow = true;
                            // Factor is the inverse of distance to the power of the exponent; the
                            // distance is floored at half the smaller box size so a sample at a box
                            // centre gets a finite weight.
                            var weightDistance = Math.Max(distance, Math.Min(ActualBoxSizeInBaseDirection, ActualBoxSizeInLengthDirection) / 2);
                            // For example, exponent 1 with boxes of 0.25 gives a factor of 2 at
                            // distance 0.5, and 8 at any distance under 0.125.
                            var factor = 1 / Math.Pow(weightDistance, PlateSetting.BoxWeightExponent);
                            currentBox.AddValue(value, factor);
                        }
                    }

                    // Once some row has been influenced, the first later row with no box in range
                    // ends the scan, because the rows a circle reaches form one run; rows before
                    // the first influenced row never stop it.
                    if (hasInfluence && !hadInfluenceInCurrentRow)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the grid cell under the projected sample, measured from the back-left corner, and
        /// widens it by the radius in boxes on each side, clamped to the grid.
        /// </summary>
        public IndexArea CalculatePossibleInfluenceArea(Point3D projectedSamplePosition)
        {
            var samplePositionVectorFromBackLeftCorner = projectedSamplePosition.ToAcPoint() - BackLeftCorner.ToAcPoint();

            var angleToLengthDirection = AcCalculations3D.GetSmallestAngleBetweenVectors(_lengthDirectionVector, samplePositionVectorFromBackLeftCorner);
            // Splits the offset from the back-left corner into parts along and across the length
            // direction, using the angle between them.
            var lengthwiseDistance = Math.Cos(angleToLengthDirection) * samplePositionVectorFromBackLeftCorner.Length;
            var basewiseDistance = Math.Sin(angleToLengthDirection) * samplePositionVectorFromBackLeftCorner.Length;

            var horizontalIndex = Convert.ToInt32(Math.Floor(lengthwiseDistance / ActualBoxSizeInLengthDirection));
            var verticalIndex = Convert.ToInt32(Math.Floor(basewiseDistance / ActualBoxSizeInBaseDirection));
            // For example, radius 2 with boxes of 0.25 gives a span of 8, so a sample in row 12
            // scans rows 4 to 20.
            var horizontalSpan = Convert.ToInt32(Math.Ceiling(PlateSetting.MaxInfluenceRadius / ActualBoxSizeInLengthDirection));
            var verticalSpan = Convert.ToInt32(Math.Ceiling(PlateSetting.MaxInfluenceRadius / ActualBoxSizeInBaseDirection));

            var horizontalStart = horizontalIndex - horizontalSpan;
            var verticalStart = verticalIndex - verticalSpan;
            var horizontalEnd = horizontalIndex + horizontalSpan;
            var verticalEnd = verticalIndex + verticalSpan;

            // Clamping keeps the indices inside Boxes; for a sample far beyond an edge the start
            // ends up above the end (row 100 of 80 gives 92..79), and the fill loops then run zero
            // times.
            horizontalStart = horizontalStart < 0 ? 0 : horizontalStart;
            verticalStart = verticalStart < 0 ? 0 : verticalStart;
            horizontalEnd = horizontalEnd > (NumberOfLengthBoxes - 1) ? (NumberOfLengthBoxes - 1) : horizontalEnd;
            verticalEnd = verticalEnd > (NumberOfBaseBoxes - 1) ? (NumberOfBaseBoxes - 1) : verticalEnd;

            var result = new IndexArea
            {
                LengthwiseStartIndex = horizontalStart,
                LengthwiseEndIndex = horizontalEnd,
                BasewiseStartIndex = verticalStart,
                BasewiseEndIndex = verticalEnd
            };

            return result;
        }

        /// <summary>
        /// Skips a hole that can't touch the plate before reading its samples, so the lazy sample
        /// source of such a hole never runs.
        /// </summary>
        public void FillBoxesWithValues(MwdParameterHole hole)
        {
            if (!CanBeInfluencedByHole(hole.HoleLineInGeoSystem))
                return;
            
            foreach (var sample in hole.Samples)
            {
                FillBoxesWithValue(sample.GeoCoordinate.ToAcPoint(), sample.Value);
            }
        }

        public bool CanBeInfluencedByHole(Line3D holeLine)
        {
            return CanBeInfluencedByHole(holeLine.ToAcLine());
        }

        /// <summary>
        /// A hole counts when its line meets either plane, or when both end points lie strictly on
        /// the inner side of both planes, so that the whole hole is inside the slab.
        /// </summary>
        private bool CanBeInfluencedByHole(AcLine holeLine)
        {
            var intersectsAnyPlane = holeLine.IsLineIntersectingPlane(_firstPlaneNormal) || holeLine.IsLineIntersectingPlane(_secondPlaneNormal);

            return (holeLine.StartPoint.IsPointAbovePlane(_firstPlaneNormal) && holeLine.StartPoint.IsPointAbovePlane(_secondPlaneNormal)
                   && holeLine.EndPoint.IsPointAbovePlane(_firstPlaneNormal) && holeLine.EndPoint.IsPointAbovePlane(_secondPlaneNormal))
                   || intersectsAnyPlane;
        }
    }
}
