/*
 * Formats an int with the parameterless ToString, in the current culture, with no decimals, unit
 * or grouping separators.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class IntToStringConverter : ToStringConverter<int>
{
    protected override string ConvertInner(int intValue)
    {
        return intValue.ToString();
    }
}
