using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.AutomaticTraceRouting.DataBuilding;

/// <summary>
/// Builds the drawing data of a route's straight element from its product's trace description.
/// </summary>
public interface IConcurrentStraightElementDrawingDataCreator
{
    /// <summary>
    /// False, with the error, when the product gives no trace description.
    /// </summary>
    bool TryCreate(IRepositoryReadAccess readConnection, IReadOnlyProduct product, TransformationMatrix transformation,
        Length length, [MaybeNullWhen(false)] out IDataCacheEntry<IDrawableObjectData> result,
        [MaybeNullWhen(true)] out string error);
}
