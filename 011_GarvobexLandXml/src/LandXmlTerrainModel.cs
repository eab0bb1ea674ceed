/*
 * Holds a file's parsed terrain: its surface models, the line models built from alignments and the
 * line models built from plan features.
 */
using System.Collections.Generic;

namespace Garvobex.LandXml
{
    public class LandXmlTerrainModel
    {
        public LandXmlTerrainModel(List<LandXmlSurfaceModel> surfaceModels, List<LandXmlLinesModel> alignmentLinesModels, List<LandXmlLinesModel> planFeatureLinesModels)
        {
            SurfaceModels = surfaceModels;
            AlignmentLinesModels = alignmentLinesModels;
            PlanFeatureLinesModels = planFeatureLinesModels;
        }

        /// <summary>
        /// The properties are typed as sequences, but they return the lists passed in, not copies.
        /// </summary>
        public IEnumerable<LandXmlSurfaceModel> SurfaceModels { get; }
        public IEnumerable<LandXmlLinesModel> AlignmentLinesModels { get; }
        public IEnumerable<LandXmlLinesModel> PlanFeatureLinesModels { get; }
    }
}
