/*
 * Builds repository-level pipelines by wrapping a registration of a block that turns no input
 * (None) into an optional TData, with each fluent call producing a new registration and a fresh
 * builder around it. Both storages pass unchanged into every builder it creates, so all steps of a
 * chain register into the same calculation and description storage. Select and Where steps return
 * new builders and leave the current one untouched. Do and OnDataStopSatisfying end a chain by
 * registering a terminal block through AggregateNonPureBlock. With and ForProducts join the
 * current data with product description blocks.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
    /// <summary>
    /// Acts as the repository router, its content selector and the non-pure block aggregator at
    /// once, so it can pass itself wherever any of these is expected.
    /// </summary>
    internal sealed class RepositoryPipelineBuilder<TData> : IRepositoryDescriptionRouter<TData>, IRepositoryContentSelector, INonPureBlocksAggregator<None>
    {
        /// <summary>
        /// Readonly source for every derived registration; no method replaces it, so one builder
        /// can branch into several independent chains.
        /// </summary>
        private readonly IRegistration<IConcurrentCalculationBlock<None, Optional<TData>>, None, Optional<TData>> _dataBlockRegistration;
        private readonly ICalculationBlockStorage _calculationBlockStorage;
        private readonly IDescriptionBlockStorage _descriptionBlockStorage;

        public RepositoryPipelineBuilder(
            IRegistration<IConcurrentCalculationBlock<None, Optional<TData>>, None, Optional<TData>> dataBlockRegistration,
            ICalculationBlockStorage calculationBlockStorage,
            IDescriptionBlockStorage descriptionBlockStorage)
        {
            ThrowIf.Argument.IsNull(descriptionBlockStorage, nameof(descriptionBlockStorage));
            ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));
            ThrowIf.Argument.IsNull(dataBlockRegistration, nameof(dataBlockRegistration));
            _dataBlockRegistration = dataBlockRegistration;
            _calculationBlockStorage = calculationBlockStorage;
            _descriptionBlockStorage = descriptionBlockStorage;
        }

        /// <summary>
        /// Returns a router over pairs of the selected product data collection and the current
        /// data.
        /// </summary>
        public IRepositoryDescriptionRouter<(IReadOnlyCollection<TAdditionalData> additionalData, TData data)> With<TAdditionalData>(Func<IRepositoryContentSelector, IProductContentSelector<TAdditionalData>> selector)
        {
            ThrowIf.Argument.IsNull(selector, nameof(selector));
            // The explicit cast requires the selector to return an object that also implements
            // IProductContentSelectorPipelineBuilder, such as the one SelectProducts creates; any
            // other implementation throws InvalidCastException here.
            var r = (IProductContentSelectorPipelineBuilder<TAdditionalData>)selector.Invoke(this);
            // The aggregated block is made optional and then joined with the current data block,
            // so the joined output is the pair that the new builder's TData describes.
            var b1 = r.GetAggregatedBlockRegistration(_descriptionBlockStorage)
                      .ToOptional(_calculationBlockStorage)
                      .JoinWith(_dataBlockRegistration, _calculationBlockStorage);
            return new RepositoryPipelineBuilder<(IReadOnlyCollection<TAdditionalData>, TData)>(b1, _calculationBlockStorage, _descriptionBlockStorage);
        }

        /// <summary>
        /// The new selector reads product descriptions of TProductData from the description storage
        /// and registers its steps in the shared calculation storage.
        /// </summary>
        public IProductContentSelector<TProductData> SelectProducts<TProductData>() where TProductData : class, ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription =>
            new ProductContentSelectorPipelineBuilder<TProductData>(_descriptionBlockStorage.GetProductDescriptionProviderBlockRegistration<TProductData>(), _calculationBlockStorage);

        public IProductDescriptionRouter<(TData, TProductData)> ForProducts<TProductData>() where TProductData : class, ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.IProductDescription
        {
            IRegistration<IConcurrentProductDescriptionProvider<TProductData>, RepositoryObjectId, Optional<TProductData>> b2 = _descriptionBlockStorage.GetProductDescriptionProviderBlockRegistration<TProductData>();
            // Discards the object id so the repository data block, which takes None, can sit
            // alongside a block keyed by RepositoryObjectId.
            Func<RepositoryObjectId, None> none = _ => default;
            // After the input adaptation both blocks take a RepositoryObjectId, which lets
            // JoinWith pair the repository data with each product's description.
            var b3 = _dataBlockRegistration.WithInputSelect(none, _calculationBlockStorage)
                                           .JoinWith(b2, _calculationBlockStorage);
            // Passes this builder as well, typed as the aggregator of None-input non-pure blocks.
            return new ProductPipelineBuilder<(TData, TProductData)>(b3, _calculationBlockStorage, _descriptionBlockStorage, this);
        }

        public IRepositoryDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector)
        {
            ThrowIf.Argument.IsNull(selector, nameof(selector));
            // Differs from SelectLightweight only in the extension that builds the step.
            var b2 = _dataBlockRegistration.WithSelect(selector, _calculationBlockStorage);
            return new RepositoryPipelineBuilder<TSelectedData>(b2, _calculationBlockStorage, _descriptionBlockStorage);
        }

        public IRepositoryDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector)
        {
            ThrowIf.Argument.IsNull(selector, nameof(selector));
            var b2 = _dataBlockRegistration.WithLightweightSelect(selector, _calculationBlockStorage);
            return new RepositoryPipelineBuilder<TSelectedData>(b2, _calculationBlockStorage, _descriptionBlockStorage);
        }

        public IRepositoryDescriptionRouter<TData> Where(Func<TData, bool> predicate)
        {
            ThrowIf.Argument.IsNull(predicate, nameof(predicate));
            // The returned builder keeps the TData type, since filtering does not change it.
            var b2 = _dataBlockRegistration.WithWhere(predicate, _calculationBlockStorage);
            return new RepositoryPipelineBuilder<TData>(b2, _calculationBlockStorage, _descriptionBlockStorage);
        }

        public IRepositoryDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate)
        {
            ThrowIf.Argument.IsNull(predicate, nameof(predicate));
            var b2 = _dataBlockRegistration.WithLightweightWhere(predicate, _calculationBlockStorage);
            return new RepositoryPipelineBuilder<TData>(b2, _calculationBlockStorage, _descriptionBlockStorage);
        }

        public void Do(Action<TData> action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));
            // The action step is not returned as a builder; it is registered as a terminal block
            // instead.
            var b2 = _dataBlockRegistration.WithAction(action, _calculationBlockStorage);
            AggregateNonPureBlock(b2);
        }

        public void OnDataStopSatisfying(Action action)
        {
            ThrowIf.Argument.IsNull(action, nameof(action));
            // The action takes no data, so it only reacts to the change in whether data is
            // present.
            var b2 = _dataBlockRegistration.WithDataStopSatisfyingAction(action, _calculationBlockStorage);
            AggregateNonPureBlock(b2);
        }

        public void AggregateNonPureBlock<T>(IRegistration<IConcurrentCalculationBlock<None, T>, None, T> registration)
        {
            ThrowIf.Argument.IsNull(registration, nameof(registration));
            // The terminal block is registered in the shared calculation storage and the returned
            // value is not kept.
            registration.WithTerminalBlock(_calculationBlockStorage);
        }
    }
}
