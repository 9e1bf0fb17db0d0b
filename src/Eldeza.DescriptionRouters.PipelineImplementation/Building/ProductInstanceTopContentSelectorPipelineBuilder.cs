/*
 * Builds content-selector pipeline registrations for product instances using the "top" instance
 * providers of the description block storage. The base class drives construction. This subclass
 * supplies the top-instances-in-product provider, and when the data type changes it rebuilds
 * itself around the new per-instance block, so chained builders keep the top variant and the same
 * storages. Through the interface it also registers an aggregating block that combines a
 * top-instances-in-instance provider with this builder's per-instance registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using System.Collections.Immutable;
using Eldeza.Functional;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
    internal sealed class ProductInstanceTopContentSelectorPipelineBuilder<TData>
        :   ProductInstanceContentSelectorPipelineBuilderBase<TData>, 
            IProductInstanceContentSelectorPipelineBuilder<TData>
    {
        public ProductInstanceTopContentSelectorPipelineBuilder(
            IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>> registration, 
            ICalculationBlockStorage calculationBlockStorage, 
            IDescriptionBlockStorage descriptionBlockStorage)
                : base(registration, calculationBlockStorage, descriptionBlockStorage)
        {
            Guard.ThrowIf.Argument.IsNull(descriptionBlockStorage, nameof(descriptionBlockStorage));
            Guard.ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));
            Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));
        }

        /// <summary>
        /// Chooses which provider lists a model's product instances; returning the top-instances
        /// registration is what distinguishes this builder from other variants.
        /// </summary>
        protected override IRegistration<IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<ProductInstanceId>>, ModelId, IReadOnlyCollection<ProductInstanceId>> GetInstancesInProductProvider(
            IDescriptionBlockStorage blockStorage)
        {
            Guard.ThrowIf.Argument.IsNull(blockStorage, nameof(blockStorage));

            return blockStorage.GetTopInstancesInProductProviderRegistration();
        }

        /// <summary>
        /// Each data-type change produces a new builder of this same class that shares both
        /// storages, so later steps still resolve top-instance providers.
        /// </summary>
        protected override ProductInstanceContentSelectorPipelineBuilderBase<TNewData> CreateWithBlock<TNewData>(
            IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TNewData>>, ProductInstanceId, Optional<TNewData>> block)
        {
            Guard.ThrowIf.Argument.IsNull(block, nameof(block));

            return new ProductInstanceTopContentSelectorPipelineBuilder<TNewData>(block, CalculationBlockStorage, DescriptionBlockStorage);
        }

        /// <summary>
        /// Explicit interface implementation, reachable only through the interface, and it reads
        /// providers from the passed storage rather than the stored field.
        /// </summary>
        IRegistration<IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<TData>>, ProductInstanceId, IReadOnlyCollection<TData>> IProductInstanceContentSelectorPipelineBuilder<TData>.GetAggregatedBlockRegistration(
            IDescriptionBlockStorage blockStorage)
        {
            Guard.ThrowIf.Argument.IsNull(blockStorage, nameof(blockStorage));

            // The lambda's two registration parameters bind, in order, to the two registrations
            // listed after it, and each is declared as a dependency of the collector.
            return CalculationBlockStorage.GetBlock<IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<TData> >, ProductInstanceId, IReadOnlyCollection<TData>, IRegistration<IConcurrentCalculationBlock<ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>, ProductInstanceId, IReadOnlyCollection<ProductInstanceId>>, IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>>>(
                    (context, topInstancesInsideInstanceProviderRegistration, instanceDescriptionProviderRegistration) =>
                        new ConcurrentInstancesDescriptionsCollector<ProductInstanceId, TData>(
                            context.DeclareDependency(topInstancesInsideInstanceProviderRegistration), 
                            context.DeclareDependency(instanceDescriptionProviderRegistration),
                            GetOwnerIds),
                    blockStorage.GetTopInstancesInInstanceProviderRegistration(),
                    Registration);
        }

        /// <summary>
        /// Drops ids whose context is empty and maps the rest to their bottom instance id; e.g. two
        /// ids sharing a bottom instance yield one owner, and empty input yields an empty set.
        /// </summary>
        private static IEnumerable<ProductInstanceId> GetOwnerIds(IReadOnlyCollection<ProductInstanceId> ids)
        {
            var result = new HashSet<ProductInstanceId>(ids.Count);
            foreach (var id in ids)
                if(!id.IsContextEmpty)
                    result.Add(id.GetBottomInstanceId());

            return result;
        }
    }
}
