using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Фасад вентиляционного оборудования, участвующего в расчёте вентиляционной системы: a drawn family placed by its
    /// own transformation (089's creators place each kind, 148 draws each at it), and a piece of equipment whose
    /// product a joint elements selection profile selects by its facade (119).
    /// </summary>
    public interface IVentilationEquipmentForCalculations : ISpaceDrawable, IEquipment
    {
    }
}
