using Eldeza.ConnectionTree;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Основа калькуляторов потерь давления в элементах семейства <typeparamref name="TFacade"/>.
/// </summary>
public abstract class PressureLossCalculator<TFacade> : IPressureLossCalculator
    where TFacade : class, IPredefinedFamilyFacade
{
    /// <inheritdoc />
    public Type FamilyFacadeType => typeof(TFacade);

    /// <inheritdoc />
    public abstract bool TryCalculatePressureLoss(DirectedConnectionTreeItem item,
                                                  VentilationSegmentParameters parameters,
                                                  IReadOnlyDictionary<ConnectionPointTag, NeighborElementParameters> neighborParameters,
                                                  Temperature temperature,
                                                  out Pascal pressureLoss);

    /// <summary>
    /// Потери давления на местном сопротивлении: коэффициент, умноженный на динамическое давление воздуха ρv²/2.
    /// </summary>
    /// <param name="resistanceCoefficient">Коэффициент местного сопротивления.</param>
    /// <param name="airSpeed">Скорость воздуха.</param>
    /// <param name="temperature">Температура воздуха, от которой зависит его плотность.</param>
    /// <param name="pressureLoss">Потери давления; ноль, если плотность воздуха не определена.</param>
    /// <returns>True, если расчёт выполнен.</returns>
    protected bool TryCalculatePressureLoss(double resistanceCoefficient, Speed airSpeed, Temperature temperature, out Pascal pressureLoss)
    {
        if (!AirDensity.TryCalculate(temperature, out double density))
        {
            pressureLoss = Pascal.Zero;
            return false;
        }

        double speed = airSpeed.MeterPerSecond.Value;
        pressureLoss = new Pascal(resistanceCoefficient * density * speed * speed / 2);
        return true;
    }
}
