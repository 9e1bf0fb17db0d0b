using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ValueObjectsFormat.Resources;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedColorPairToStringConverter
    : ToStringConverter<SpeedColorPair>
{
    /// <summary>
    /// As for the whole table, a pair is not listed: it shows the table's label.
    /// </summary>
    protected override string ConvertInner(SpeedColorPair speedColorPair)
        => Strings.VelocityColorTable;
}
