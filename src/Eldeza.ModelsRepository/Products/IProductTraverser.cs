/*
 * Walks the product instance tree starting from a composition or a single instance. Pre-order
 * walks are steered by a flow controller and can carry extra data from the start. Post-order walks
 * build a value for each node from the values of its nested instances through a data builder, and
 * return a traversal result. An optional cycle handler receives the parent product and the cyclic
 * composition.
 */
namespace Eldeza.ModelsRepository.Products;

public interface IProductTraverser
{
    void PreorderTraversal(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        PreOrderTraverseFlowController traverseFlowController,
        CycleHandler? cycleHandler = null);

    void PreorderTraversal<TAdditionalData>(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        TAdditionalData initialAdditionalData,
        PreOrderTraverseFlowController<TAdditionalData> traverseFlowController,
        CycleHandler? cycleHandler = null);

    TraversalResult<T> PostorderTraversal<T>(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        PostOrderTraverseFlowController<T> traverseFlowController,
        CompositionDataBuilder<T> dataBuilder,
        CycleHandler? cycleHandler = null);

    TraversalResult<T> PostorderTraversal<T>(
        IReadOnlyProductInstance productInstance,
        PostOrderTraverseFlowController<T> traverseFlowController,
        ProductInstanceDataBuilder<T> dataBuilder,
        CycleHandler? cycleHandler = null);

    TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
        CompositionDataBuilder<TAdditionalData, TData> dataBuilder,
        CycleHandler? cycleHandler = null);

    TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(
        IReadOnlyProductInstance productInstance,
        PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
        ProductInstanceDataBuilder<TAdditionalData, TData> dataBuilder,
        CycleHandler? cycleHandler = null);

    /// <summary>
    /// Has no flow controller and returns the built value directly instead of a TraversalResult.
    /// </summary>
    T PostorderTraversal<T>(
            IReadOnlyProductInstance productInstance,
            ProductInstanceDataBuilder<T> dataBuilder,
            CycleHandler? cycleHandler = null);
}

/// <summary>
/// Receives the values already built for the nested instances, so children are built before their
/// parent composition.
/// </summary>
public delegate T CompositionDataBuilder<T>(IReadOnlyProductInstanceComposition productInstanceComposition, IReadOnlyList<T> nestedInstancesData);
public delegate void CycleHandler(IReadOnlyProduct parentProduct, IReadOnlyProductInstanceComposition cyclicProductInstanceComposition);
/// <summary>
/// Same as the other builder with extra data passed in; contravariant in that data type.
/// </summary>
public delegate TData CompositionDataBuilder<in TAdditionalData, TData>(IReadOnlyProductInstanceComposition productInstanceComposition, IReadOnlyList<TData> nestedInstancesData, TAdditionalData additionalData);
