    /*
     * Shared hole parsing for the IREDES hole types. Parse creates a new T, fills the fields
     * common to all holes from the hole element's children, and then calls
     * ParseSpecializedProperties so that a derived parser can add its own fields to the same
     * object. Derived parsers override only that hook, and because it runs last the common fields
     * are already set when it does. Hole type names are mapped through a fixed table, and blank or
     * unknown names are handled separately.
     */
    using System.Collections.Generic;
    using System.Xml.Linq;
    using ValleVex.Extensions;
    using ValleVex.Iredes.Entities;
    using ValleVex.Iredes.Entities.Iredes;
    using ValleVex.Iredes.Extensions;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public abstract class IredesHoleParserBase<T> : IIredesHoleParser<T>
            where T : IredesHole, new()
        {
            public T Parse(XElement holeElement)
            {
                // The new() constraint lets each call build its own hole, so parsed holes share no
                // object.
                var hole = new T();
                Parse(holeElement, hole);
                return hole;
            }

            private void Parse(XElement holeElement, T hole)
            {
                hole.HoleId = holeElement.GetDrillRigChildElementValue("HoleId");
                hole.HoleName = holeElement.GetDrillRigChildElementValue("HoleName");

                var startPointElement = holeElement.GetDrillRigChildElement("StartPoint");
                // Points are assigned only when the element exists; otherwise StartPoint and
                // EndPoint keep the values the new hole was created with.
                if (startPointElement != null)
                {
                    hole.StartPoint = startPointElement.ParsePoint();
                }

                var endPointElement = holeElement.GetDrillRigChildElement("EndPoint");
                if (endPointElement != null)
                {
                    hole.EndPoint = endPointElement.ParsePoint();
                }

                hole.TypeOfHole = ParseHoleType(holeElement.GetDrillRigChildElementValue("TypeOfHole"));
                // The parsed int is cast to ushort without a range check, so unless overflow
                // checking is enabled a value of 70000 wraps to 4464; the property's existing
                // value is passed as the second argument.
                hole.DrillBitDiameter =
                    (ushort) holeElement.GetDrillRigChildElementValue("DrillBitDia")
                        .TryParseIntInvariant((int) hole.DrillBitDiameter);
                
                hole.DrillBitType = holeElement.GetDrillRigChildElementValue("DrBitType").TryParseEnum(hole.DrillBitType);
                hole.MeasureWhileDrilling = holeElement.GetDrillRigChildElementValue("MwdOn").ParseBool(hole.MeasureWhileDrilling);
                hole.DrillBitChange = holeElement.GetDrillRigChildElementValue("BitChange").ParseInvariantDouble();

                ParseSpecializedProperties(holeElement, hole);
            }

            protected virtual void ParseSpecializedProperties(XElement holeElement, T hole)
            {
            }

            /// <summary>
            /// Null or blank text gives Undefined, a name found in the table gives its entry, and
            /// any other text, including a different casing such as "probe", gives Others.
            /// </summary>
            private HoleType ParseHoleType(string holeTypeName)
            {
                if (holeTypeName.IsNullOrWhiteSpace())
                {
                    return HoleType.Undefined;
                }

                return _holeTypes.ContainsKey(holeTypeName)
                    ? _holeTypes[holeTypeName]
                    : HoleType.Others;
            }

            private readonly IDictionary<string, HoleType> _holeTypes = new Dictionary<string, HoleType>
            {
                {"Undefined", HoleType.Undefined},
                {"Reference", HoleType.Reference},
                {"CutHole", HoleType.CutHole},
                {"ReamingHole", HoleType.ReamingHole},
                {"EasersHole", HoleType.EasersHole},
                {"BoltHole", HoleType.BoltHole},
                {"InjectionHole", HoleType.InjectionHole},
                {"SecondContour", HoleType.SecondContour},
                {"Bottom", HoleType.Bottom},
                {"Contour", HoleType.Contour},
                {"Casing", HoleType.Casing},
                {"Probe", HoleType.Probe},
                {"Grout", HoleType.Grout},
                {"Spiling", HoleType.Spiling},
                {"Cleaning", HoleType.Cleaning},
                {"Others", HoleType.Others},
                {"Production", HoleType.Production}
            };
        }
    }
