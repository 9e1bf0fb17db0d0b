/*
 * Reports cyclic product-nesting dependencies that merged branches or new resolving transactions
 * can create, and checks whether a reported cycle has since disappeared. Detect scans operations
 * for added nested product instances and for removed availability references, and fills a set of
 * new parent-to-nested dependencies and a set of products to re-examine. DetectCycles then lazily
 * builds an oriented graph from traversals that start at those points and keeps only edges from
 * traversals in which the traverser reported a cycle. Each elementary cycle the finder returns
 * becomes a conflict with a fresh id. InvariantRestored walks a conflict's cycle against the
 * current repository and reports true once any link is gone.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;
using Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;
using Eldeza.Collaboration.Merge.Detectors.Utilities;
using Eldeza.Collaboration.Merge.Detectors.Utilities.Graph;
using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Collaboration.Merge.Detectors.ProductCyclicDependency;

/// <summary>
/// One instance is resolved per merge session lifetime scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentProductCyclicDependencyDetector :
    IConcurrentMergedTransactionsConflictDetector<ProductCyclicDependencyConflict>,
    IConcurrentResolvingTransactionsConflictDetector<ProductCyclicDependencyConflict>,
    IConcurrentInvariantRestorationChecker<ProductCyclicDependencyConflict>
{
    private readonly IConcurrentMergeConflictIdGenerator _conflictIdGenerator;
    private readonly IProductTraverser _productTraverser;
    private readonly IConcurrentElementaryCyclesFinder _cyclesFinder;

    public ConcurrentProductCyclicDependencyDetector(
        IConcurrentMergeConflictIdGenerator conflictIdGenerator,
        IProductTraverser productTraverser,
        IConcurrentElementaryCyclesFinder cyclesFinder
    )
    {
        Guard.ThrowIf.Argument.IsNull(conflictIdGenerator, nameof(conflictIdGenerator));
        Guard.ThrowIf.Argument.IsNull(cyclesFinder, nameof(cyclesFinder));
        Guard.ThrowIf.Argument.IsNull(productTraverser, nameof(productTraverser));

        _conflictIdGenerator = conflictIdGenerator;
        _productTraverser = productTraverser;
        _cyclesFinder = cyclesFinder;
    }

    /// <summary>
    /// Places these conflicts in the category of invariants violated by the merge.
    /// </summary>
    public MergeConflictsCategory Order => MergeConflictsCategory.InvariantViolatedDueToMerge;

    /// <summary>
    /// Both branches feed the same two sets, so a dependency or product seen on both sides is
    /// recorded once. The sets are filled eagerly here, while the graph and the cycles are computed
    /// only when the returned sequence is enumerated.
    /// </summary>
    public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        MergedOperations operations = sessionConfiguration.MergedOperations;
        HashSet<ProductDependency> newDependencies = new();
        HashSet<ModelId> restoredProducts = new();

        IRepositoryReadAccess repositoryAccess = readAccess.RepositoryAccess;
        FindProductsForTraverse(repositoryAccess, operations.LocalOperations, newDependencies, restoredProducts);
        FindProductsForTraverse(repositoryAccess, operations.OtherOperations, newDependencies, restoredProducts);

        return DetectCycles(newDependencies, restoredProducts, repositoryAccess);
    }

    /// <summary>
    /// Only the operations of the newly added resolving transactions are scanned, flattened across
    /// transactions in list order.
    /// </summary>
    public IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess, ReadOnlyList<Transaction> newResolvingTransactions)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        // Rejects a default, uninitialized list struct, checked through its IsValid flag.
        Guard.ThrowIf.Argument.IsStructNotInitialized(newResolvingTransactions.IsValid, nameof(newResolvingTransactions));

        HashSet<ProductDependency> newDependencies = new();
        HashSet<ModelId> restoredProducts = new();

        IRepositoryReadAccess repositoryAccess = readAccess.RepositoryAccess;
        FindProductsForTraverse(repositoryAccess, newResolvingTransactions.AsEnumerable().SelectMany(t => t.Operations), newDependencies, restoredProducts);

        return DetectCycles(newDependencies, restoredProducts, repositoryAccess);
    }

    /// <summary>
    /// Unwraps the operations from their ids so both branches go through the same scan.
    /// </summary>
    private static void FindProductsForTraverse(
        IRepositoryReadAccess readAccess,
        ReadOnlyList<OperationWithId<Operation>> operations,
        HashSet<ProductDependency> newDependencies,
        HashSet<ModelId> restoredProducts
    )
    {
        FindProductsForTraverse(readAccess, operations.AsEnumerable().Select(o => o.Operation), newDependencies, restoredProducts);
    }

    private static void FindProductsForTraverse(
        IRepositoryReadAccess readAccess,
        IEnumerable<Operation> operations,
        HashSet<ProductDependency> newDependencies,
        HashSet<ModelId> restoredProducts
    )
    {
        // Operations of other kinds are ignored. An add that modifies product instance
        // availability becomes a candidate dependency, and a remove that modifies product
        // availability marks the owning product for re-traversal.
        foreach (Operation operation in operations)
        {
            if (operation is AddReferenceIdToCollectionOperation addReferenceOperation)
            {
                if (addReferenceOperation.IsProductInstanceAvailabilityModification(readAccess))
                {
                    TryAddNewDependency(addReferenceOperation, readAccess, newDependencies);
                }
            }
            else if (operation is RemoveReferenceIdFromCollectionOperation removeReferenceOperation)
            {
                if (removeReferenceOperation.IsProductAvailabilityModification(readAccess))
                {
                    TryAddRestoredProduct(removeReferenceOperation, readAccess, restoredProducts);
                }
            }
        }
    }

    /// <summary>
    /// Records owner product -&gt; product of the referenced instance; for example, adding an
    /// instance of B into product A yields (A, B). Nothing is recorded when the owner is not found
    /// as a product, when the nested product is deprecated, or when the owner does not contain the
    /// instance in the read state.
    /// </summary>
    private static void TryAddNewDependency(AddReferenceIdToCollectionOperation addReferenceOperation, IRepositoryReadAccess readAccess, HashSet<ProductDependency> newDependencies)
    {
        ModelId productId = addReferenceOperation.CollectionOwnerId.ModelId;
        if (!readAccess.TryGetProduct(productId, out IReadOnlyProduct? product))
        {
            return;
        }

        ProductInstanceId nestedProductInstanceId = new(addReferenceOperation.ReferencedId);
        IReadOnlyProductInstance productInstance = readAccess.GetProductInstance(nestedProductInstanceId);
        if (productInstance.Product.Deprecated || !product.ContainsProductInstance(productInstance))
        {
            return;
        }

        ProductDependency newDependency = new(productId, productInstance.Product.ProductId);
        newDependencies.Add(newDependency);
    }

    /// <summary>
    /// Only the owner id is kept, provided it resolves to a product; all of its nested instances
    /// are traversed later.
    /// </summary>
    private static void TryAddRestoredProduct(RemoveReferenceIdFromCollectionOperation removeReferenceOperation, IRepositoryReadAccess readAccess, HashSet<ModelId> restoredProducts)
    {
        ModelId productId = removeReferenceOperation.CollectionOwnerId.ModelId;
        if (!readAccess.TryGetProduct(productId, out IReadOnlyProduct? _))
        {
            return;
        }

        restoredProducts.Add(productId);
    }

    /// <summary>
    /// Because this is an iterator, nothing here runs until enumeration, and each enumeration
    /// rebuilds the graph and asks the generator for new ids.
    /// </summary>
    private IEnumerable<IMergeConflict> DetectCycles(IReadOnlySet<ProductDependency> newDependencies, IReadOnlySet<ModelId> restoredProducts, IRepositoryReadAccess readAccess)
    {
        OrientedGraph<ModelId> dependencyGraph = BuildGraphToFindCycles(newDependencies, restoredProducts, readAccess);

        // Each elementary cycle becomes one conflict, listing the product ids of its vertices in
        // the order the finder gives them.
        List<ElementaryCycleNotClosed<ModelId>> notClosedCycles = _cyclesFinder.Find<ModelId>(dependencyGraph);
        foreach (ElementaryCycleNotClosed<ModelId> cycle in notClosedCycles)
        {
            ProductsCycleNotClosed cycleNotClosed = new(cycle.Vertices.ToConstantList(v => v.Id));
            ProductCyclicDependencyConflict conflict = new(_conflictIdGenerator.Generate(), cycleNotClosed);
            yield return conflict;
        }
    }

    /// <summary>
    /// traversedProducts is shared by every traversal in one build, so a product expanded from one
    /// starting point is not expanded again from a later one.
    /// </summary>
    private OrientedGraph<ModelId> BuildGraphToFindCycles(IReadOnlySet<ProductDependency> newDependencies, IReadOnlySet<ModelId> restoredProducts, IRepositoryReadAccess readAccess)
    {
        OrientedGraph<ModelId> dependencyGraph = new();
        HashSet<ModelId> traversedProducts = new();
        foreach (ProductDependency dependency in newDependencies)
        {
            // First throws if the dependent product has no nested instance of that product.
            // TryAddNewDependency records only pairs whose instance the owner contained, and one
            // instance is enough because further instances of the same product would stop at the
            // shared visited set.
            IReadOnlyProductInstance productInstanceToTraverse =
                readAccess
                    .GetProduct(dependency.DependentProduct)
                    .NestedInstances
                    .First(i => i.Product.ProductId.Equals(dependency.NestedProduct));
            TraverseProductInstanceFindCycles(productInstanceToTraverse, dependencyGraph, traversedProducts);
        }

        // Each nested instance of a restored product is a separate starting point.
        foreach (ModelId productId in restoredProducts)
        {
            readAccess
                .GetProduct(productId)
                .NestedInstances
                .ForEach(i =>
                {
                    TraverseProductInstanceFindCycles(i, dependencyGraph, traversedProducts);
                });
        }

        return dependencyGraph;
    }

    private void TraverseProductInstanceFindCycles(IReadOnlyProductInstance productInstance, OrientedGraph<ModelId> dependencyGraph, HashSet<ModelId> traversedProducts)
    {
        // cycleFound and traversedEdges are local to this traversal and are set by the two
        // callbacks below.
        bool cycleFound = false;
        HashSet<ProductDependency> traversedEdges = new();
        _productTraverser.PreorderTraversal(
            productInstance,
            new PreOrderTraverseFlowController(
                instancesComposition =>
                {
                    IReadOnlyProductInstance instance = (IReadOnlyProductInstance)instancesComposition;
                    IReadOnlyProduct product = instance.Product;
                    ModelId productId = product.ProductId;

                    // A product already visited in this build, or a deprecated one, returns
                    // BreakTraverse and adds no edge. The check is on products, not instances, so
                    // two instances of the same product are expanded only once.
                    if (!traversedProducts.Add(productId) || product.Deprecated)
                    {
                        return PreOrderTraverseControlFlowStatement.BreakTraverse;
                    }

                    // The model that owns the instance is its parent product, which gives the edge
                    // parent -> this product.
                    ModelId parentProductId = instance.Id.DataObjectId.ModelId;
                    ProductDependency edge = new(parentProductId, productId);
                    traversedEdges.Add(edge);
                    return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
                }
            ),
            new CycleHandler((parentProduct, nestedInstance) =>
            {
                // Records the edge that the traverser reports as closing a cycle and marks this
                // traversal as having found one.
                ProductDependency targetEdge = new(parentProduct.ProductId, nestedInstance.GetProduct().ProductId);
                traversedEdges.Add(targetEdge);
                cycleFound = true;
            })
        );

        // Edges from a traversal without a reported cycle are dropped. Among the kept edges, the
        // cycles finder decides which edges form elementary cycles.
        if (!cycleFound)
        {
            return;
        }

        foreach (ProductDependency edge in traversedEdges)
        {
            // Vertices are created from the product ids of each edge, and both ends are added
            // before the edge that joins them.
            Vertex<ModelId> sourceVertex = new(edge.DependentProduct);
            Vertex<ModelId> targetVertex = new(edge.NestedProduct);
            dependencyGraph.AddVertex(sourceVertex);
            dependencyGraph.AddVertex(targetVertex);
            dependencyGraph.AddEdge(new Edge<ModelId>(sourceVertex, targetVertex));
        }
    }

    /// <summary>
    /// Walks each dependency of the stored cycle in turn. For example, with cycle A -&gt; B -&gt;
    /// C, if B no longer exists or no longer has a nested instance of C, the walk breaks and true
    /// is returned. If every link still holds, the flag keeps its default of false.
    /// </summary>
    public bool InvariantRestored(IMergeRepositoryReadAccess readAccess, ProductCyclicDependencyConflict conflict)
    {
        Guard.ThrowIf.Argument.IsNull(conflict, nameof(conflict));
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

        ResolvedImplicitlyTraverseContext context = new(readAccess.RepositoryAccess);
        ProductsCycleNotClosed cycle = conflict.Cycle;
        ProductsCycleTraverseControlFlowStatement CheckResolvedImplicitly(ProductDependency productDependency, ResolvedImplicitlyTraverseContext context)
        {
            if (!context.ReadAccess.TryGetProduct(productDependency.DependentProduct, out IReadOnlyProduct? dependentProduct))
            {
                context.ResolvedImplicitly = true;
                return ProductsCycleTraverseControlFlowStatement.Break;
            }

            // A link holds if any nested instance of the dependent product belongs to the next
            // product, matched by product id.
            bool productContainsDependentReference = dependentProduct.NestedInstances.Any(instance => IsInstanceOfProduct(instance, productDependency.NestedProduct));
            if (productContainsDependentReference)
            {
                return ProductsCycleTraverseControlFlowStatement.Continue;
            }

            context.ResolvedImplicitly = true;
            return ProductsCycleTraverseControlFlowStatement.Break;
        }

        static bool IsInstanceOfProduct(IReadOnlyProductInstance instance, ModelId productId)
        {
            return instance.Product.ProductId.Equals(productId);
        }

        cycle.Traverse(CheckResolvedImplicitly, context);

        return context.ResolvedImplicitly;
    }

    /// <summary>
    /// Carries the read access into the cycle walk and collects the flag that the callback sets.
    /// </summary>
    private sealed class ResolvedImplicitlyTraverseContext
    {
        public ResolvedImplicitlyTraverseContext(IRepositoryReadAccess readAccess, bool resolvedImplicitly = false)
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            ReadAccess = readAccess;
            ResolvedImplicitly = resolvedImplicitly;
        }

        public IRepositoryReadAccess ReadAccess { get; }
        public bool ResolvedImplicitly { get; set; }
    }
}
