/*
 * Maps every repository object id to an empty string without reading it. As a result, ids never
 * appear in the converted text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RepositoryObjectIdToStringConverter
    : ToStringConverter<RepositoryObjectId>
{
    protected override string ConvertInner(RepositoryObjectId repositoryObjectId)
        => string.Empty;
}
