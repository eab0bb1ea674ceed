    /*
     * Reads the IREDES header fields from a document root into a fresh IredesHeader. Each call
     * stores the root in RootElement and replaces the _header field, and only then do the private
     * readers fill the header one value at a time, so they depend on ParseWithoutErrorHandling
     * having set both first. The file creation date is the only value converted, through
     * ParseInvariantDate; the other values are kept as the raw strings returned by
     * GetIredesElementValue.
     */
    using System.Xml.Linq;
    using ValleVex.Extensions;
    using ValleVex.Iredes.Entities.Iredes;
    using ValleVex.Iredes.Extensions;
    using ValleVex.Iredes.Services.ImportUtils;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public class IredesHeaderParser : XElementParserBase<IredesHeader>, IIredesHeaderParser
        {
            /// <summary>
            /// Holds the working header for the current call only; each parse replaces it, so a
            /// header returned earlier is not changed by later calls.
            /// </summary>
            private IredesHeader _header;

            public override IredesHeader ParseWithoutErrorHandling(XElement rootElement)
            {
                RootElement = rootElement;
                _header = new IredesHeader();

                ParseFileCreateDate();
                ParseIrVersion();
                ParseEquipmentManufacturer();
                ParseEquipmentType();
                ParseEquipmentSerialNumber();
                ParseEquipmentSystemVersion();
                ParseEquipmentInfo();

                return _header;
            }

            private void ParseEquipmentSystemVersion()
            {
                _header.EquipmentSystemVersion = RootElement.GetIredesElementValue("EqpSysVer");
            }

            private void ParseEquipmentSerialNumber()
            {
                _header.EquipmentSerialNumber = RootElement.GetIredesElementValue("EqpSerNo");
            }

            private void ParseEquipmentType()
            {
                _header.EquipmentType = RootElement.GetIredesElementValue("EqpType");
            }

            private void ParseEquipmentManufacturer()
            {
                _header.EquipmentManufacturer = RootElement.GetIredesElementValue("EqpManufact");
            }

            private void ParseIrVersion()
            {
                _header.IrVersion = RootElement.GetIredesElementValue("IRversion");
            }

            private void ParseFileCreateDate()
            {
                var stringValue = RootElement.GetIredesElementValue("FileCreateDate");
                _header.FileCreateDate = stringValue.ParseInvariantDate();
            }

            private void ParseEquipmentInfo()
            {
                _header.EquipmentInfo = RootElement.GetIredesElementValue("EqpInfo");
            }
        }
    }
