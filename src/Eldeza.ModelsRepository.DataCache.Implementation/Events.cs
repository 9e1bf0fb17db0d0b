/*
 * Event-argument types for cache events. One carries a single instance id. The other carries the
 * set of changed family ids, which must be an initialized set.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

public sealed class InitializeDataCacheEventArgs : EventArgs
{
    public InstanceId Id { get; }

    public InitializeDataCacheEventArgs(InstanceId id)
    {
        Id = id;
    }
}

internal sealed class InvalidateDataCacheEventArgs : EventArgs
{
    public InvalidateDataCacheEventArgs(ConstantSet<FamilyId> changedFamilyIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(changedFamilyIds.IsValid);
        ChangedFamilyIds = changedFamilyIds;
    }

    public ConstantSet<FamilyId> ChangedFamilyIds { get; }
}
