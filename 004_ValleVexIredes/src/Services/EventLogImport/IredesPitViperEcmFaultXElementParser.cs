/*
 * Reads the ECMFault child of an event element into an IredesEcmFault, taking its State, SPN and
 * FMI values and parsing SPN and FMI as integers.
 */
using System;
using System.Xml.Linq;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class IredesPitViperEcmFaultXElementParser : IIredesPitViperEcmFaultXElementParser
    {
        public IredesEcmFault Parse(XElement element)
        {
            var iredesEcmFault = new IredesEcmFault();

            var ecmFaultElement = element.GetDrillRigChildElement("ECMFault");

            iredesEcmFault.EventState = ParseIredesEventState(ecmFaultElement);
            iredesEcmFault.Spn = GetSpnChild(ecmFaultElement).ParseIntInvariant();
            // FMI has no misspelling fallback and is read only from the FMI element.
            iredesEcmFault.Fmi = ecmFaultElement.GetDrillRigChildElementValue("FMI").ParseIntInvariant();

            return iredesEcmFault;
        }

        /// Get the SPN value from the XML file with prioritization on the correctly spelled element.
        /// The XML files from some rigs contain a misspelled SPN element:
        ///     "SPI" instead of "SPN"
        private static string GetSpnChild(XElement ecmFaultElement)
        {
            // The SPN element wins when both are present; if neither lookup yields a value, Fold
            // throws NotSupportedException and the whole fault parse fails.
            return GetSpnChildElementValue(ecmFaultElement)
                .IfNoValueThen(() => GetSpnChildElementValueWhenMisspelledAsSpi(ecmFaultElement))
                .Fold(
                    v => v,
                    () => throw new NotSupportedException());
        }

        private static Maybe<string> GetSpnChildElementValue(XElement ecmFaultElement)
        {
            return ecmFaultElement.GetDrillRigChildElementValue("SPN").ToMaybe();
        }

        private static Maybe<string> GetSpnChildElementValueWhenMisspelledAsSpi(XElement ecmFaultElement)
        {
            return ecmFaultElement.GetDrillRigChildElementValue("SPI").ToMaybe();
        }

        private static IredesEventState ParseIredesEventState(XElement iredesEventElement)
        {
            var iredesEventString = iredesEventElement.GetDrillRigChildElementValue("State");
            // The success flag is ignored, so a State text that matches no member yields
            // default(IredesEventState) rather than an error.
            Enum.TryParse(iredesEventString, out IredesEventState iredesEventState);
            return iredesEventState;
        }
    }
}
