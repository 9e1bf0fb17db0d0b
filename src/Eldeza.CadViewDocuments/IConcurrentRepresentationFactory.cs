/*
 * Declares creating view representations from view data and drawable object data within a creation
 * context. The nested variant also takes the parent product instance data. Both methods report
 * success through their return value, and the out representation may be null when they return
 * false.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentRepresentationFactory
{
  bool TryCreateViewRepresentation(
    IDataCacheEntry<IDwgViewData> viewData,
    IDataCacheEntry<IDrawableObjectData> objectDataEntry,
    RepresentationCreationContext creationContext,
    [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation);

  bool TryCreateNestedViewRepresentation(
    IDataCacheEntry<IDwgViewData> viewData,
    IDataCacheEntry<IDrawableObjectData> objectDataEntry,
    IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
    RepresentationCreationContext creationContext,
    [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation);
}
