/*
 * Base class that turns the untyped create call into a typed one. The public overload checks its
 * arguments, casts the object and view cache entries to the type parameters, and hands everything
 * to the abstract overload a subclass implements. The two type properties report those type
 * parameters at runtime.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

public abstract class RepresentationCreator<TDocumentType, TObjectData> : IViewRepresentationCreator
    where TDocumentType : class, IDwgViewData
    where TObjectData : class, IDrawableObjectData
{
    protected abstract IViewRepresentation CreateViewRepresentation
    (
        IDataCacheEntry<TObjectData> objectData,
        IDataCacheEntry<TDocumentType> viewData,
        IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext
    );

    public IViewRepresentation CreateViewRepresentation
    (
        IDataCacheEntry<IDrawableObjectData> objectData,
        IDataCacheEntry<IDwgViewData> viewData,
        IDataCacheEntry<IProductInstanceData> parentProductInstanceData,
        IConcurrentRepresentationFactory representationFactory,
        RepresentationCreationContext creationContext
    )
    {
        Guard.ThrowIf.Argument.IsNull(creationContext, nameof(creationContext));
        Guard.ThrowIf.Argument.IsNull(representationFactory, nameof(representationFactory));
        Guard.ThrowIf.Argument.IsNull(viewData, nameof(viewData));
        Guard.ThrowIf.Argument.IsNull(objectData, nameof(objectData));
        // The explicit casts throw InvalidCastException when an entry does not implement the typed
        // entry interface. parentProductInstanceData is not checked and reaches the subclass as
        // given, possibly null.
        return CreateViewRepresentation((IDataCacheEntry<TObjectData>)objectData, (IDataCacheEntry<TDocumentType>)viewData, parentProductInstanceData, representationFactory, creationContext);
    }

    public Type DocumentType { get => typeof(TDocumentType); }

    public Type DataType { get => typeof(TObjectData); }
}
