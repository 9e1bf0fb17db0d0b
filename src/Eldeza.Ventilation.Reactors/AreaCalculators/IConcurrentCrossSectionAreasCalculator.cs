using Eldeza.Bim.Descriptions;
using Eldeza.HVAC.ValueObjects;
using Eldeza.Ventilation.Descriptions;

namespace Eldeza.Ventilation.Reactors.AreaCalculators;

/// <summary>
/// Вычислитель сечений оборудования в точках подключения, в которых к нему присоединена сеть.
/// </summary>
internal interface IConcurrentCrossSectionAreasCalculator
{
    /// <summary>
    /// Сечения точек подключения оборудования экземпляра, совпадающих с точками подключения изделия.
    /// </summary>
    IReadOnlyList<TaggedCrossSectionArea> CalculateAreas(IInstanceWithTransformedVentilationEquipment instance,
        IReadOnlyCollection<IGlobalInstanceWithConnectionDescription> connections);
}
