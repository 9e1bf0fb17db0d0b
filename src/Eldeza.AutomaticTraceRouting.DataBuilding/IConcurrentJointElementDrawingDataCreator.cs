using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.DataBuilding;

/// <summary>
/// Builds the drawing data of a route's joint element from its product.
/// </summary>
public interface IConcurrentJointElementDrawingDataCreator
{
    /// <summary>
    /// The product's drawing data, placed by the transformation.
    /// </summary>
    IDataCacheEntry<IDrawableObjectData> Create(IRepositoryReadAccess readConnection, IReadOnlyProduct product,
        TransformationMatrix transformation);
}
