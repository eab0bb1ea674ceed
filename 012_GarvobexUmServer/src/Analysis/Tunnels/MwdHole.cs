/*
 * The base for MWD holes: a hole in reference-system coordinates plus the rotation and translation
 * that map it into the geo system. The geo-system line is computed once, on first read, from the
 * endpoints and the transform.
 */
using System;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public abstract class MwdHole : Entity
    {
        private readonly Lazy<GeoSystemLine> _holeLineInGeoSystem;

        protected MwdHole()
        {
            // The lazy value is set up in the parameterless constructor, which the other
            // constructor chains to. It reads the properties only on first use, which comes after
            // they are assigned.
            _holeLineInGeoSystem = new Lazy<GeoSystemLine>(() => HoleLine.ToGeoSystem(RotationMatrix, TranslationVector));
        }

        protected MwdHole(ReferenceSystemCoordinate startPoint, ReferenceSystemCoordinate endPoint, RotationMatrix rotationMatrix, TranslationVector translationVector) : this()
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            RotationMatrix = rotationMatrix;
            TranslationVector = translationVector;
        }

        public virtual ReferenceSystemCoordinate StartPoint { get; private set; }

        public virtual ReferenceSystemCoordinate EndPoint { get; private set; }

        public virtual RotationMatrix RotationMatrix { get; private set; }

        public virtual TranslationVector TranslationVector { get; private set; }

        public ReferenceSystemLine HoleLine => new ReferenceSystemLine(StartPoint, EndPoint);

        public GeoSystemLine HoleLineInGeoSystem => _holeLineInGeoSystem.Value;
    }
}
