/*
 * Resolves a conflict by adding a reference to a collection field. The owner, field and referenced
 * ids from the resolution data are written through the data write access of the merge repository.
 */
using Eldeza.Collaboration.Merge.Data.Resolutions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge.Resolvers.Resolvers;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class AddReferenceToCollectionResolver : IMergeConflictResolver<AddReferenceToCollectionResolutionData>
{
    #region IMergeConflictResolver<AddReferenceToCollectionResolutionData> Members

    public void Resolve(IMergeRepositoryWriteAccess repositoryAccess,
        AddReferenceToCollectionResolutionData resolutionData)
    {
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        // A write accessor is requested from DataAccess on every call rather than kept in a field.
        // The three ids are passed in owner, field, referenced order.
        repositoryAccess
            .DataAccess
            .WriteAccess()
            .AddReferenceIdToCollectionField(resolutionData.OwnerId, resolutionData.FieldId, resolutionData.ReferencedId);
    }

    #endregion
}
