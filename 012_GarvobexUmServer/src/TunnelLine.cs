/*
 * Models a tunnel line as a polyline through geo coordinates, with section numbers measuring
 * distance along it from a start section. It maps a section number, or a nearby coordinate, to a
 * TunnelPose. Two lines are equal when they have the same coordinates and start section.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValleVex;
using ValleVex.AcMath;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;

using Garvobex.Um.Core;

namespace Garvobex.Um.Server;

public abstract class TunnelLine : ValueObject
{
    private readonly PolyLine _polyLine;
    protected TunnelLine(SectionNumber startSection, IList<GeoSystemCoordinate> coordinates)
    {
        // A segment needs at least two points; fewer throws.
        if (coordinates.Count < 2) {
            throw new InvalidTunnelLineLengthException();
        }

        _polyLine = PolyLine.Create(coordinates.Select(p => p.ToPoint3D()));
        Coordinates = coordinates;
        StartSection = startSection;
    }

    public IList<GeoSystemCoordinate> Coordinates { get; }
    public SectionNumber StartSection { get; }
    /// <summary>
    /// The start plus the polyline length: a line starting at 100 with length 50 ends at 150.
    /// </summary>
    public SectionNumber EndSection => new SectionNumber(_polyLine.Length + StartSection);

    public Maybe<TunnelPose> GetPose(SectionNumber sectionNumber)
    {
        // Both ends are inclusive. At section 120 on a line starting at 100, the point 20 along
        // the polyline is used.
        return sectionNumber < StartSection || sectionNumber > EndSection
            ? Maybe<TunnelPose>.Nothing
            : _polyLine.GetPoint(sectionNumber - StartSection).Pipe(ToTunnelPose).ToJust();
    }

    public TunnelPose GetPoseClosestTo(GeoSystemCoordinate coordinate)
    {
        // Unlike GetPose, this has no range check and no Nothing case.
        return _polyLine.Project(coordinate.ToAcPoint()).Pipe(ToTunnelPose);
    }

    private TunnelPose ToTunnelPose(PointOnPolyLine point)
    {
        // Direction is the unit vector of the segment holding the point, and the section adds
        // StartSection back to the distance along the line.
        return new TunnelPose(
            point.Point.ToGeoSystemCoordinate(),
            point.LineSegment.DeltaLine.Normalize(),
            new SectionNumber(point.DistanceAlongLine + StartSection));
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        // Coordinates count in order, then the start section, so the same points in reverse make a
        // different line.
        return Coordinates.Cast<object>().Concat(StartSection.AsList());
    }
}

public class InvalidTunnelLineLengthException : Exception
{
    public InvalidTunnelLineLengthException()
        : base("A tunnel must consist of at least two coordinates")
    {
    }
}
