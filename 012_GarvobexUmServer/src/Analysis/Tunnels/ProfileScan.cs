/*
 * Stores one profile scan as serialized reference-system points, together with the rotation and
 * translation that map them into the geo system, a section number, bounds and a navigation date.
 * The public constructors serialize the points, with or without colour, into PointsByteArray,
 * record the count, and hash the bytes with SHA-256 into DataHash. Points is built lazily on first
 * access: CreatePoints deserializes the bytes in the format chosen by HasColor and transforms each
 * point with the stored rotation and translation. Every constructor chains to the parameterless
 * one, which sets up the lazy value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using ValleVex;
using ValleVex.ManagerUtils;
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Core;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    /// <summary>
    /// Logging metadata for a scan; a new instance has LogType Profiler and an empty
    /// NavigationDetails, and every ProfileScan starts with its own new instance.
    /// </summary>
    public class ProfileLogInformation
    {
        public bool SectionNumberIsFixed { get; set; }

        /// <summary>
        /// Gets or sets the log type.
        /// </summary>
        public ProfileLogType LogType { get; set; } = ProfileLogType.Profiler;

        /// <summary>
        /// Gets or sets the navigation details.
        /// </summary>
        public string NavigationDetails { get; set; } = string.Empty;

        public ProfileNavigationType NavigationType { get; set; }
    }

    public class ProfileScan : Entity
    {
        /// <summary>
        /// Built once, on the first read of Points, from the byte array and transform as they are
        /// at that moment; later reads return the same cached sequence.
        /// </summary>
        private readonly Lazy<IEnumerable<(GeoSystemCoordinate Point, Maybe<AcColor> Color)>> _points;

        /// <summary>
        /// Chooses the deserialization format in CreatePoints, so it has to match the format
        /// PointsByteArray was written in: the colored constructor passes true and the plain one
        /// false.
        /// </summary>
        protected internal bool HasColor { get; set; }

        public virtual ProfileLogInformation LogInformation { get; set; } = new ProfileLogInformation();

        protected ProfileScan()
        {
            // Only the factory is stored here; no deserialization happens until Points is read.
            _points = new Lazy<IEnumerable<(GeoSystemCoordinate Point, Maybe<AcColor> Color)>>(CreatePoints);
        }

        protected ProfileScan(RotationMatrix rotationMatrix, TranslationVector translationVector, SectionNumber sectionNumber, bool hasColor, Maybe<GeoSystemBoundingBox> bounds, DateTime navigationDate) : this()
        {
            RotationMatrix = rotationMatrix;
            TranslationVector = translationVector;

            SectionNumber = sectionNumber;

            HasColor = hasColor;
            NavigationDate = navigationDate;
            // When bounds is Nothing, both MinBounds and MaxBounds become the origin (0, 0, 0).
            var (minBounds, maxBounds) = bounds.Fold(b => (b.Min, b.Max), () => (new GeoSystemCoordinate(0, 0, 0), new GeoSystemCoordinate(0, 0, 0)));
            MinBounds = minBounds;
            MaxBounds = maxBounds;
        }

        public ProfileScan(RotationMatrix rotationMatrix, TranslationVector translationVector, IReadOnlyCollection<ReferenceSystemCoordinate> pointsInReferenceSystem, SectionNumber sectionNumber, Maybe<GeoSystemBoundingBox> bounds, DateTime navigationDate) : this(rotationMatrix, translationVector, sectionNumber, false, bounds, navigationDate)
        {
            PointsByteArray = new PointsSerializer().Serialize(pointsInReferenceSystem.Select(p => new Point3D(p.X, p.Y, p.Z)).ToList());
            NrOfPoints = pointsInReferenceSystem.Count;
            // Runs after PointsByteArray is assigned, because the hash is taken over those bytes.
            UpdateHash();
        }

        public ProfileScan(RotationMatrix rotationMatrix, TranslationVector translationVector, IReadOnlyCollection<(ReferenceSystemCoordinate Point, AcColor Color)> pointsInReferenceSystem, SectionNumber sectionNumber, Maybe<GeoSystemBoundingBox> bounds, DateTime navigationDate) : this(rotationMatrix, translationVector, sectionNumber, true, bounds, navigationDate)
        {
            // Each point is stored with its colour, the format that DeserializeWithColor reads
            // back.
            PointsByteArray = new PointsSerializer().Serialize(pointsInReferenceSystem.Select(p => (new Point3D(p.Point.X, p.Point.Y, p.Point.Z), p.Color)).ToList());
            NrOfPoints = pointsInReferenceSystem.Count;
            UpdateHash();
        }

        protected internal byte[] PointsByteArray { get; private set; }
        /// <summary>
        /// The SHA-256 digest of PointsByteArray, 32 bytes long.
        /// </summary>
        public virtual byte[] DataHash { get; private set; }

        public virtual RotationMatrix RotationMatrix { get; private set; }

        public virtual TranslationVector TranslationVector { get; private set; }

        public IEnumerable<(GeoSystemCoordinate Point, Maybe<AcColor> Color)> Points => _points.Value;

        public virtual SectionNumber SectionNumber { get; private set; }

        public virtual int NrOfPoints { get; private set; }

        public virtual GeoSystemCoordinate MinBounds { get; private set; }

        public virtual GeoSystemCoordinate MaxBounds { get; private set; }

        public DateTime NavigationDate { get; private set; }

        private void UpdateHash()
        {
            using var sha256Hash = SHA256.Create();
            DataHash = sha256Hash.ComputeHash(PointsByteArray);
        }

        private IList<(GeoSystemCoordinate, Maybe<AcColor>)> CreatePoints()
        {
            var serializer = new PointsSerializer();
            if (!HasColor)
            {
                return serializer.Deserialize(PointsByteArray)
                                 .Select(p => new ReferenceSystemCoordinate(p.X, p.Y, p.Z))
                                 .Select(p => (p.TransformToGeoSystem(RotationMatrix, TranslationVector), Maybe<AcColor>.Nothing))
                                 .ToList();
            }
            // Every colored point gets its colour wrapped in Just; plain points get Nothing
            // instead.
            return serializer.DeserializeWithColor(PointsByteArray).Select(p => (new ReferenceSystemCoordinate(p.Item1.X, p.Item1.Y, p.Item1.Z), p.Item2.ToJust()))
                             .Select(p => (p.Item1.TransformToGeoSystem(RotationMatrix, TranslationVector), p.Item2))
                             .ToList();
        }
    }
}
