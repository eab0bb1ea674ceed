/*
 * Builds an IredesDrillPlan from the root element of a drill plan XML document.
 * ParseWithoutErrorHandling may first rewrite the root when its namespace declarations have one
 * particular swapped form. It then fills a new plan step by step through private methods, which
 * all read the shared RootElement and write the shared _drillPlan field. The header, the position
 * data and each hole are handed to the injected parsers, while plan fields and geofence lines are
 * read here. The translation vector can be derived from the parsed holes, so the order of the
 * steps matters.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using ValleVex.AcMath;
using ValleVex.Extensions;
using ValleVex.Iredes.Entities;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesParsing;

namespace ValleVex.Iredes.Services.DrillPlanImport
{
    public class DrillPlanParser : XElementParserBase<IredesDrillPlan>, IDrillPlanParser
    {
        /// <summary>
        /// Per-call state: replaced at the start of each parse and used by every step, so one
        /// instance must parse only one document at a time.
        /// </summary>
        private IredesDrillPlan _drillPlan;

        private readonly IIredesHeaderParser _headerParser;
        private readonly IPositionDataParser _positionDataParser;
        private readonly IIredesDrillPlanHoleParser _holeParser;

        public DrillPlanParser(IIredesHeaderParser headerParser, IPositionDataParser positionDataParser, IIredesDrillPlanHoleParser holeParser)
        {
            _headerParser = headerParser;
            _positionDataParser = positionDataParser;
            _holeParser = holeParser;
        }

        public override IredesDrillPlan ParseWithoutErrorHandling(XElement rootElement)
        {
            RootElement = rootElement;
            // Runs before any lookup, so every later step reads the possibly rewritten root.
            ApplyTransformations();

            _drillPlan = new IredesDrillPlan();
            ParseCommonHeader();
            ParseDrillPlanHeader();
            ParseOptionData();
            // Must come before the translation vector step, because it replaces the whole
            // PositionData object and would discard a vector set earlier.
            ParsePositionData();
            ParseHoles();
            // Depends on the holes from the previous step. With no holes, the vector set by the
            // position data parser is kept.
            SetupTranslationVectorToInternal();
            ParseGeofence();

            return _drillPlan;
        }

        /// <summary>
        /// Acts on one input shape only: a DRPPlan root in the Iredes default namespace, whose IR
        /// prefix declaration holds the Iredes namespace immediately followed by the DrillRig one.
        /// Any other root is left unchanged.
        /// </summary>
        private void ApplyTransformations()
        {
            if (RootElement == null)
                return;

            if (RootElement.Name.LocalName != "DRPPlan" || RootElement.Name.NamespaceName != "http://www.iredes.org/xml")
                return;

            var iredesNamespaceDeclaration = RootElement.Attributes()
                .SingleOrDefault(attr => attr.IsNamespaceDeclaration && attr.Name.LocalName == "IR");

            if (iredesNamespaceDeclaration == null)
                return;

            if (!iredesNamespaceDeclaration.Value.StartsWith("http://www.iredes.org/xmlhttp://www.iredes.org/xml/DrillRig", StringComparison.Ordinal))
                return;

            var xmlContent = RootElement.ToString();
            // Makes DrillRig the default namespace and binds IR to the bare Iredes namespace. The
            // new IR value ends with its closing quote, and whatever trailed the old value is left
            // behind it.
            xmlContent = xmlContent.Replace(
                "xmlns=\"http://www.iredes.org/xml\" xmlns:IR=\"http://www.iredes.org/xmlhttp://www.iredes.org/xml/DrillRig",
                "xmlns=\"http://www.iredes.org/xml/DrillRig\" xmlns:IR=\"http://www.iredes.org/xml\"");

            // The first value ending in the bare Iredes namespace is now the new IR value, so
            // begin is just past its closing quote. End is the next quote, which is the old
            // closing quote of the IR value.
            var begin = xmlContent.IndexOf(".org/xml\"", StringComparison.Ordinal) + ".org/xml\"".Length;
            var end = xmlContent.IndexOf("\"", begin, StringComparison.Ordinal);
            // Cutting from begin through end drops any leftover tail of the old value along with
            // its quote. If nothing trailed, only the stray quote is removed.
            xmlContent = xmlContent.Substring(0, begin) + xmlContent.Substring(end + 1);

            // Reparsing puts elements into the new namespaces, and all later lookups depend on
            // that.
            RootElement = XDocument.Parse(xmlContent).Root;
        }

        private void ParseOptionData()
        {
            // OptionData is accepted in either namespace, with Iredes checked first, but its
            // children are always read in the DrillRig namespace.
            var optionDataElement = RootElement.GetElement(IredesNamespaces.Iredes, "OptionData") ??
                                    RootElement.GetElement(IredesNamespaces.DrillRig, "OptionData");

            if (optionDataElement == null)
                return;

            _drillPlan.StartDate = optionDataElement.GetDrillRigChildElementValue("StartDate").ParseInvariantNullableDate();
            _drillPlan.StopDate = optionDataElement.GetDrillRigChildElementValue("StopDate").ParseInvariantNullableDate();
            _drillPlan.Area = optionDataElement.GetDrillRigChildElementValue("Area").ParseInvariantDouble();
            _drillPlan.CubicMass = optionDataElement.GetDrillRigChildElementValue("CubicMass").ParseInvariantDouble();
            _drillPlan.Tons = optionDataElement.GetDrillRigChildElementValue("Tons").ParseInvariantDouble();
            _drillPlan.AverageFaceHeight = optionDataElement.GetDrillRigChildElementValue("AvgFaceHeight").ParseInvariantDouble();
            _drillPlan.Done = optionDataElement.GetDrillRigChildElementValue("Done").ParseBool();
            _drillPlan.FirstRowBurden = optionDataElement.GetDrillRigChildElementValue("FirstRowBurden").ParseInvariantDouble();
            _drillPlan.SecondToNthRowBurden = optionDataElement.GetDrillRigChildElementValue("SecondToNthRowBurden").ParseInvariantDouble();
            _drillPlan.Spacing = optionDataElement.GetDrillRigChildElementValue("Spacing").ParseInvariantDouble();
        }

        private void ParseHoles()
        {
            var drillPlanElement = RootElement.GetElement(IredesNamespaces.DrillRig, "DrillPlan");

            if (drillPlanElement == null)
                return;

            // Holes are added in the order they are enumerated, and each one is built by the
            // injected hole parser.
            foreach (var holeElement in drillPlanElement.GetDrillRigChildElements("Hole"))
            {
                var hole = _holeParser.Parse(holeElement);
                _drillPlan.AddHole(hole);
            }
        }

        private void SetupTranslationVectorToInternal()
        {
            // Skipped for the DrillPlan coordinate system, which keeps the vector set by the
            // position data parser.
            if (_drillPlan.PositionData.IsDrillPlanCoordinateSystem() == false)
            {
                // Picks the hole whose name sorts first as text, not as a number: of "10" and "9"
                // it takes "10". That hole's negated start point becomes the vector.
                var lowestHole = _drillPlan.Holes.OrderBy(x => x.HoleName).FirstOrDefault();
                if (lowestHole != null)
                {
                    _drillPlan.PositionData.ExternalTranslationVectorToOrigin = -lowestHole.StartPoint;
                }
            }
        }

        private void ParsePositionData()
        {
            var element = RootElement.GetDrillRigElement(nameof(IredesDrillPlan.PositionData));
            // The lookup result is passed on as it is, including null when the element is missing.
            _drillPlan.PositionData = _positionDataParser.ParseWithoutErrorHandling(element);
        }

        private void ParseCommonHeader()
        {
            XElement genHeadElement = RootElement.GetIredesElement("GenHead");
            // Replaces the default header made by the IredesDrillPlan constructor with the header
            // parser's result.
            _drillPlan.Header = _headerParser.ParseWithoutErrorHandling(genHeadElement);
        }

        private void ParseDrillPlanHeader()
        {
            _drillPlan.PlanId = RootElement.GetIredesElementValue(nameof(IredesDrillPlan.PlanId));
            _drillPlan.Name = RootElement.GetIredesElementValue("PlanName");
            // Missing elements give empty strings here, so a missing PlanName falls back to
            // PlanId, which may itself be empty.
            if (string.IsNullOrWhiteSpace(_drillPlan.Name))
                _drillPlan.Name = _drillPlan.PlanId;
            _drillPlan.Comment = RootElement.GetIredesElementValue(nameof(IredesDrillPlan.Comment));
            _drillPlan.SiteName = RootElement.GetIredesElementValue("Project");
            _drillPlan.WorkOrderName = RootElement.GetIredesElementValue("WorkOrder");
        }

        private void ParseGeofence()
        {
            // Geofence lines come from a DrillRig LineTable, but each line's id and points are
            // read in the Iredes namespace.
            var lineTableElement = RootElement.GetElement(IredesNamespaces.DrillRig, "LineTable");

            if (lineTableElement == null)
                return;

            foreach (var lineSegmentElement in lineTableElement.GetDrillRigChildElements("Line"))
            {
                var lineSegment = ConvertGeofenceLineSegment(lineSegmentElement);
                _drillPlan.AddGeofenceLineSegment(lineSegment);
            }
        }

        private static IredesGeofenceLineSegment ConvertGeofenceLineSegment(XElement lineSegmentElement)
        {
            var lineSegmentId = lineSegmentElement.GetIredesElementValue("LineSegId").ParseIntInvariant();
            var startPoint = ParseAcPoint(lineSegmentElement.GetIredesElement("StartPoint"));
            var endPoint = ParseAcPoint(lineSegmentElement.GetIredesElement("EndPoint"));

            return new IredesGeofenceLineSegment(lineSegmentId, startPoint, endPoint);
        }

        /// <summary>
        /// Reads only X and Y, from Iredes children, and builds a two-argument point, so any PointZ
        /// in a geofence line is ignored.
        /// </summary>
        private static AcPoint ParseAcPoint(XElement pointElement)
        {
            var pointXString = pointElement.GetIredesElementValue("PointX");
            var x = pointXString.ParseInvariantDouble();

            var pointYString = pointElement.GetIredesElementValue("PointY");
            var y = pointYString.ParseInvariantDouble();

            return new AcPoint(x, y);
        }
    }
}
