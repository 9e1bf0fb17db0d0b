using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Фасад вентиляционного оборудования, участвующего в расчёте вентиляционной системы: a drawn family placed by its
    /// own transformation (Eldeza.Ventilation.CommandHandlers's creators place each kind, Eldeza.CadVentilationView draws each at it), and a piece of equipment whose
    /// product a joint elements selection profile selects by its facade (Eldeza.JointElementsSelectionProfile).
    /// </summary>
    public interface IVentilationEquipmentForCalculations : ISpaceDrawable, IEquipment
    {
    }
}
