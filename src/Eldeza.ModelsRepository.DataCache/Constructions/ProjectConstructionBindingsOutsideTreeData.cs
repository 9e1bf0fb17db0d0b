/*
 * Collects the cache entries of each product's bindings-outside-tree data for a whole project.
 * ProductsWithBindingsOutsideTree reads the entries' loaded data, while InnerCacheEntries hands
 * out the same entries unfiltered as this data's inner entries. Equality compares the entry sets
 * themselves, not the data loaded in them.
 */
using System;
using System.Collections.Generic;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

/// <summary>
/// The products of the project whose objects are bound to constructions outside their construction trees.
/// </summary>
public sealed class ProjectConstructionBindingsOutsideTreeData : IDataWithInnerEntries, IEquatable<ProjectConstructionBindingsOutsideTreeData>
{
    private readonly ConstantSet<IDataCacheEntry<ProductConstructionBindingsOutsideTreeData>> _products;

    public ProjectConstructionBindingsOutsideTreeData(
        ConstantSet<IDataCacheEntry<ProductConstructionBindingsOutsideTreeData>> products)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid, nameof(products));

        _products = products;
    }

    /// <summary>
    /// The loaded data of the products that have objects bound outside their construction trees.
    /// </summary>
    public IEnumerable<ProductConstructionBindingsOutsideTreeData> ProductsWithBindingsOutsideTree
    {
        get
        {
            foreach (var product in _products)
            {
                // Entries whose data is not loaded and products with an empty set are skipped: of
                // three entries, one unloaded and one with no bound objects, only one product is
                // yielded.
                if (product.TryGetData(out var bindings) && bindings.BoundOutsideTreeObjects.Count > 0)
                {
                    yield return bindings;
                }
            }
        }
    }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            foreach (var product in _products)
            {
                yield return product;
            }
        }
    }

    public bool Equals(ProjectConstructionBindingsOutsideTreeData? other)
    {
        return other is not null && _products.SetEquals(other._products);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ProjectConstructionBindingsOutsideTreeData);
    }

    public override int GetHashCode()
    {
        // Hashing by count keeps equal sets on equal hashes whatever their member order, though
        // different sets of the same size share a hash.
        return _products.Count;
    }
}
