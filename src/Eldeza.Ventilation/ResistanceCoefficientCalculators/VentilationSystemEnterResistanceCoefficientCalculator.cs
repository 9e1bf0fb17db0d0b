using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

/// <summary>Предоставляет функционал для вычисления коэффициента местного сопротивления входа системы вентиляции</summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationSystemEnterResistanceCoefficientCalculator : ResistanceCoefficientCalculatorBase<ISystemEnterVentilationEquipment>
{
    /// <summary>Пытается рассчитать коэффициент местного сопротивления для указанной оболочки объекта связанного дерева элементов</summary>
    /// <param name="item">Оболочка объекта связанного дерева элементов, для которого требуется вычислить коэффициент местного сопротивления</param>
    /// <param name="startPoint">Стартовый узел связи, через который вычисление было проведено к указанной оболочке</param>
    /// <param name="endPoint">Конечный узел связи, от которой вычисление было проведено к указанной оболочке</param>
    /// <param name="parameters">Параметры воздуха на участке, содержащем указанный объект</param>
    /// <param name="resistanceCoefficient">Вычисленный коэффициент местного сопротивления</param>
    /// <param name="neighborParameters">Параметры воздуха соседних элементов</param>
    /// <returns>True, если расчет был успешно выполнен, иначе - false</returns>
    protected override bool TryCalculate(ISystemEnterVentilationEquipment item, ConnectionPointTag startPoint, ConnectionPointTag endPoint, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        // System inlets are treated as lossless. The result is always zero and the call always
        // succeeds, whatever the item, points or air parameters are.
        resistanceCoefficient = 0;
        return true;
    }
}
