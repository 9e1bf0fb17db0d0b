/*
 * Immutable pairing of the drawable-object cache entries, keyed by instance id, with the drawing's
 * view data entry. Both parts are validated once in the constructor.
 */
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments
{
    public sealed class FullRefreshDrawingData
    {
        public FullRefreshDrawingData(
            ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>> objectsForRepresentation,
            IDataCacheEntry<IViewData> drawingViewData)
        {
            // The dictionary is checked through its IsValid flag rather than against null. An
            // invalid value throws here, so the property never holds one.
            Guard.ThrowIf.Argument.IsStructNotInitialized(objectsForRepresentation.IsValid, nameof(objectsForRepresentation));
            Guard.ThrowIf.Argument.IsNull(drawingViewData, nameof(drawingViewData));

            ObjectsForRepresentation = objectsForRepresentation;
            DrawingViewData = drawingViewData;
        }

        public ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>> ObjectsForRepresentation { get; }

        public IDataCacheEntry<IViewData> DrawingViewData { get; }
    }
}
