using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Расчёт параметров движения воздуха в воздуховоде.
/// </summary>
public interface IAirParametersCalculator
{
    /// <summary>
    /// Скорость воздуха с расходом <paramref name="airConsumption"/> в сечении площадью <paramref name="area"/>.
    /// </summary>
    Speed CalculateSpeed(Area area, VolumetricFlow airConsumption);

    /// <summary>
    /// Пытается рассчитать площадь сечения, в котором воздух с расходом <paramref name="airConsumption"/> идёт со скоростью <paramref name="speed"/>.
    /// </summary>
    /// <returns>False (и null), если скорость нулевая.</returns>
    bool TryCalculateArea(Speed speed, VolumetricFlow airConsumption, out Area? area);

    /// <summary>
    /// Пытается рассчитать коэффициент трения воздуховода по формуле Альтшуля.
    /// </summary>
    /// <param name="roughness">Абсолютная шероховатость стенок.</param>
    /// <param name="equivalentDiameter">Эквивалентный диаметр сечения.</param>
    /// <param name="airSpeed">Скорость воздуха.</param>
    /// <param name="airTemperature">Температура воздуха.</param>
    /// <param name="frictionCoefficient">Коэффициент трения.</param>
    /// <returns>False, если число Рейнольдса не определено или равно нулю.</returns>
    bool TryCalculateFrictionCoefficient(Length roughness, Length equivalentDiameter, Speed airSpeed, Temperature airTemperature,
        out double frictionCoefficient);
}
