/*
 * Holds the project's construction mappings as one cache entry per product, keyed by product
 * identifier. ProductMappings pairs each identifier with its data and skips entries whose data is
 * not available. InnerCacheEntries yields every entry. Two instances are equal when they map the
 * same product identifiers to the same entries, and the hash ignores dictionary order.
 */
using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard.Builders.InitializationCheck;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

public sealed partial class ProjectConstructionMappingsData : IDataWithInnerEntries, IEquatable<ProjectConstructionMappingsData>
{
    private readonly ConstantDictionary<ProductId, IDataCacheEntry<ProductConstructionMappingsData>> _productsById;

    public ProjectConstructionMappingsData(
        ConstantDictionary<ProductId, IDataCacheEntry<ProductConstructionMappingsData>> productsById)
    {
        // The guard is given IsValid, so a dictionary that was never initialized is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(productsById.IsValid, nameof(productsById));

        _productsById = productsById;
    }

    /// <summary>
    /// The construction mapping of the modeled products.
    /// </summary>
    public IEnumerable<ProductMappingsWithId> ProductMappings
    {
        get
        {
            foreach (var (productId, cacheEntry) in _productsById)
            {
                // Entries without data are skipped, so this can yield fewer items than the
                // dictionary holds.
                if (cacheEntry.TryGetData(out var mappings))
                {
                    yield return new ProductMappingsWithId(productId, mappings);
                }
            }
        }
    }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            foreach (var (_, cacheEntry) in _productsById)
            {
                yield return cacheEntry;
            }
        }
    }

    public bool Equals(ProjectConstructionMappingsData? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return HaveSameProducts(_productsById, other._productsById);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ProjectConstructionMappingsData);
    }

    public override int GetHashCode()
    {
        var hashCode = 0;

        foreach (var (productId, cacheEntry) in _productsById)
        {
            // Summing per-pair hashes makes the result independent of enumeration order: pairs A
            // and B give hash(A) + hash(B) in either order.
            hashCode += HashCode.Combine(productId, cacheEntry);
        }

        return hashCode;
    }

    private static bool HaveSameProducts(
        ConstantDictionary<ProductId, IDataCacheEntry<ProductConstructionMappingsData>> first,
        ConstantDictionary<ProductId, IDataCacheEntry<ProductConstructionMappingsData>> second)
    {
        // Without this count check, a second dictionary holding extra products would still pass
        // the key-by-key loop below.
        if (first.Count != second.Count)
        {
            return false;
        }

        foreach (var (productId, entry) in first)
        {
            if (!second.TryGetValue(productId, out var otherEntry) || entry != otherEntry)
            {
                return false;
            }
        }

        return true;
    }
}
