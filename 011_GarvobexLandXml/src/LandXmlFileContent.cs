/*
 * Immutable result of a successful file parse: the terrain model, paired with the unit translation
 * factor used to scale its lines.
 */
namespace Garvobex.LandXml
{
    public class LandXmlFileContent
    {
        public LandXmlFileContent(LandXmlTerrainModel landXmlTerrainModel, double unitTranslationFactor)
        {
            LandXmlTerrainModel = landXmlTerrainModel;
            UnitTranslationFactor = unitTranslationFactor;
        }

        public LandXmlTerrainModel LandXmlTerrainModel { get; }
        public double UnitTranslationFactor { get; }
    }
}
