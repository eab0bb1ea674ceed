/*
 * A position, direction and section on a tunnel line, used to convert between geo-system
 * coordinates and a reference system tied to that pose. Geo-to-reference conversion runs through a
 * transform built lazily from the position and direction. Reference-to-geo conversion first
 * rotates by the negated camber, then applies the rotation and translation from GetTransformation.
 */
using System;

using ValleVex.AcMath;

using Garvobex.Um.Core;

namespace Garvobex.Um.Server;

public class TunnelPose
{
    private readonly Lazy<Func<AcPoint, AcPoint>> _transformToReferenceSystem;

    public TunnelPose(GeoSystemCoordinate position, AcPoint direction, SectionNumber section)
    {
        Position = position;
        Direction = direction;
        Section = section;
        // Built on the first conversion and reused for later ones from the same pose.
        _transformToReferenceSystem = new Lazy<Func<AcPoint, AcPoint>>(() => ReferenceSystemTransformFactory.CreateTransform(position.ToAcPoint(), direction));
    }

    public GeoSystemCoordinate Position { get; }
    public AcPoint Direction { get; }
    public SectionNumber Section { get; }

    public ReferenceSystemLine ConvertToReferenceSystem(GeoSystemLine geoSystemLine)
    {
        // Each endpoint is converted on its own with the same transform.
        return new ReferenceSystemLine(
            ConvertToReferenceSystem(geoSystemLine.StartPoint),
            ConvertToReferenceSystem(geoSystemLine.EndPoint));
    }

    public ReferenceSystemCoordinate ConvertToReferenceSystem(GeoSystemCoordinate geoSystemCoordinate)
    {
        return TransformToReferenceSystem(geoSystemCoordinate.ToAcPoint()).ToReferenceSystemCoordinate();
    }

    public GeoSystemCoordinate ConvertToGeoSystem(
        ReferenceSystemCoordinate referenceSystemCoordinate,
        double camber)
    {
        // Rotates about Z by minus the camber before the pose transform is applied.
        var rotatedReferenceSystemCoordinate = referenceSystemCoordinate.ToAcPoint()
                                                                        .RotateCounterclockwiseAroundZAxis(-camber)
                                                                        .ToReferenceSystemCoordinate();

        var (rotation, translation) = GetTransformation();
        return rotatedReferenceSystemCoordinate.TransformToGeoSystem(rotation, translation);
    }

    private AcPoint TransformToReferenceSystem(AcPoint point)
    {
        return _transformToReferenceSystem.Value(point);
    }

    public (RotationMatrix Rotation, TranslationVector Translation) GetTransformation()
    {
        var e3 = Direction;

        // Z crossed with a direction equal to Z gives a zero vector that cannot be normalized, so
        // that case uses X.
        var n = Direction == AcPoint.UnitVectorZ
            ? AcPoint.UnitVectorX.Normalize()
            : AcPoint.UnitVectorZ.CrossProduct(Direction).Normalize();

        var e1 = n;

        // e3 crossed with e1 completes the axes, so all three are at right angles; e1 is
        // horizontal because it is perpendicular to Z.
        var e2 = e3.CrossProduct(e1).Normalize();

        var rotation = new AcMatrix(e1, e2, e3).ToRotationMatrix();
        // The translation is the pose position itself.
        var translation = new TranslationVector(Position.X, Position.Y, Position.Z);

        return (rotation, translation);
    }
}
