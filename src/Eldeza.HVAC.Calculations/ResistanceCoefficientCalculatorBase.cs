using Eldeza.ConnectionTree;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Основа калькуляторов коэффициента местного сопротивления: берёт фасад элемента и теги его точек входа и выхода.
/// </summary>
public abstract class ResistanceCoefficientCalculatorBase<TFacade> : IResistanceCoefficientCalculator<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
    /// <inheritdoc />
    public bool TryCalculate(DirectedConnectionTreeItem item,
                             VentilationSegmentParameters parameters,
                             IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
                             out double resistanceCoefficient)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Only an element of this family passed between two tagged equipment points has a coefficient.
        if (item.ConnectionTreeItem.FamilyFacade is not TFacade facade
            || !item.StartPoint.TryGetTag(out ConnectionPointTag startPoint)
            || !item.EndPoint.TryGetTag(out ConnectionPointTag endPoint))
        {
            resistanceCoefficient = 0;
            return false;
        }

        return TryCalculate(facade, startPoint, endPoint, parameters, neighborParameters, out resistanceCoefficient);
    }

    /// <summary>
    /// Пытается рассчитать коэффициент местного сопротивления для фасада элемента.
    /// </summary>
    /// <param name="item">Фасад элемента.</param>
    /// <param name="startPoint">Тег точки, через которую воздух входит в элемент.</param>
    /// <param name="endPoint">Тег точки, через которую воздух выходит из элемента.</param>
    /// <param name="parameters">Параметры воздуха на участке элемента.</param>
    /// <param name="neighborParameters">Параметры воздуха соседних элементов.</param>
    /// <param name="resistanceCoefficient">Коэффициент местного сопротивления.</param>
    /// <returns>True, если расчёт выполнен; у семейства, не задающего своего расчёта, — false и нулевой коэффициент.</returns>
    protected virtual bool TryCalculate(TFacade item,
                                        ConnectionPointTag startPoint,
                                        ConnectionPointTag endPoint,
                                        VentilationSegmentParameters parameters,
                                        IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
                                        out double resistanceCoefficient)
    {
        // A family that adds no calculation of its own has no coefficient: the pressure loss calculators take that as no loss.
        resistanceCoefficient = 0;
        return false;
    }
}
