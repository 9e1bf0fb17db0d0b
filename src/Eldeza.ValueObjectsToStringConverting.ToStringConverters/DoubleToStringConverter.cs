/*
 * Formats a double with up to three decimals and no unit, in the current culture.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class DoubleToStringConverter : ToStringConverter<double>
{
    protected override string ConvertInner(double doubleValue)
    {
        // With a period as decimal separator, 2.5 gives "2.5", 2.0004 gives "2", and -3.14159
        // gives "-3.142".
        return doubleValue.ToString("0.###;-0.###;0");
    }
}
