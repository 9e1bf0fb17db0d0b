/*
 * Formats a CustomEnumValue as its Value string, unchanged.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CustomEnumToStringConverter : ToStringConverter<CustomEnumValue>
{
    protected override string ConvertInner(CustomEnumValue customEnum)
    {
        // The null check runs before Value is read.
        Guard.ThrowIf.Argument.IsNull(customEnum);
        return customEnum.Value;
    }
}
