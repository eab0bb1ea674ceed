/*
 * A drilled round for one section in reference-system coordinates, together with the rotation and
 * translation that place it in the geo system.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class DrilledRoundInReferenceSystem
    {
        public DrilledRoundInReferenceSystem(SectionNumber sectionNumber, IEnumerable<DrilledHole> holes, RotationMatrix rotationMatrix, TranslationVector translationVector)
        {
            Holes = holes;
            RotationMatrix = rotationMatrix;
            TranslationVector = translationVector;
            SectionNumber = sectionNumber;
        }

        public SectionNumber SectionNumber { get; }

        public IEnumerable<DrilledHole> Holes { get; }

        public RotationMatrix RotationMatrix { get; }

        public TranslationVector TranslationVector { get; }

        /// <summary>
        /// Transforms both endpoints of each hole with the same rotation and translation and
        /// converts the bit diameter from millimetres to metres, e.g. 48 gives 0.048. The result is
        /// lazy, so this work reruns each time its Holes are enumerated.
        /// </summary>
        public DrilledRoundInGeoSystem ToGeoSystem()
        {
            return new DrilledRoundInGeoSystem(Holes.Select(h =>
                new DrilledHoleInGeoSystem(
                    h.StartPoint.TransformToGeoSystem(RotationMatrix, TranslationVector),
                    h.EndPoint.TransformToGeoSystem(RotationMatrix, TranslationVector),
                    h.DrillBitDiameterInMillimeter * 0.001, h.Category)));
        }
    }
}
