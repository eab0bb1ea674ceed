/*
 * Parser contracts for event-log XML: one turns an element into an ECM fault, another into an
 * optional event, plus the event-time tag name.
 */
using System.Xml.Linq;
using ValleVex.Iredes.Entities.Iredes;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public interface IIredesPitViperEcmFaultXElementParser
    {
        IredesEcmFault Parse(XElement element);
    }

    public interface IIredesXElementParser
    {
        Maybe<IredesEvent> Parse(XElement element);
    }

    public interface IIredesEventLogFormat
    {
        string EventTimeElementTagName { get; }
    }
}
