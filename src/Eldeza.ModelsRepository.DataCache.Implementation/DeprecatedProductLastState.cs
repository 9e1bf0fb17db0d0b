/*
 * An immutable holder of a set of related object ids; the constructor rejects a default,
 * uninitialized set.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

internal sealed class DeprecatedProductLastState
{
    public DeprecatedProductLastState(ConstantSet<InstanceId> relatedObjectsIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(relatedObjectsIds.IsValid);
        RelatedObjectsIds = relatedObjectsIds;
    }

    public ConstantSet<InstanceId> RelatedObjectsIds { get; }
}
