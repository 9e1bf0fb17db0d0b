/*
 * Stack entries for the product traversal: each holds the node to visit and the immutable set of
 * product ids above it, which decides whether a child would close a cycle. The generic forms add
 * per-node data, and the two-type form also ties each node to its parent through the parent's
 * result list.
 */
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Products;

internal class TraverseItem
{
    protected TraverseItem(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        ImmutableHashSet<ModelId> path)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));
        ProductInstanceComposition = productInstanceComposition;
        Path = path;
    }

    public IReadOnlyProductInstanceComposition ProductInstanceComposition { get; }

    /// <summary>
    /// Siblings share one set; each child's set is a new one built from its parent's, so an item's
    /// set is never changed after it is stored.
    /// </summary>
    public ImmutableHashSet<ModelId> Path { get; }
}

internal sealed class TraverseItem<TAdditionalData> : TraverseItem
{
    internal TraverseItem(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        ImmutableHashSet<ModelId> path,
        TAdditionalData additionalData)
        : base(productInstanceComposition, path)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));
        AdditionalData = additionalData;
    }

    /// <summary>
    /// Read-only: in preorder a child's value is fixed when the child is pushed.
    /// </summary>
    public TAdditionalData AdditionalData { get; }
}

internal sealed class TraverseItem<TAdditionalData, TData> : TraverseItem
{
    public TraverseItem(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        ImmutableHashSet<ModelId> path,
        List<TData> nestedData,
        List<TData>? parentData,
        TAdditionalData additionalData)
        : base(productInstanceComposition, path)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
        Guard.ThrowIf.Argument.IsNull(path, nameof(path));
        Guard.ThrowIf.Argument.IsNull(nestedData, nameof(nestedData));
        NestedData = nestedData;
        ParentData = parentData;
        AdditionalData = additionalData;
    }

    /// <summary>
    /// Collects the results of this node's children; the builder reads it once all of them have
    /// been added.
    /// </summary>
    public List<TData> NestedData { get; }

    /// <summary>
    /// The parent's NestedData list itself, not a copy; null marks the root.
    /// </summary>
    public List<TData>? ParentData { get; }

    /// <summary>
    /// Settable because the value is only known once the flow controller has seen the node, which
    /// happens after the item has been created.
    /// </summary>
    public TAdditionalData AdditionalData { get; set; }
}
