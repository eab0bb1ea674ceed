/*
 * Represents a rigid transform as a 3×3 rotation matrix and a translation point. It has factories
 * for the identity and for putting a fixed axis permutation after a given rotation.
 * NavigationHelper applies it as rotation followed by translation.
 */
using ValleVex.AcMath;

namespace Garvobex.Um.Core.Navigation
{
    public class NavigationData
    {
        /// <summary>
        /// Builds a new instance on each access, so callers may change the returned fields without
        /// affecting later uses.
        /// </summary>
        public static NavigationData Identity => new NavigationData
        {
            RotationMatrix = AcMatrix.GetIdentityMatrix(3),
            TranslationVector = new AcPoint(0, 0, 0)
        };

        public AcPoint TranslationVector;
        public AcMatrix RotationMatrix;

        // This is the transformation matrix format for GEO.
        public AcMatrix Create4x4TransformationMatrix()
        {
            return AcMatrix.CombineRotationMatrixAndTranslationVector(RotationMatrix, TranslationVector);
        }

        public static NavigationData CreateWithAxisSwitchFromReferenceToGeoSystem(AcPoint translationVector)
        {
            return CreateWithAxisSwitchFromReferenceToGeoSystem(translationVector, AcMatrix.GetIdentityMatrix(3));
        }

        /// <summary>
        /// Multiplying a point by this gives geo (x, y, z) = reference (z, x, y). A new matrix is
        /// built on each access.
        /// </summary>
        public static AcMatrix FromReferenceToGeoAxisFlipMatrix =>
            new AcMatrix(new double[,]
            {
                {0, 0, 1},
                {1, 0, 0},
                {0, 1, 0}
            });

        public static NavigationData CreateWithAxisSwitchFromReferenceToGeoSystem(AcPoint translationVector, AcMatrix rotationMatrix)
        {
            return new NavigationData
            {
                RotationMatrix = FromReferenceToGeoAxisFlipMatrix * rotationMatrix,
                TranslationVector = translationVector
            };
        }
    }
}
