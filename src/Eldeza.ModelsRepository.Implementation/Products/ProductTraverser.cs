/*
 * Walks a product's tree of nested instances in preorder or postorder without recursion, using
 * explicit stacks. Each node is shown to a caller-supplied flow controller, which decides whether
 * to descend, skip the node with its subtree or stop; postorder adds a data builder that folds the
 * children's results into the node's own result. Every stack item carries the set of product ids
 * on its path from the root. A child whose product is already in that set goes to the optional
 * cycle handler and is not entered, so a walk over a cyclic tree still ends. The simpler overloads
 * adapt their callbacks to the two general loops with EmptyAdditionalData.
 */
using System.Collections.Immutable;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Products;

/// <inheritdoc />
[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ProductTraverser : IProductTraverser
{
    /// <summary>
    /// Preorder without per-node data: each simple statement is mapped onto its additional-data
    /// counterpart, and one EmptyAdditionalData instance is handed down to every node.
    /// </summary>
    public void PreorderTraversal(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        PreOrderTraverseFlowController traverseFlowController,
        CycleHandler? cycleHandler = null)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
        Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));

        PreorderTraversal(
            productInstanceComposition,
            new EmptyAdditionalData(),
            (composition, additionalData, controlFlowStatement) =>
            {
                var actionResult = traverseFlowController(composition);

                // A value outside the three known statements throws instead of being treated as a
                // visit.
                var flowControllerResult = actionResult switch
                {
                    PreOrderTraverseControlFlowStatement.VisitNestedNodes =>
                        controlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes(additionalData),
                    PreOrderTraverseControlFlowStatement.BreakTraverse =>
                        controlFlowStatement.BreakTraverse(),
                    PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes
                        => controlFlowStatement.SkipCurrentWithNestedNodes(),
                    _ => throw new ArgumentOutOfRangeException(actionResult.ToString()),
                };

                return flowControllerResult;
            },
            cycleHandler);
    }

    /// <summary>
    /// Preorder in which each node can hand a value to its children: the root gets
    /// initialAdditionalData, and each direct child gets whatever its parent's controller returned.
    /// </summary>
    public void PreorderTraversal<TAdditionalData>(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        TAdditionalData initialAdditionalData,
        PreOrderTraverseFlowController<TAdditionalData> traverseFlowController,
        CycleHandler? cycleHandler = null)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
        Guard.ThrowIf.Argument.IsNull(initialAdditionalData, nameof(initialAdditionalData));
        Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));

        // LIFO stack: children are pushed in NestedInstances order and popped in reverse, so with
        // children A, B, C the walk visits C's subtree first, then B's, then A's.
        var stack = new Stack<TraverseItem<TAdditionalData>>();
        // The root's path is seeded by GetPath, so a walk that starts at a nested instance still
        // sees the ids above it.
        stack.Push(
            new TraverseItem<TAdditionalData>(
                productInstanceComposition, GetPath(productInstanceComposition), initialAdditionalData));
        while (stack.Count != 0)
        {
            var current = stack.Pop();
            Guard.ThrowIf.Argument.IsNull(current, nameof(current));
            TAdditionalData additionalData;
            var actionResult = traverseFlowController(current.ProductInstanceComposition, current.AdditionalData, default);

            switch (actionResult.Statement)
            {
                // Only this branch reaches the child loop; additionalData is assigned here and
                // nowhere else, and the other branches leave the iteration before it is read.
                case PreOrderTraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes:
                    Guard.ThrowIf.Variable.IsNull(actionResult.AdditionalData, nameof(actionResult.AdditionalData));
                    additionalData = actionResult.AdditionalData;

                    break;
                case PreOrderTraverseWithAdditionalDataControlFlowStatement.BreakTraverse:
                    // Ends the whole walk at once; items still on the stack are never visited.
                    return;
                case PreOrderTraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes:
                    // Nothing below this node is pushed, so its whole subtree is left out.
                    continue;
                default:
                    throw new ArgumentOutOfRangeException(actionResult.Statement.ToString());
            }

            // A child's path is the current path plus the current product's id;
            // ImmutableHashSet.Add returns a new set, so all siblings share one set and no branch
            // changes another's path.
            var nestedPath = current.Path.Add(current.ProductInstanceComposition.GetProduct().ProductId);
            foreach (var nestedInstance in current.ProductInstanceComposition.NestedInstances)
            {
                // A child whose product is the current one or lies on the path back to the root
                // would repeat forever. It is reported to the handler and not descended into.
                if (nestedPath.Contains(nestedInstance.Product.ProductId))
                {
                    cycleHandler?.Invoke(
                        current.ProductInstanceComposition.GetProduct(), nestedInstance);
                    continue;
                }

                // Each child carries the value its parent's controller returned.
                stack.Push(
                    new TraverseItem<TAdditionalData>(
                        nestedInstance,
                        nestedPath,
                        additionalData));
            }
        }
    }

    /// <summary>
    /// Postorder over a composition without per-node data; the arguments are checked here and the
    /// walk is delegated to the adapter below.
    /// </summary>
    public TraversalResult<T> PostorderTraversal<T>(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        PostOrderTraverseFlowController<T> traverseFlowController,
        CompositionDataBuilder<T> dataBuilder,
        CycleHandler? cycleHandler = null)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
        Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
        Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));
        return PostorderTraversalInner<T>(productInstanceComposition, traverseFlowController, dataBuilder,
            cycleHandler);
    }

    ///<inheritdoc cref="IProductTraverser.PostorderTraversal{T}(IReadOnlyProductInstance, PostOrderTraverseFlowController{T},ProductInstanceDataBuilder{T},CycleHandler)"/>
    public TraversalResult<T> PostorderTraversal<T>(
        IReadOnlyProductInstance productInstance,
        PostOrderTraverseFlowController<T> traverseFlowController,
        ProductInstanceDataBuilder<T> dataBuilder,
        CycleHandler? cycleHandler = null)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
        Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));
        // The cast assumes that every visited node, and not only the root, is an
        // IReadOnlyProductInstance; otherwise it throws InvalidCastException. A null builder
        // result throws as well.
        return PostorderTraversalInner(
            productInstance,
            traverseFlowController,
            (composition, nestedInstancesData) =>
            {
                var dataBuilderResult = dataBuilder((IReadOnlyProductInstance)composition, nestedInstancesData);
                Guard.ThrowIf.Argument.IsNull(dataBuilderResult, nameof(dataBuilderResult));
                return dataBuilderResult;
            }, cycleHandler);
    }

    ///<inheritdoc cref="IProductTraverser.PostorderTraversal{TAdditionalData,TData}(IReadOnlyProductInstanceComposition, PostOrderTraverseFlowController{TAdditionalData,TData},CompositionDataBuilder{TAdditionalData,TData},CycleHandler)"/>
    public TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
        CompositionDataBuilder<TAdditionalData, TData> dataBuilder,
        CycleHandler? cycleHandler = null)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
        Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
        Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));
        return PostorderTraversalInner(productInstanceComposition, traverseFlowController, dataBuilder,
            cycleHandler);
    }

    /// <inheritdoc/>
    public TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(
        IReadOnlyProductInstance productInstance,
        PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
        ProductInstanceDataBuilder<TAdditionalData, TData> dataBuilder,
        CycleHandler? cycleHandler = null)
    {
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
        Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));
        return PostorderTraversalInner(productInstance, traverseFlowController,
            (composition, nestedInstancesData, additionalData) =>
            {
                // Both the additional data handed in and the builder's result must be non-null.
                Guard.ThrowIf.Argument.IsNull(additionalData, nameof(additionalData));
                var dataBuilderResult = dataBuilder((IReadOnlyProductInstance)composition, nestedInstancesData, additionalData);
                Guard.ThrowIf.Argument.IsNull(dataBuilderResult, nameof(dataBuilderResult));
                return dataBuilderResult;
            }, cycleHandler);
    }

    /// <inheritdoc/>
    public T PostorderTraversal<T>(
        IReadOnlyProductInstance productInstance,
        ProductInstanceDataBuilder<T> dataBuilder,
        CycleHandler? cycleHandler = null)
    {
        Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));
        Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
        // The controller always descends, so nothing is skipped and no data is supplied early; the
        // root's data is expected, and the invariant guard gets TryGetData's outcome along with
        // the message.
        Guard.ThrowIf.Invariant.Failed(
            PostorderTraversalInner<T>(
                productInstance,
                (_, builder) => builder.VisitNestedNodes(),
                (composition, nestedInstancesData) => dataBuilder((IReadOnlyProductInstance)composition, nestedInstancesData),
                cycleHandler).TryGetData(out var data),
            "Failed to get data from result");

        return data;
    }

    private static TraversalResult<T> PostorderTraversalInner<T>(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        PostOrderTraverseFlowController<T> traverseFlowController,
        CompositionDataBuilder<T> dataBuilder,
        CycleHandler? cycleHandler = null)
    {
        // Adapts a controller without additional data to the general loop: VisitNestedNodes
        // becomes a visit carrying a new EmptyAdditionalData, AlreadyExistedDataForCurrentNode
        // passes its non-null data through, Skip is passed on, and an unknown statement throws.
        return PostorderTraversalInner<EmptyAdditionalData, T>(
            productInstanceComposition,
            (composition, builder) =>
            {
                var flowControllerResult = traverseFlowController(composition, default);
                Guard.ThrowIf.Variable.IsNull(flowControllerResult, nameof(flowControllerResult));

                switch (flowControllerResult.Statement)
                {
                    case PostOrderTraverseControlFlowStatement.VisitNestedNodes:
                        return builder.SetAdditionalDataToCurrentAndVisitNestedNodes(new EmptyAdditionalData());
                    case PostOrderTraverseControlFlowStatement.AlreadyExistedDataForCurrentNode:
                        Guard.ThrowIf.Variable.IsNull(flowControllerResult.Data, nameof(flowControllerResult.Data));
                        return builder.AlreadyExistedDataForCurrentNode(flowControllerResult.Data);
                    case PostOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes:
                        return builder.SkipCurrentWithNestedNodes();
                    default:
                        throw new ArgumentOutOfRangeException(flowControllerResult.Statement.ToString());
                }
            },
            (composition, nestedInstancesData, _) =>
            {
                var dataBuilderResult = dataBuilder(composition, nestedInstancesData);
                Guard.ThrowIf.Argument.IsNull(dataBuilderResult, nameof(dataBuilderResult));
                return dataBuilderResult;
            }, cycleHandler);
    }

    /// <summary>
    /// Runs in two phases. First the flow controller sees nodes in stack order, and each node it
    /// lets through goes onto endingStack after its children are queued. Then endingStack is
    /// drained, which takes every child before its parent, so a parent's builder runs only after
    /// all its children's results are in its NestedData.
    /// </summary>
    private static TraversalResult<TData> PostorderTraversalInner<TAdditionalData, TData>(
        IReadOnlyProductInstanceComposition productInstanceComposition,
        PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
        CompositionDataBuilder<TAdditionalData, TData> dataBuilder,
        CycleHandler? cycleHandler = null)
    {
        // Stays without data when the root is skipped, and the caller then gets that empty result.
        var result = new TraversalResult<TData>();
        var stack = new Stack<TraverseItem<TAdditionalData, TData>>();
        var endingStack = new Stack<TraverseItem<TAdditionalData, TData>>();
        // The root has no ParentData, and both phases use that to recognise it.
        stack.Push(
            new TraverseItem<TAdditionalData, TData>(
                productInstanceComposition,
                GetPath(productInstanceComposition),
                new List<TData>(), null, default!));
        while (stack.Count != 0)
        {
            var current = stack.Pop();
            Guard.ThrowIf.Argument.IsNull(current, nameof(current));

            var flowControllerResult = traverseFlowController(current.ProductInstanceComposition, default);
            Guard.ThrowIf.Variable.IsNull(flowControllerResult, nameof(flowControllerResult));

            switch (flowControllerResult.Statement)
            {
                case PostOrderTraverseWithAdditionalDataControlFlowStatement.AlreadyExistedDataForCurrentNode:
                    Guard.ThrowIf.Variable.IsNull(flowControllerResult.Data, nameof(flowControllerResult.Data));

                    // Data supplied for the root ends the walk at once with that data; for any
                    // other node the data goes straight into the parent's list and the subtree is
                    // never entered.
                    if (current.ParentData == null)
                    {
                        return new TraversalResult<TData>(flowControllerResult.Data);
                    }

                    current.ParentData.Add(flowControllerResult.Data);
                    continue;
                case PostOrderTraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes:
                    Guard.ThrowIf.Variable.IsNull(flowControllerResult.AdditionalData, nameof(flowControllerResult.AdditionalData));
                    // Stored on the item because the second phase hands it to the builder; every
                    // item that reaches endingStack has passed through this branch.
                    current.AdditionalData = flowControllerResult.AdditionalData;
                    break;
                // A skipped node adds nothing to its parent's list and its children are never
                // queued.
                case PostOrderTraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes:
                    continue;
                default:
                    throw new ArgumentOutOfRangeException(flowControllerResult.Statement.ToString());
            }

            // The current product is on its children's path, so a child of the same product is a
            // cycle too.
            var nestedPath = current.Path.Add(current.ProductInstanceComposition.GetProduct().ProductId);
            foreach (var nestedInstance in current.ProductInstanceComposition.NestedInstances)
            {
                if (nestedPath.Contains(nestedInstance.Product.ProductId))
                {
                    cycleHandler?.Invoke(
                        current.ProductInstanceComposition.GetProduct(),
                        nestedInstance);

                    continue;
                }

                // A child's ParentData is the current item's NestedData list itself, so each
                // child's result lands in the list its parent's builder will read.
                stack.Push(
                    new TraverseItem<TAdditionalData, TData>(
                        nestedInstance,
                        nestedPath,
                        new List<TData>(), current.NestedData, default!));
            }

            // Pushed after its children were queued, so every descendant reaches endingStack later
            // and leaves it earlier.
            endingStack.Push(current);
        }

        // Example: root R with children A and B. Phase one pops R and queues A then B, then pops B
        // and A, so endingStack holds R, B, A from bottom to top. Draining builds A, then B,
        // adding each to R's list, and R's builder gets the results of A and B in that order.
        while (endingStack.Count != 0)
        {
            var item = endingStack.Pop();
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            Guard.ThrowIf.Argument.IsNull(item.AdditionalData, nameof(item.AdditionalData));
            var data = dataBuilder(item.ProductInstanceComposition, item.NestedData, item.AdditionalData);

            // Only the root has no parent list, so its data becomes the returned result.
            if (item.ParentData == null)
            {
                result = new TraversalResult<TData>(data);
            }
            else
            {
                item.ParentData.Add(data);
            }
        }

        return result;
    }

    /// <summary>
    /// Start path: empty for a composition that is not an instance. Otherwise it holds the model id
    /// of the instance's data object plus the model id of each step Backward returns on its root
    /// path, so those ids count as already on the path.
    /// </summary>
    private static ImmutableHashSet<ModelId> GetPath(IReadOnlyProductInstanceComposition productInstanceComposition)
    {
        if (productInstanceComposition is not IReadOnlyProductInstance readOnlyProductInstance)
        {
            return ImmutableHashSet<ModelId>.Empty;
        }

        var set = ImmutableHashSet.CreateBuilder<ModelId>();
        set.Add(readOnlyProductInstance.Id.DataObjectId.ModelId);
        foreach (var backward in readOnlyProductInstance.Id.ContextId.RootPathId.Backward())
        {
            set.Add(backward.ModelId);
        }

        return set.ToImmutable();
    }
}
