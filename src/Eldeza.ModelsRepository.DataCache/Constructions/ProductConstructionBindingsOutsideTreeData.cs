/*
 * Holds, for one product, its name and the set of its product instances bound to constructions
 * outside the product's construction tree, as an immutable value compared by content. Equality
 * ignores the order of the set's members, so two snapshots with the same members in another order
 * are equal.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache.Constructions;

/// <summary>
/// The objects of a product that are bound to constructions outside its construction tree.
/// </summary>
public sealed class ProductConstructionBindingsOutsideTreeData : IEquatable<ProductConstructionBindingsOutsideTreeData>
{
    public ProductConstructionBindingsOutsideTreeData(
        ProductId product,
        string name,
        ConstantSet<ProductInstanceId> boundOutsideTreeObjects)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        // A default, uninitialized ConstantSet is rejected here, so BoundOutsideTreeObjects can
        // always be read without a validity check.
        Guard.ThrowIf.Argument.IsStructNotInitialized(boundOutsideTreeObjects.IsValid, nameof(boundOutsideTreeObjects));

        Product = product;
        Name = name;
        BoundOutsideTreeObjects = boundOutsideTreeObjects;
    }

    public ProductId Product { get; }

    public string Name { get; }

    public ConstantSet<ProductInstanceId> BoundOutsideTreeObjects { get; }

    public bool Equals(ProductConstructionBindingsOutsideTreeData? other)
    {
        return other is not null
               && Product == other.Product
               && string.Equals(Name, other.Name, StringComparison.Ordinal)
               && BoundOutsideTreeObjects.SetEquals(other.BoundOutsideTreeObjects);
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as ProductConstructionBindingsOutsideTreeData);
    }

    public override int GetHashCode()
    {
        // Only the set's count enters the hash, which does not depend on member order and so
        // agrees with SetEquals in Equals.
        return HashCode.Combine(Product, Name, BoundOutsideTreeObjects.Count);
    }
}
