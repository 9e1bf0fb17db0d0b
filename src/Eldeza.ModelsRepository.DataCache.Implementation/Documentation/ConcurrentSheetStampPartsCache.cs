using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSheetStampPartsCache : ConcurrentDataCache<SheetStampParts>
{
    public ConcurrentSheetStampPartsCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    /// <summary>
    /// Two part maps count as the same when they hold the same keys with equal values. So a
    /// change that only replaces a part's value is treated as a change.
    /// </summary>
    protected override bool IsDataSame(SheetStampParts oldData, SheetStampParts newData)
    {
        Guard.ThrowIf.Argument.IsNull(oldData);
        Guard.ThrowIf.Argument.IsNull(newData);
        // A count check first lets maps of different size fail fast. Once the counts match, the
        // key-containment loop is enough to prove the key sets are equal.
        if (oldData.Parts.Count != newData.Parts.Count)
        {
            return false;
        }
        foreach (var (key, value) in oldData.Parts)
        {
            if (!newData.Parts.TryGetValue(key, out var newValue) || !Equals(value, newValue))
            {
                return false;
            }
        }
        return true;
    }
}
