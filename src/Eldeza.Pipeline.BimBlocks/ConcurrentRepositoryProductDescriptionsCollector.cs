/*
 * Collects into one set the optional descriptions of every product in the repository, under the
 * single None input. BuildData gets the product model ids, maps each to a repository object id,
 * asks the description block for that id, and keeps the present values. InvalidateInput
 * invalidates the result only when the product list or some description has changed, and
 * IsDataEqual compares results as sets, ignoring order.
 */
using System.Collections.Generic;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;


namespace Eldeza.Pipeline.BimBlocks
{

    public sealed class ConcurrentRepositoryProductDescriptionsCollector<TDescription> : IConcurrentCalculationBlock<None,
        IReadOnlyCollection<TDescription>>
    {
        public ConcurrentRepositoryProductDescriptionsCollector(
            IDependency<IConcurrentProductsInRepositoryProvider> productsInRepositoryProvider,
            IDependency<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TDescription>>>
                productDescriptionProvider, IDependency<IConcurrentModelIdToRepositoryObjectIdProvider> fullIdProvider)
        {
            Guard.ThrowIf.Argument.IsNull(fullIdProvider);
            Guard.ThrowIf.Argument.IsNull(productDescriptionProvider);
            Guard.ThrowIf.Argument.IsNull(productsInRepositoryProvider);
            _productsInRepositoryProvider = productsInRepositoryProvider;
            _productDescriptionProvider = productDescriptionProvider;
            _fullIdProvider = fullIdProvider;
        }

        public void InvalidateInput(IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator, IOutputInvalidator<None> invalidator)
        {
            Guard.ThrowIf.Argument.IsNull(invalidator);
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
            // Either dependency reporting at least one changed input invalidates the single
            // output; the id-mapping dependency is not checked here.
            if (changedInputsProvider.GetChangedInputs(_productsInRepositoryProvider).Count > 0 ||
                changedInputsProvider.GetChangedInputs(_productDescriptionProvider).Count > 0)
            {
                invalidator.InvalidateOutput(None.Value);
            }
        }

        public IReadOnlyCollection<TDescription> BuildData(None input,
            Optional<IReadOnlyCollection<TDescription>> currentResult,
            IDependenciesEvaluator evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            var models = evaluator.GetData(_productsInRepositoryProvider, input);
            // A set, so products with equal descriptions count once; for example, three products
            // with descriptions A, A and B give a result of two items.
            var hashSet = new HashSet<TDescription>();
            foreach (var oid in models)
            {
                var id = evaluator.GetData(_fullIdProvider, oid);
                var data = evaluator.GetData(_productDescriptionProvider, id);
                // Products whose description block returns no value are left out of the result.
                if (data.HasValue)
                {
                    hashSet.Add(data.Value);
                }
            }

            return hashSet;
        }

        public void AskForPrefetch(None input, IPrefetcher evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            // Only the product list is prefetched; ids and descriptions are fetched one by one in
            // BuildData.
            evaluator.AskForPrefetch(_productsInRepositoryProvider, input);
        }

        public bool IsDataEqual(IReadOnlyCollection<TDescription> left,
            IReadOnlyCollection<TDescription> right)
        {
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            // Expects left to be a HashSet, as BuildData produces; SetEquals ignores order and
            // duplicates, so {A, B} equals {B, A}.
            return ((HashSet<TDescription>)left).SetEquals(right);
        }
        

        private readonly IDependency<IConcurrentProductsInRepositoryProvider> _productsInRepositoryProvider;

        private readonly IDependency<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TDescription>>>
            _productDescriptionProvider;

        private readonly IDependency<IConcurrentModelIdToRepositoryObjectIdProvider> _fullIdProvider;
    }
}
