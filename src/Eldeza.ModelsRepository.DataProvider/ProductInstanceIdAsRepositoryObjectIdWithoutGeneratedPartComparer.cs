/*
 * Equality comparer for ProductInstanceId that looks only at DataObjectId and passes both equality
 * and hashing to RepositoryObjectIdWithoutGeneratedPartComparer.Instance, so the context id plays
 * no part.
 */
using System.Collections.Generic;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Compares two product instance ids by their DataObjectId without the generated part.
/// </summary>
public sealed class ProductInstanceIdAsRepositoryObjectIdWithoutGeneratedPartComparer : IEqualityComparer<ProductInstanceId>
{
    /// <summary>
    /// Private, so the stateless comparer is only used through the shared Instance.
    /// </summary>
    private ProductInstanceIdAsRepositoryObjectIdWithoutGeneratedPartComparer()
    {
    }
    
    public static ProductInstanceIdAsRepositoryObjectIdWithoutGeneratedPartComparer Instance { get; } = new ProductInstanceIdAsRepositoryObjectIdWithoutGeneratedPartComparer();
    
    public bool Equals(ProductInstanceId x, ProductInstanceId y)
    {
        return RepositoryObjectIdWithoutGeneratedPartComparer.Instance.Equals(x.DataObjectId, y.DataObjectId);
    }

    /// <summary>
    /// Uses the same comparer and field as Equals, keeping hashes consistent with equality.
    /// </summary>
    public int GetHashCode(ProductInstanceId obj)
    {
        return RepositoryObjectIdWithoutGeneratedPartComparer.Instance.GetHashCode(obj.DataObjectId);
    }
}
