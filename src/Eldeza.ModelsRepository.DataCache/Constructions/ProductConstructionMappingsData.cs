using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

public sealed partial class ProductConstructionMappingsData : IDataWithInnerEntries, IEquatable<ProductConstructionMappingsData>
{
    private readonly ConstantSet<IDataCacheEntry<InstanceConstructionMappingData>> _instancesWithTree;

    private readonly RootConstructionData? _singleRootConstruction;

    public ProductConstructionMappingsData(
        string name,
        int rootConstructionsCount,
        RootConstructionData? singleRootConstruction,
        ConstantSet<IDataCacheEntry<InstanceConstructionMappingData>> instancesWithTree)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        // Rejects a default ConstantSet, whose enumeration would not be valid.
        Guard.ThrowIf.Argument.IsStructNotInitialized(instancesWithTree.IsValid, nameof(instancesWithTree));

        Name = name;
        RootConstructionsCount = rootConstructionsCount;
        _singleRootConstruction = singleRootConstruction;
        _instancesWithTree = instancesWithTree;
    }

    /// <summary>
    /// The name of the product.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// The number of root constructions. If there is more than one root construction, a product instance may have
    /// different construction mappings depending on the host instance.
    /// </summary>
    public int RootConstructionsCount { get; }

    /// <summary>
    /// The construction mapping of the instances.
    /// </summary>
    public IEnumerable<InstanceMappingWithId> InstanceMappings
    {
        get
        {
            // Entries whose data is not available yet are skipped, so this may yield fewer
            // mappings than InnerCacheEntries yields entries.
            foreach (var instance in _instancesWithTree)
            {
                if (instance.TryGetData(out var mapping))
                {
                    yield return new InstanceMappingWithId(instance.Id, mapping);
                }
            }
        }
    }

    /// <summary>
    /// Gets the root construction if the product has a single construction root, or null if the product has no roots or
    /// the product has more than one root.
    /// </summary>
    public bool TryGetSingleRootConstruction([MaybeNullWhen(false)] out RootConstructionData rootConstruction)
    {
        // Null here covers both the no-root and the several-roots case, so RootConstructionsCount
        // is what tells them apart.
        rootConstruction = _singleRootConstruction;
        return rootConstruction is not null;
    }

    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            // Yields every entry, including those without data, so dependents are tracked even
            // before data arrives.
            foreach (var instance in _instancesWithTree)
            {
                yield return instance;
            }
        }
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ProductConstructionMappingsData);
    }
}

/// <summary>
/// The construction mappings of a product with its identifier.
/// </summary>
public readonly struct ProductMappingsWithId
{
    internal ProductMappingsWithId(ProductId productId, ProductConstructionMappingsData mappings)
    {
        Guard.ThrowIf.Argument.IsNull(mappings);

        ProductId = productId;
        Mappings = mappings;
    }

    public ProductId ProductId { get; }

    public ProductConstructionMappingsData Mappings { get; }

    public void Deconstruct(out ProductId productId, out ProductConstructionMappingsData mappings)
    {
        productId = ProductId;
        mappings = Mappings;
    }
}
