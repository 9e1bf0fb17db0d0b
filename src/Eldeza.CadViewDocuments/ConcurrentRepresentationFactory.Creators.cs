using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

internal sealed partial class ConcurrentRepresentationFactory
{
    /// <summary>
    /// Picks the creator registered for the view's data interface and, among its creators, the one
    /// for the object's data interface; false when either has none.
    /// </summary>
    private bool TryGetRepresentationCreator(IDataCacheEntry<IDwgViewData> viewData,
        IDataCacheEntry<IDrawableObjectData> objectDataEntry,
        [MaybeNullWhen(false)] out IViewRepresentationCreator representationCreator)
    {
        if (_creators.TryGetValue(viewData.DataIfaceId, out var documentCreators))
            return documentCreators.TryGetCreator(objectDataEntry.DataIfaceId, out representationCreator);

        representationCreator = null;
        return false;
    }
}
