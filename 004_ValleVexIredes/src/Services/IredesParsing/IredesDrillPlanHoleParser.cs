    /*
     * Adds the drill-plan-only hole status after the shared base parser has read the common hole
     * fields, mapping the ExtendedHoleStatus text to a PlannedHoleStatus.
     */
    using System.Collections.Generic;
    using System.Xml.Linq;
    using ValleVex.Extensions;
    using ValleVex.Iredes.Entities;
    using ValleVex.Iredes.Entities.Iredes;
    using ValleVex.Iredes.Extensions;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public class IredesDrillPlanHoleParser : IredesHoleParserBase<IredesDrillPlanHole>, IIredesDrillPlanHoleParser
        {
            protected override void ParseSpecializedProperties(XElement holeElement, IredesDrillPlanHole hole)
            {
                ParseHoleStatus(holeElement, hole);
            }

            /// <summary>
            /// If the ExtendedHoleStatus lookup returns null, HoleStatus keeps whatever value the
            /// new hole started with rather than being set to Undefined.
            /// </summary>
            private void ParseHoleStatus(XElement holeElement, IredesDrillPlanHole hole)
            {
                var holeStatusElement = holeElement.GetDrillRigElement("ExtendedHoleStatus");
                if (holeStatusElement == null)
                {
                    return;
                }

                hole.HoleStatus = ParseHoleStatus(holeStatusElement.Value);
            }

            /// <summary>
            /// The lookup is an exact, case-sensitive match against the table: "Drilled" gives
            /// Drilled, while "drilled" or any other text gives Undefined.
            /// </summary>
            private PlannedHoleStatus ParseHoleStatus(string value)
            {
                if (_holeStatuses.ContainsKey(value))
                {
                    return _holeStatuses[value];
                }

                return PlannedHoleStatus.Undefined;
            }

            private readonly IDictionary<string, PlannedHoleStatus> _holeStatuses = new Dictionary<string, PlannedHoleStatus>
            {
                {"Undrilled", PlannedHoleStatus.Undrilled},
                {"Drilled", PlannedHoleStatus.Drilled},
                {"Redrilled", PlannedHoleStatus.Redrilled},
                {"Charged", PlannedHoleStatus.Charged}
            };
        }
    }
