using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.Calculations;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.VentilationData;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Ventilation.ResistanceCoefficientCalculators;

/// <summary>Предоставляет функционал для вычисления коэффициента местного сопротивления диффузора вентиляции</summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationDiffuserResistanceCoefficientCalculator : ResistanceCoefficientCalculatorBase<IDiffuserVentilationEquipment>
{
    /// <summary>Инициализирует новый экземпляр класса <see cref="VentilationDiffuserResistanceCoefficientCalculator"/></summary>
    /// <param name="parametersCalculator">Вычисление параметров воздуха для указанной температуры</param>
    public VentilationDiffuserResistanceCoefficientCalculator(IAirParametersCalculator parametersCalculator)
    {
        ThrowIf.Argument.IsNull(parametersCalculator, nameof(parametersCalculator));
        _parametersCalculator = parametersCalculator;
    }

    /// <summary>Пытается рассчитать коэффициент местного сопротивления для указанной оболочки объекта связанного дерева элементов</summary>
    /// <param name="facade">Оболочка объекта связанного дерева элементов, для которого требуется вычислить коэффициент местного сопротивления</param>
    /// <param name="startPoint">Стартовый узел связи, через который вычисление было проведено к указанной оболочке</param>
    /// <param name="endPoint">Конечный узел связи, от которой вычисление было проведено к указанной оболочке</param>
    /// <param name="parameters">Параметры воздуха на участке, содержащем указанный объект</param>
    /// <param name="resistanceCoefficient">Вычисленный коэффициент местного сопротивления</param>
    /// <param name="neighborParameters">Параметры воздуха соседних элементов</param>
    /// <returns>True, если расчет был успешно выполнен, иначе - false</returns>
    /// <exception cref="ArgumentNullException">Параметры <paramref name="facade"/> или <paramref name="parameters"/> являются пустыми</exception>
    protected override bool TryCalculate(IDiffuserVentilationEquipment facade, ConnectionPointTag startPoint, ConnectionPointTag endPoint, VentilationSegmentParameters parameters, IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters, out double resistanceCoefficient)
    {
        ThrowIf.Argument.IsNull(parameters, nameof(parameters));
        ThrowIf.Argument.IsNull(facade, nameof(facade));
        // For exhaust systems air enters at the start point; otherwise it enters at the end point.
        // The diameter at that entry end becomes the "first" diameter, so the two diameters below
        // are ordered along the airflow.
        ConnectionPointTag mainPointTag = parameters.SystemType == VentilationSystemType.Exhaust ? startPoint : endPoint;
        var firstEndEquivalentDiameter = mainPointTag == ConnectionPointTag.TrunkStartPoint ? facade.FirstEndEquivalentDiameter : facade.SecondEndEquivalentDiameter;
        var secondEndEquivalentDiameter = mainPointTag == ConnectionPointTag.TrunkStartPoint ? facade.SecondEndEquivalentDiameter : facade.FirstEndEquivalentDiameter;
        // If the outlet diameter is smaller than the inlet by more than the tolerance, the fitting
        // narrows and is rated as a confuser. Equal diameters within the tolerance fall through to
        // the diffuser branch.
        if (secondEndEquivalentDiameter.LessThan(firstEndEquivalentDiameter, Length.Epsilon))
            return TryCalculateConfuser(facade, firstEndEquivalentDiameter, secondEndEquivalentDiameter, parameters, out resistanceCoefficient);

        return TryCalculateDiffuser(facade, firstEndEquivalentDiameter, secondEndEquivalentDiameter, parameters, out resistanceCoefficient);
    }

    /// <summary>Пытается рассчитать коэффициент местного сопротивления для диффузора</summary>
    private bool TryCalculateDiffuser(IDiffuserVentilationEquipment facade, Length firstEndEquivalentDiameter, Length secondEndEquivalentDiameter, VentilationSegmentParameters parameters, out double resistanceCoefficient)
    {
        // The total is the friction part plus the taper part. A failure in either part returns
        // false with the coefficient set to its default.
        if (!TryCalculateFrictionLoss(facade, firstEndEquivalentDiameter, secondEndEquivalentDiameter, parameters, out var frictionLoss))
        {
            resistanceCoefficient = default;
            return false;
        }

        // A zero angle is rejected here as well as in the friction step, because the taper term
        // has no meaning for a straight piece.
        if (!TryCalculateAngle(facade, out var angle) || angle.Equals(Angle.Zero, Angle.Epsilon))
        {
            resistanceCoefficient = default;
            return false;
        }

        Length min = Length.Min(firstEndEquivalentDiameter, secondEndEquivalentDiameter);
        Length max = Length.Max(firstEndEquivalentDiameter, secondEndEquivalentDiameter);
        // Squaring the diameter ratio gives the area ratio, which is always at least 1 because max
        // is divided by min. Example: 200 mm and 400 mm give 4.
        var areaRatio = max * max / (min * min);
        // Example: 200 mm to 400 mm over 0.5 m gives an angle of about 22.6°. Then tan(11.3°) is
        // about 0.2, 0.2^1.25 is about 0.134, and (1 - 1/4)^2 is 0.5625, so the local loss is
        // about 0.241.
        var localLoss = 3.2 * Math.Pow(Angle.Tan(angle / 2.0), 1.25) * Math.Pow(1.0 - 1.0 / (double)areaRatio, 2.0);
        resistanceCoefficient = frictionLoss + localLoss;
        return true;
    }

    /// <summary>Пытается рассчитать коэффициент потерь на трение</summary>
    private bool TryCalculateFrictionLoss(IDiffuserVentilationEquipment facade, Length firstEndEquivalentDiameter, Length secondEndEquivalentDiameter, VentilationSegmentParameters parameters, out double frictionLossCoefficient)
    {
        // Min and max are taken again, so the friction term does not depend on which end is first.
        // The confuser branch relies on this.
        var min = Length.Min(firstEndEquivalentDiameter, secondEndEquivalentDiameter);
        var max = Length.Max(firstEndEquivalentDiameter, secondEndEquivalentDiameter);
        // The first argument is a fixed 1.5 mm length. The friction coefficient is taken at the
        // smaller diameter, where the air is fastest.
        if (!_parametersCalculator.TryCalculateFrictionCoefficient(Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(1.5)), min, parameters.AirSpeed, parameters.AirTemperature, out var frictionCoefficient))
        {
            frictionLossCoefficient = default;
            return false;
        }

        var areaRatio = max * max / (min * min);
        // A zero angle would make sin(angle / 2) zero and the division below infinite, so it is
        // rejected.
        if (!TryCalculateAngle(facade, out var angle) || angle.Equals(Angle.Zero, Angle.Epsilon))
        {
            frictionLossCoefficient = default;
            return false;
        }

        // Example: for an area ratio of 4 and an angle of 22.6°, (1 - 1/16) / (8 · sin 11.3°) is
        // about 0.6, so the result is about 0.6 times the friction coefficient.
        frictionLossCoefficient = frictionCoefficient / (8.0 * Angle.Sin(angle / 2.0)) * (1.0 - 1.0 / Math.Pow((double)areaRatio, 2.0));
        return true;
    }

    /// <summary>Пытается рассчитать коэффициент местного сопротивления для конфузора</summary>
    private bool TryCalculateConfuser(IDiffuserVentilationEquipment facade, Length firstEndEquivalentDiameter, Length secondEndEquivalentDiameter, VentilationSegmentParameters parameters, out double resistanceCoefficient)
    {
        // A narrowing transition is rated by the friction term alone, with no taper term added.
        return TryCalculateFrictionLoss(facade, firstEndEquivalentDiameter, secondEndEquivalentDiameter, parameters, out resistanceCoefficient);
    }

    /// <summary>Пытается определить угол диффузора</summary>
    private bool TryCalculateAngle(IDiffuserVentilationEquipment facade, out Angle angle)
    {
        // A zero length would mean dividing by zero in a / b, so the angle cannot be determined
        // and false is returned.
        if (facade.Length.Equals(Distance.Zero, Distance.Epsilon))
        {
            angle = Angle.Zero;
            return false;
        }

        // Half the absolute difference between the end diameters, whichever end is larger.
        var a = (facade.FirstEndEquivalentDiameter.GreaterThan(facade.SecondEndEquivalentDiameter, Length.Epsilon) ? (facade.FirstEndEquivalentDiameter - facade.SecondEndEquivalentDiameter) : (facade.SecondEndEquivalentDiameter - facade.FirstEndEquivalentDiameter)) / 2.0;
        var b = facade.Length.Meter;
        // Atan of the half-difference over the length gives the half-angle, so doubling it yields
        // the full taper angle. Example: 0.1 m over 0.5 m gives about 22.6°.
        angle = Angle.Atan(a / b) * 2.0;
        return true;
    }

    private readonly IAirParametersCalculator _parametersCalculator;
}
