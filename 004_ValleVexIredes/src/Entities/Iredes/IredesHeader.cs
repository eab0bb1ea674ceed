/*
 * Carries the general header fields of a document. The constructor presets the version and
 * manufacturer strings to fixed defaults, so both are non-null on a new header while every other
 * field starts as null.
 */
using System;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesHeader
    {
        public IredesHeader()
        {
            IrVersion = "V 1.0";
            EquipmentManufacturer = "Atlas Brabetra";
        }

        public string IrVersion { get; set; }

        public DateTime? FileCreateDate { get; set; }

        public string ProjectSignature { get; set; }

        public string ProjectComment { get; set; }

        public string EquipmentManufacturer { get; set; }

        public string EquipmentType { get; set; }

        public string EquipmentModel { get; set; }

        public string EquipmentSerialNumber { get; set; }

        public string EquipmentSystemVersion { get; set; }

        public string EquipmentInfo { get; set; }

        public string EquipmentName { get; set; }
    }
}
