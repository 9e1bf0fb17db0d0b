/*
 * Converts any list of InstanceId values to an empty string; the argument is never read, so null
 * and empty lists give the same text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class InstanceIdCollectionToStringConverter : ToStringConverter<IReadOnlyList<InstanceId>>
{
    protected override string ConvertInner(IReadOnlyList<InstanceId> instanceIdCollection)
    {
        return string.Empty;
    }
}
