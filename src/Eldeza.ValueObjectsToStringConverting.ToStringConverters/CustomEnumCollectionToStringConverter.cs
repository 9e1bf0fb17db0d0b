/*
 * Formats a list of CustomEnumValue items as their Value strings, joined by a comma and a space,
 * in list order.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CustomEnumCollectionToStringConverter : ToStringConverter<IReadOnlyList<CustomEnumValue>>
{
    protected override string ConvertInner(IReadOnlyList<CustomEnumValue> customEnums)
    {
        Guard.ThrowIf.Argument.IsNull(customEnums);
        // An empty list gives an empty string; duplicates appear as often as they occur.
        return string.Join(", ", customEnums.Select(e => e.Value));
    }
}
