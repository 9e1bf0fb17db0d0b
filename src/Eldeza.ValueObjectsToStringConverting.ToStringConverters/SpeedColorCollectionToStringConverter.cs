/*
 * Renders any speed-to-color table as one fixed localized caption. The pairs are never read, so
 * tables of any size, including empty ones, look the same.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ValueObjectsFormat.Resources;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpeedColorCollectionToStringConverter
    : ToStringConverter<IReadOnlyList<SpeedColorPair>>
{
    protected override string ConvertInner(IReadOnlyList<SpeedColorPair> speedColorCollection)
        => Strings.VelocityColorTable;
}
