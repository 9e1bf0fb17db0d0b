/*
 * Maps a product model to the set of product instances that involve it, and decides which products
 * must be recomputed when repository events or prototype counts change. InvalidateInput gathers
 * directly affected products from two sources. It then walks the nested-instances dependency from
 * each of them to collect every product reachable below, and invalidates them all together.
 * BuildData passes the instance lookup to the injected IInstancesAffectedByModelsProvider, giving
 * it the top-instances dependency and a prototype-count lookup. AskForPrefetch asks only for the
 * top-instances data.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ConcurrentInstancesOfProductProvider :
        IConcurrentInstancesOfProductProvider
    {
        /// <summary>
        /// Resolves an instance's object id to the optional product that owns it; both
        /// change-detection helpers use it.
        /// </summary>
        readonly IDependency<IConcurrentProductOfInstanceProvider>
            _productOfInstancesDependency;

        /// <summary>
        /// Gives, per product, the nested instances whose Products() drive the transitive walk in
        /// InvalidateInput.
        /// </summary>
        readonly IDependency<IConcurrentNestedInstancesOfProductProvider>
            _nestedInstancesOfProductDependency;

        readonly IDependency<IConcurrentTopInstancesOfProductProvider>
            _topInstancesOfProductDependency;

        /// <summary>
        /// Serves two roles: its changed inputs are instance ids whose prototype count changed, and
        /// it is a per-id count lookup handed to the affected-instances provider.
        /// </summary>
        readonly IDependency<IConcurrentPrototypeCountProvider>
            _prototypeCountDependency;

        readonly IDependency<IConcurrentRepoLastEventsProvider>
            _repoDependency;

        readonly IInstancesAffectedByModelsProvider _instancesAffectedByModelsProvider;

        public ConcurrentInstancesOfProductProvider(
            IDependency<IConcurrentProductOfInstanceProvider> productOfInstancesDependency,
            IDependency<IConcurrentNestedInstancesOfProductProvider> nestedInstancesOfProductDependency,
            IDependency<IConcurrentTopInstancesOfProductProvider> topInstancesOfProductDependency,
            IDependency<IConcurrentPrototypeCountProvider> prototypeCountDependency,
            IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
            IInstancesAffectedByModelsProvider instancesAffectedByModelsProvider)
        {
            // A null dependency is rejected here, so the other methods use the fields without
            // further checks.
            Guard.ThrowIf.Argument.IsNull(topInstancesOfProductDependency);
            Guard.ThrowIf.Argument.IsNull(repoDependency);
            Guard.ThrowIf.Argument.IsNull(prototypeCountDependency);
            Guard.ThrowIf.Argument.IsNull(nestedInstancesOfProductDependency);
            Guard.ThrowIf.Argument.IsNull(productOfInstancesDependency);
            Guard.ThrowIf.Argument.IsNull(instancesAffectedByModelsProvider);
            _productOfInstancesDependency = productOfInstancesDependency;
            _nestedInstancesOfProductDependency = nestedInstancesOfProductDependency;
            _topInstancesOfProductDependency = topInstancesOfProductDependency;
            _instancesAffectedByModelsProvider = instancesAffectedByModelsProvider;
            _repoDependency = repoDependency;
            _prototypeCountDependency = prototypeCountDependency;
        }

        public void InvalidateInput(IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<ModelId> invalidator)
        {
            Guard.ThrowIf.Argument.IsNull(invalidator);
            Guard.ThrowIf.Argument.IsNull(evaluator);
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
            // Products whose ProductInstances reference collection changed are merged with
            // products nested under instances whose prototype count changed; the HashSet drops
            // duplicates between the two sources.
            var changedModels =
                GetProductsWithChangedInstances(changedInputsProvider, evaluator);
            changedModels.AddRange(GetProductsWithChangedPrototypeFamily(changedInputsProvider, evaluator));
            var result = new HashSet<ModelId>();
            // This is a depth-first walk in which a popped product is expanded only when it is
            // first added to result, so a product reached along several paths or in a cycle is
            // expanded once and the loop ends. For example, if changed A nests B and C and B nests
            // C, result becomes {A, B, C} with C expanded once.
            var productsStack = new Stack<ModelId>(changedModels);
            while (productsStack.Any())
            {
                var productModel = productsStack.Pop();
                if (result.Add(productModel))
                {
                    evaluator.GetData(_nestedInstancesOfProductDependency,
                            productModel)
                        .Products()
                        .ForEach(key => productsStack.Push(key));
                }
            }

            // Seeds and all their descendants are invalidated in a single call.
            invalidator.InvalidateOutputs(result);
        }

        public HashSet<ProductInstanceId> BuildData(
            ModelId input,
            Optional<HashSet<ProductInstanceId>> currentResult,
            IDependenciesEvaluator evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            // The input is wrapped in a one-element set, and currentResult is not consulted, so
            // each build computes the full instance set afresh.
            return _instancesAffectedByModelsProvider.GetInstancesOfModels(
                new HashSet<ModelId>
                {
                    input
                },
                evaluator,
                _topInstancesOfProductDependency,
                id => evaluator.GetData(_prototypeCountDependency,
                    id));
        }


        public void AskForPrefetch(ModelId input, IPrefetcher evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            // Only top-instances data is prefetched; prototype counts are fetched on demand during
            // BuildData.
            evaluator.AskForPrefetch(_topInstancesOfProductDependency,
                input);
        }

        private HashSet<ModelId> GetProductsWithChangedPrototypeFamily(
            IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator)
        {
            var changedModels = new HashSet<ModelId>();
            // Instances that have no owning product are skipped.
            foreach (var instanceId in changedInputsProvider.GetChangedInputs(_prototypeCountDependency))
            {
                var productInstanceId = evaluator.GetData(_productOfInstancesDependency,
                        instanceId.DataObjectId)
                    .Map(productId => productId.ModelId);
                if (productInstanceId.HasValue)
                {
                    // Collects the products from the nested instances of the instance's owning
                    // product.
                    var descendantProducts = evaluator.GetData(_nestedInstancesOfProductDependency,
                            productInstanceId.Value)
                        .Products();
                    changedModels.AddRange(descendantProducts);
                }
            }

            return changedModels;
        }

        private HashSet<ModelId> GetProductsWithChangedInstances(
            IChangedInputsProvider changedInputsProvider, IDependenciesEvaluator evaluator)
        {
            var changedInstances = new HashSet<ModelId>();
            // These are the keys of repository event batches that changed since the last pass.
            var events = changedInputsProvider.GetChangedInputs(_repoDependency);
            // Nested loop: for each changed key, every event in that key's batch is scanned.
            foreach (var e in events)
            foreach (var repositoryEvent in
                     evaluator.GetData(_repoDependency, e).ToReadOnly())
            {
                // Only item changes on a ProductInstances reference collection count; all other
                // events are ignored.
                if (repositoryEvent.EventArgs as ReferenceCollectionFieldItemChangedEventArgs
                    is { } referenceFieldEvent
                    && referenceFieldEvent.ToFieldId == ProductDataFieldIds.ProductInstances)
                {
                    // The referenced object is the instance, and its owning product, if any, is
                    // the one recorded as changed.
                    var product =
                        evaluator.GetData(_productOfInstancesDependency,
                            referenceFieldEvent.ReferencedObjectId.DataObjectId);
                    if (product.HasValue)
                    {
                        changedInstances.Add(product.Value.ModelId);
                    }
                }
            }

            return changedInstances;
        }
    }
}
