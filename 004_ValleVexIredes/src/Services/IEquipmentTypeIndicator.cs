/*
 * Classifies an equipment-type string through two separate yes/no checks.
 */
namespace ValleVex.Iredes.Services
{
    public interface IEquipmentTypeIndicator
    {
        bool IsPitViper(string equipmentType);
        bool IsRoc(string equipmentType);
    }
}
