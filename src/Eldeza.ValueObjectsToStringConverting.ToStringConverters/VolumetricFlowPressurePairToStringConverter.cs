using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ValueObjectsFormat.Resources;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class VolumetricFlowPressurePairToStringConverter
    : ToStringConverter<VolumetricFlowPressurePair>
{
    /// <summary>
    /// One pair as the collection converter shows each of its pairs: pressure, then the flow in m³/h.
    /// </summary>
    protected override string ConvertInner(VolumetricFlowPressurePair pair)
    {
        Guard.ThrowIf.Argument.IsNull(pair);

        return Strings.VolumetricFlowPressurePairValue(
            pair.Pressure.Pascal.ValueInPascal().ToString("0.###;-0.###;0"),
            Strings.Pa,
            pair.VolumetricFlow.CubicMeterPerSecond.ValueInCubicMeterPerHour().ToString("0.###;-0.###;0"),
            Strings.CubicMeterPerHour);
    }
}
