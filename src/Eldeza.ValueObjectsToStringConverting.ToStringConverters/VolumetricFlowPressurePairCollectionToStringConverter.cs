/*
 * Lists volumetric flow and pressure pairs as localized entries separated by ", ". Each entry
 * combines the pressure in pascals and the flow converted to cubic meters per hour, with their
 * unit labels.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VolumetricFlowPressurePairCollectionToStringConverter
    : ToStringConverter<IReadOnlyList<VolumetricFlowPressurePair>>
{
    protected override string ConvertInner(IReadOnlyList<VolumetricFlowPressurePair> volumetricFlowPressureCollection)
    {
        Guard.ThrowIf.Argument.IsNull(volumetricFlowPressureCollection, nameof(volumetricFlowPressureCollection));

        // The template receives the pressure, the pascal label, the flow and the flow label, in
        // that order. An empty list yields an empty string.
        return string.Join(", ", volumetricFlowPressureCollection.Select(pair
            => Strings.VolumetricFlowPressurePairValue(
                Format(pair.Pressure),
                Strings.Pa,
                Format(pair.VolumetricFlow),
                Strings.CubicMeterPerHour
            ))
        );
    }

    /// <summary>
    /// Flow is stored per second but shown per hour. For example, 0.01 m³/s times 3600 is 36 m³/h,
    /// which prints "36".
    /// </summary>
    private static string Format(VolumetricFlow volumetricFlow)
        => volumetricFlow.CubicMeterPerSecond.ValueInCubicMeterPerHour().ToString("0.###;-0.###;0");

    private static string Format(Pressure pressure)
        => pressure.Pascal.ValueInPascal().ToString("0.###;-0.###;0");
}
