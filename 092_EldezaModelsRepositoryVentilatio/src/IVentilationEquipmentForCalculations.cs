using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Фасад вентиляционного оборудования, участвующего в расчёте вентиляционной системы: a drawn family placed by its
    /// own transformation (089's creators place each kind, 148 draws each at it).
    /// </summary>
    public interface IVentilationEquipmentForCalculations : ISpaceDrawable
    {
    }
}
