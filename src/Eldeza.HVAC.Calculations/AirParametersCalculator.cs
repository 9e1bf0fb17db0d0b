using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.HVAC.Calculations;

/// <summary>
/// Расчёт параметров движения сухого воздуха при нормальном атмосферном давлении.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class AirParametersCalculator : IAirParametersCalculator
{
    /// <summary>
    /// Динамическая вязкость воздуха при <see cref="SutherlandReferenceTemperature"/>, Па·с.
    /// </summary>
    private const double SutherlandReferenceViscosity = 18.27e-6;

    /// <summary>
    /// Температура, при которой задана вязкость в формуле Сазерленда, К.
    /// </summary>
    private const double SutherlandReferenceTemperature = 291.15;

    /// <summary>
    /// Постоянная Сазерленда для воздуха, К.
    /// </summary>
    private const double SutherlandConstant = 120;

    /// <inheritdoc />
    public Speed CalculateSpeed(Area area, VolumetricFlow airConsumption) =>
        Speed.CreateOrThrow(airConsumption.CubicMeterPerSecond / area.SquareMeter);

    /// <inheritdoc />
    public bool TryCalculateArea(Speed speed, VolumetricFlow airConsumption, out Area? area)
    {
        if (speed.MeterPerSecond.Equals(MeterPerSecond.Zero, MeterPerSecond.Epsilon))
        {
            area = null;
            return false;
        }

        area = Area.TryCreate(airConsumption.CubicMeterPerSecond / speed.MeterPerSecond, out Area result) ? result : null;
        return area is not null;
    }

    /// <inheritdoc />
    public bool TryCalculateFrictionCoefficient(Length roughness, Length equivalentDiameter, Speed airSpeed, Temperature airTemperature,
        out double frictionCoefficient)
    {
        double diameter = equivalentDiameter.Meter.Value;
        double kelvin = airTemperature.Kelvin.Value;
        if (diameter <= 0 || !AirDensity.TryCalculate(airTemperature, out double density))
        {
            frictionCoefficient = 0;
            return false;
        }

        // Dynamic viscosity by Sutherland's law; the kinematic one divides it by the density.
        double viscosity = SutherlandReferenceViscosity * (SutherlandReferenceTemperature + SutherlandConstant) / (kelvin + SutherlandConstant)
                           * Math.Pow(kelvin / SutherlandReferenceTemperature, 1.5);
        double reynolds = airSpeed.MeterPerSecond.Value * diameter * density / viscosity;
        if (reynolds <= 0)
        {
            frictionCoefficient = 0;
            return false;
        }

        // Altshul: λ = 0.11 (K/d + 68/Re)^0.25.
        frictionCoefficient = 0.11 * Math.Pow(roughness.Meter.Value / diameter + 68 / reynolds, 0.25);
        return true;
    }
}
