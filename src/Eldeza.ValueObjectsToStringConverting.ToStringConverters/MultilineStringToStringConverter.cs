/*
 * Formats a MultilineString as the single-line text returned by its ToSingleLineString method.
 */
using Eldeza.CommonValueObjects;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class MultilineStringToStringConverter : ToStringConverter<MultilineString>
{
    protected override string ConvertInner(MultilineString multilineString)
    {
        // Null is rejected before ToSingleLineString is called.
        Guard.ThrowIf.Argument.IsNull(multilineString);
        return multilineString.ToSingleLineString();
    }
}
