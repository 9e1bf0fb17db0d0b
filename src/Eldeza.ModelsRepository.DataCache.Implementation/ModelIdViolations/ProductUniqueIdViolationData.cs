/*
 * Holds one product clash: the shared ModelObjectId as text and the descriptions of all products
 * found with it.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Prisarix.Common.Extensions;
using Prisarix.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations;

internal sealed class ProductUniqueIdViolationData : IProductUniqueIdViolationData
{
    public ProductUniqueIdViolationData(string id, IReadOnlyList<ProductIdentityDescription> productsWithSameId)
    {
        ThrowIf.Argument.IsNull(productsWithSameId);
        ThrowIf.Argument.IsNull(id);
            
        Id = id;
        ProductsWithSameId = productsWithSameId;
    }

    public IReadOnlyList<ProductIdentityDescription> ProductsWithSameId { get; }
        
    public string Id { get; }

    /// <summary>
    /// Only products that had a name facade contribute an entry; those built with a null name are
    /// dropped by WhereNotNull.
    /// </summary>
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => ProductsWithSameId.Select(description => description.Name).WhereNotNull();
}
