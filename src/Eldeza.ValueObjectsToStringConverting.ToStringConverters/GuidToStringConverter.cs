/*
 * Formats a Guid with the parameterless ToString, which gives 32 hex digits in hyphen-separated
 * groups.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class GuidToStringConverter : ToStringConverter<Guid>
{
    protected override string ConvertInner(Guid guid)
    {
        return guid.ToString();
    }
}
