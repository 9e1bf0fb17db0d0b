/*
 * Prints an unsigned integer as plain digits using the current culture, with no unit added. For
 * example, 42 becomes "42".
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class UintToStringConverter
    : ToStringConverter<uint>
{
    protected override string ConvertInner(uint uintValue)
        => uintValue.ToString();
}
