/*
 * Handles a grip move on a predefined family. It loads the family through the write access and
 * hands it to the injected family transformer, together with the move matrix, the extra move
 * parameters and the read-only view of the same access. One instance is shared within each project
 * lifetime scope.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Moving;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentPredefinedFamilySpaceObjectGripsMover : IConcurrentPredefinedFamilySpaceObjectGripsMover
{
    private readonly IConcurrentPredefinedFamilyTransformer _familyTransformer;

    public ConcurrentPredefinedFamilySpaceObjectGripsMover(
        IConcurrentPredefinedFamilyTransformer familyTransformer)
    {
        Guard.ThrowIf.Argument.IsNull(familyTransformer, nameof(familyTransformer));

        _familyTransformer = familyTransformer;
    }

    public void GripMoved(
        RepositoryWriteAccess repositoryAccess, FamilyId familyId, TransformationMatrix transform,
        MovedObjectAdditionalParameters additionalParameters)
    {
        Guard.ThrowIf.Argument.IsNull(additionalParameters, nameof(additionalParameters));
        Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

        // The family is fetched from the write access so that the transformer receives the
        // modifiable family type rather than a read-only one.
        var family = repositoryAccess.GetPredefinedFamily(familyId);
        _familyTransformer.TransformBy(family, additionalParameters, repositoryAccess.ReadAccess, transform);
    }
}
