/*
 * Computes the family ids of each product instance by taking its product's family ids and
 * appending the instance's own context on top of each. BuildData resolves the product through the
 * product-of-instance provider and rebuilds the list. InvalidateInput selects the instances to
 * recompute when a product's families change or when an instance's product assignment changes.
 * That includes inner instances of the product, re-rooted into each affected instance's context.
 * AskForPrefetch requests the same product lookup that BuildData later reads.
 */
using System.Collections.Generic;

using Eldeza.Core.Container;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Pipeline.BasicBlocks;

using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks
{
    public sealed class ConcurrentProductInstanceFamilyIdsProvider<TFacade> :
        IConcurrentProductInstanceFamilyIdsProvider<TFacade>
        where TFacade : IFamilyFacadeBase
    {
        private readonly IDependency<IConcurrentProductOfInstanceProvider> _productOfInstanceProvider;
        private readonly IDependency<IConcurrentInstancesOfProductProvider> _instancesOfProductProvider;
        private readonly IDependency<IConcurrentInstancesInsideProductProvider> _instancesInsideProductProvider;
        private readonly IDependency<IConcurrentProductFamilyIdsProvider<TFacade>> _productFamiliesProvider;

        public ConcurrentProductInstanceFamilyIdsProvider(
            IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceProvider,
            IDependency<IConcurrentInstancesOfProductProvider> instancesOfProductProvider,
            IDependency<IConcurrentInstancesInsideProductProvider> instancesInsideProductProvider,
            IDependency<IConcurrentProductFamilyIdsProvider<TFacade>> productFamiliesProvider)
        {
            Guard.ThrowIf.Argument.IsNull(instancesInsideProductProvider);
            Guard.ThrowIf.Argument.IsNull(instancesOfProductProvider);
            Guard.ThrowIf.Argument.IsNull(productOfInstanceProvider);
            Guard.ThrowIf.Argument.IsNull(productFamiliesProvider);
            _productFamiliesProvider = productFamiliesProvider;
            _productOfInstanceProvider = productOfInstanceProvider;
            _instancesOfProductProvider = instancesOfProductProvider;
            _instancesInsideProductProvider = instancesInsideProductProvider;
        }

        public void InvalidateInput(IChangedInputsProvider changedInputsProvider,
            IDependenciesEvaluator evaluator,
            IOutputInvalidator<ProductInstanceId> invalidator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            Guard.ThrowIf.Argument.IsNull(invalidator);
            Guard.ThrowIf.Argument.IsNull(changedInputsProvider);
            // When a product's family ids change, every instance of that product must be rebuilt.
            foreach (var product in changedInputsProvider.GetChangedInputs(_productFamiliesProvider))
            {
                // The result may be null; Invalidate treats null as nothing to invalidate.
                var dependentInstances = evaluator.GetData(_instancesOfProductProvider, product);
                Invalidate(dependentInstances, invalidator);
            }

            foreach (var instance in changedInputsProvider.GetChangedInputs(_productOfInstanceProvider))
            {
                var product = evaluator.GetData(_productOfInstanceProvider, instance);
                // An instance that now has no product triggers no further invalidation here.
                if (!product.HasValue)
                {
                    continue;
                }

                var productInstances = evaluator.GetData(_instancesOfProductProvider, product.Value.ModelId);
                var innerInstances = evaluator.GetData(_instancesInsideProductProvider, product.Value.ModelId);
                foreach (var instanceOfCurrentProduct in productInstances)
                {
                    // Only instances of the product whose data object id has the changed instance
                    // as its base are affected; other instances of the same product keep their
                    // results.
                    if (!instance.IsBaseFor(instanceOfCurrentProduct.DataObjectId))
                    {
                        continue;
                    }

                    invalidator.InvalidateOutput(instanceOfCurrentProduct);
                    // The product's inner instances are invalidated as seen inside this particular
                    // instance, because their ids carry the instance's context.
                    invalidator.InvalidateOutputs(
                        GetInnerInstancesInContextOfProductInstances(innerInstances, instanceOfCurrentProduct));
                }
            }
        }

        private static IEnumerable<ProductInstanceId> GetInnerInstancesInContextOfProductInstances(
            IReadOnlyCollection<ProductInstanceId> innerInstances,
            ProductInstanceId instanceOfCurrentProduct)
        {
            // Each inner instance id gets the outer instance's context appended on top, turning a
            // product-relative id into an id within that instance. The sequence is lazy.
            var context = instanceOfCurrentProduct.ToContextId();
            foreach (var innerInstance in innerInstances)
            {
                yield return innerInstance.AppendToTop(context);
            }
        }

        public IReadOnlyCollection<FamilyId> BuildData(ProductInstanceId input,
            Optional<IReadOnlyCollection<FamilyId>> currentResult,
            IDependenciesEvaluator evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            Guard.ThrowIf.Argument.IsNull(evaluator);
            // The product is looked up by the instance's DataObjectId, the same key AskForPrefetch
            // requests, so the prefetched value is the one read here.
            var product = evaluator.GetData(_productOfInstanceProvider, input.DataObjectId);
            if (!product.HasValue)
            {
                // An instance without a product carries no families.
                return System.Array.Empty<FamilyId>();
            }

            IReadOnlyCollection<FamilyId> topLevelFamilyIds =
                evaluator.GetData(_productFamiliesProvider, product.Value.ModelId);
            var context = input.ToContextId();
            var familyIds = new List<FamilyId>(topLevelFamilyIds.Count);
            // Order is preserved. A product with two family ids gives a list of two, each with
            // this instance's context appended on top.
            foreach (var topLevelFamilyId in topLevelFamilyIds)
            {
                familyIds.Add(topLevelFamilyId.AppendToTop(context));
            }

            return familyIds;
        }

        public void AskForPrefetch(ProductInstanceId input, IPrefetcher evaluator)
        {
            Guard.ThrowIf.Argument.IsNull(evaluator);
            evaluator.AskForPrefetch(_productOfInstanceProvider, input.DataObjectId);
        }

        public bool IsDataEqual(IReadOnlyCollection<FamilyId> left, IReadOnlyCollection<FamilyId> right)
        {
            Guard.ThrowIf.Argument.IsNull(right);
            Guard.ThrowIf.Argument.IsNull(left);
            // Contents are compared through EqualsCollection rather than by reference, because
            // BuildData allocates a new list on every rebuild.
            return left.EqualsCollection(right);
        }

        private static void Invalidate(IReadOnlyCollection<ProductInstanceId>? instancesToInvalidate,
            IOutputInvalidator<ProductInstanceId> invalidator)
        {
            // A null collection from the instances provider means there is nothing to invalidate.
            if (instancesToInvalidate is null)
            {
                return;
            }

            invalidator.InvalidateOutputs(instancesToInvalidate);
        }
    }
}
