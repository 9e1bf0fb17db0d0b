/*
 * Shows a volumetric flow converted from cubic meters per second to cubic meters per hour, rounded
 * to three decimals, with the localized unit. For example, 0.0125 m³/s prints "45".
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VolumetricFlowToStringConverter
    : ToStringConverter<VolumetricFlow>
{
    protected override string ConvertInner(VolumetricFlow volumetricFlow)
        => $"{volumetricFlow.CubicMeterPerSecond.ValueInCubicMeterPerHour().ToString("0.###;-0.###;0")} {Strings.CubicMeterPerHour}";
}
