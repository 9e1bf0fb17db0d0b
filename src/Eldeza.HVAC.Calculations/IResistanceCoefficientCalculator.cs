using Eldeza.ConnectionTree;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Калькулятор коэффициента местного сопротивления элементов семейства <typeparamref name="TFacade"/>.
/// </summary>
public interface IResistanceCoefficientCalculator<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
    /// <summary>
    /// Пытается рассчитать коэффициент местного сопротивления элемента при проходе от его начальной точки к конечной.
    /// </summary>
    /// <param name="item">Элемент дерева подключений с направлением прохода.</param>
    /// <param name="parameters">Параметры воздуха на участке элемента.</param>
    /// <param name="neighborParameters">Параметры воздуха соседних элементов по тегам точек подключения.</param>
    /// <param name="resistanceCoefficient">Коэффициент местного сопротивления.</param>
    /// <returns>True, если расчёт выполнен.</returns>
    bool TryCalculate(DirectedConnectionTreeItem item,
                      VentilationSegmentParameters parameters,
                      IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
                      out double resistanceCoefficient);
}
