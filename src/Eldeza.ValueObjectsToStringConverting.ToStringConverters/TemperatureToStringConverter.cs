/*
 * Converts the kelvin value to degrees Celsius and appends a fixed "°C" that is not localized. For
 * example, 293.15 K prints "20 °C", and values below freezing keep their minus sign.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TemperatureToStringConverter
    : ToStringConverter<Temperature>
{
    protected override string ConvertInner(Temperature temperature)
        => $"{temperature.Kelvin.ValueInCelsius().ToString("0.###;-0.###;0")} °C";
}
