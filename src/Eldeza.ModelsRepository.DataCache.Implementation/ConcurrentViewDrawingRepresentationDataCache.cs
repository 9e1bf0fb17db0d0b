/*
 * A concurrent cache for view drawing-representation data that replaces the base change check with
 * a reference-based comparison of the view data and of each key-to-entry pair.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentViewDrawingRepresentationDataCache : ConcurrentDataCache<IViewDrawingRepresentationData>
{
    public ConcurrentViewDrawingRepresentationDataCache(IConcurrentEventPublisher eventPublisher) : base(eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
    }

    // override is required since ConstantDictionary belongs to WriteProtected, BaseClass requires 
    // sequence equal true, so manual comparison is required
    protected override bool IsDataSame(IViewDrawingRepresentationData oldData, IViewDrawingRepresentationData newData)
    {
        Guard.ThrowIf.Argument.IsNull(newData);
        Guard.ThrowIf.Argument.IsNull(oldData);
        ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>> newDataObjects = newData.ObjectsForRepresentation;
        // The first checks reject quickly. A different DrawingViewData instance, or a different
        // number of objects, means the data changed. Because the view data is compared by
        // reference, an equal but newly built instance still counts as a change.
        if (!ReferenceEquals(oldData.DrawingViewData, newData.DrawingViewData)
         || oldData.ObjectsForRepresentation.Count != newDataObjects.Count)
        {
            return false;
        }

        // With equal counts, finding every old key in the new dictionary with the very same entry
        // instance proves both hold the same pairs. Example: old {A→e1, B→e2} against new {A→e1,
        // C→e2} fails at the lookup of B.
        foreach ((InstanceId oldDataObjectId, IDataCacheEntry<IDrawableObjectData> oldDataObjectEntry) in oldData
                    .ObjectsForRepresentation)
        {
            if (!newDataObjects.TryGetValue(oldDataObjectId, out IDataCacheEntry<IDrawableObjectData> newDataObjectEntry)
             || !ReferenceEquals(oldDataObjectEntry, newDataObjectEntry))
            {
                return false;
            }
        }

        // Reached only when the view data instance and every key-to-entry pair match, so the two
        // snapshots are reported as the same.
        return true;
    }
}
