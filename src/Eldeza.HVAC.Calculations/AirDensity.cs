using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Плотность сухого воздуха при нормальном атмосферном давлении.
/// </summary>
internal static class AirDensity
{
    /// <summary>
    /// Нормальное атмосферное давление, Па.
    /// </summary>
    private const double AtmosphericPressure = 101325;

    /// <summary>
    /// Газовая постоянная сухого воздуха, Дж/(кг·К).
    /// </summary>
    private const double GasConstant = 287.05;

    /// <summary>
    /// Плотность воздуха p/(RT), кг/м³; false при абсолютном нуле температуры.
    /// </summary>
    internal static bool TryCalculate(Temperature temperature, out double density)
    {
        double kelvin = temperature.Kelvin.Value;
        if (kelvin <= 0)
        {
            density = 0;
            return false;
        }

        density = AtmosphericPressure / (GasConstant * kelvin);
        return true;
    }
}
