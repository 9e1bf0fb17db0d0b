/*
 * Declares a creator of a view representation from object data, view data and parent product
 * instance data. It is given the representation factory and the creation context, and it also
 * exposes a document type and a data type.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

public interface IViewRepresentationCreator
{
  IViewRepresentation CreateViewRepresentation(
    IDataCacheEntry<IDrawableObjectData> objectData,
    IDataCacheEntry<IDwgViewData> viewData,
    IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
    IConcurrentRepresentationFactory representationFactory,
    RepresentationCreationContext creationContext);

  Type DocumentType { get; }

  Type DataType { get; }
}
