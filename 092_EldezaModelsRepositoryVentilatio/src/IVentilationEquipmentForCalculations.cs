using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Фасад вентиляционного оборудования, участвующего в расчёте вентиляционной системы.
    /// </summary>
    public interface IVentilationEquipmentForCalculations : IPredefinedFamilyFacade
    {
    }
}
