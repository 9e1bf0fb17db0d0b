/*
 * Passes a string through unchanged. The guard rejects a null input, so only non-null text is ever
 * returned.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class StringToStringConverter
    : ToStringConverter<string>
{
    protected override string ConvertInner(string stringValue)
    {
        Guard.ThrowIf.Argument.IsNull(stringValue, nameof(stringValue));

        return stringValue;
    }
}
