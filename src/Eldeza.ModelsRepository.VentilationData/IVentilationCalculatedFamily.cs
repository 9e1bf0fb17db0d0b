using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Фасад семейства, значения которого получает расчёт вентиляционной системы.
    /// </summary>
    public interface IVentilationCalculatedFamily : IPredefinedFamilyFacade
    {
    }
}
