/*
 * Converts any InstanceId to an empty string; the argument is never read, so every value gives the
 * same text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class InstanceIdToStringConverter : ToStringConverter<InstanceId>
{
    protected override string ConvertInner(InstanceId instanceId)
    {
        return string.Empty;
    }
}
