    /*
     * Reads the bearing, the coordinate system name and the handedness from a document root into a
     * new PositionData on each call.
     */
    using System.Xml.Linq;
    using ValleVex.Extensions;
    using ValleVex.Iredes.Entities;
    using ValleVex.Iredes.Extensions;
    using ValleVex.Iredes.Services.ImportUtils;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public class PositionDataParser : XElementParserBase<PositionData>, IPositionDataParser
        {
            private PositionData _positionData;

            public override PositionData ParseWithoutErrorHandling(XElement rootElement)
            {
                _positionData = new PositionData();
                RootElement = rootElement;

                // The bearing is read with the drill-rig lookup, while the other two values use
                // the IREDES lookup.
                _positionData.Bearing = RootElement.GetDrillRigElementValue("Bearing").ParseInvariantDouble();
                _positionData.CoordinateSystemName = RootElement.GetIredesElementValue("CoordSysName");
                // Only the exact text "L" selects LeftHanded; any other value, such as "R", "l" or
                // null, falls to RightHanded.
                _positionData.CoordinateSystemOrientation =
                    RootElement.GetIredesElementValue("CsysType") == "L"
                    ? CoordinateSystemOrientation.LeftHanded
                    : CoordinateSystemOrientation.RightHanded;

                return _positionData;
            }
        }
    }
