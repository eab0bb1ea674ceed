/*
 * Classifies an equipment type string by case-insensitive prefix: text starting with "ADS" or "Pit
 * Viper" counts as Pit Viper, and text starting with "Roc" counts as Roc, so "ROC D65" passes
 * IsRoc.
 */
using System;
using System.Linq;

namespace ValleVex.Iredes.Services
{
    public class EquipmentTypeIndicator : IEquipmentTypeIndicator
    {
        private readonly string[] _pitViperEquipmentTypeIndicators = { "ADS", "Pit Viper" };
        private readonly string[] _rocEquipmentTypeIndicators = { "Roc" };

        public bool IsPitViper(string equipmentType)
        {
            return _pitViperEquipmentTypeIndicators.Any(x => equipmentType.StartsWith(x, StringComparison.OrdinalIgnoreCase));
        }

        public bool IsRoc(string equipmentType)
        {
            return _rocEquipmentTypeIndicators.Any(x => equipmentType.StartsWith(x, StringComparison.OrdinalIgnoreCase));
        }
    }
}
