/*
 * Maps every list of repository object ids to an empty string, whether the list is empty or not.
 * The ids are never read, and a null list also gives an empty string.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RepositoryObjectIdCollectionToStringConverter
    : ToStringConverter<IReadOnlyList<RepositoryObjectId>>
{
    protected override string ConvertInner(IReadOnlyList<RepositoryObjectId> repositoryObjectIdCollection)
        => string.Empty;
}
