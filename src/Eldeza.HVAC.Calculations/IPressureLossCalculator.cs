using Eldeza.ConnectionTree;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Калькулятор потерь давления в элементах одного семейства вентиляционного оборудования.
/// </summary>
public interface IPressureLossCalculator
{
    /// <summary>
    /// Тип фасада семейства, элементы которого считает калькулятор.
    /// </summary>
    Type FamilyFacadeType { get; }

    /// <summary>
    /// Пытается рассчитать потери давления при проходе воздуха через элемент от его начальной точки к конечной.
    /// </summary>
    /// <param name="item">Элемент дерева подключений с направлением прохода.</param>
    /// <param name="parameters">Параметры воздуха на участке элемента.</param>
    /// <param name="neighborParameters">Параметры воздуха соседних элементов по тегам точек подключения.</param>
    /// <param name="temperature">Температура воздуха.</param>
    /// <param name="pressureLoss">Потери давления; ноль, если рассчитать не удалось.</param>
    /// <returns>True, если расчёт выполнен.</returns>
    bool TryCalculatePressureLoss(DirectedConnectionTreeItem item,
                                  VentilationSegmentParameters parameters,
                                  IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
                                  Temperature temperature,
                                  out Pascal pressureLoss);
}
