/*
 * Builds data-flow pipelines keyed by product instance. Each fluent step derives a new block
 * registration from the current one and wraps it in a fresh builder, so earlier builders stay
 * usable. The calculation storage, description storage and model-level aggregator pass unchanged
 * into every builder derived from this one. Do and OnDataStopSatisfying end a chain: their block
 * is lifted to the owning product and handed to the model-level aggregator. The builder also
 * serves as the content selector that With passes to its callback.
 */
using System;
using System.Collections.Generic;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.Pipeline;
using Eldeza.Functional;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Pipeline.Building;
using static Eldeza.Bim.RouterSelectors;
using Eldeza.Pipeline.BimBlocks;
using static Prisarix.Common.Guard.ThrowIf;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
	/// <summary>
	/// Generic over the data carried per product instance; every derived builder changes only this
	/// type and the data registration.
	/// </summary>
	internal sealed class ProductInstancePipelineBuilder<TData>:
		IInstanceDescriptionRouter<TData>,
		IProductInstanceContentSelector,
		INonPureBlocksAggregator<ProductInstanceId>
	{
		/// <summary>
		/// Registration of the block producing the current Optional data for each
		/// ProductInstanceId; each step derives from it and leaves it unchanged.
		/// </summary>
		private readonly IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>>
			_dataBlockRegistration;
		/// <summary>
		/// Storage that every derived block registration is created in; passed to nearly every
		/// extension call so new blocks share one storage.
		/// </summary>
		private readonly ICalculationBlockStorage _calculationBlockStorage;
		/// <summary>
		/// Source of provider registrations (descriptions, facades, families, product ownership)
		/// used as inputs when extending the pipeline.
		/// </summary>
		private readonly IDescriptionBlockStorage _descriptionBlockStorage;
		/// <summary>
		/// Model-level sink that receives side-effect blocks after AggregateNonPureBlock lifts them
		/// from instance to product level.
		/// </summary>
		private readonly INonPureBlocksAggregator<ModelId> _nonPureBlocksAggregator;

		public ProductInstancePipelineBuilder(
			IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId,
				Optional<TData>> dataBlockRegistration, ICalculationBlockStorage calculationBlockStorage,
			IDescriptionBlockStorage descriptionBlockStorage, INonPureBlocksAggregator<ModelId> nonPureBlocksAggregator)
		{
			Argument.IsNull(nonPureBlocksAggregator);
			Argument.IsNull(descriptionBlockStorage);
			Argument.IsNull(calculationBlockStorage);
			Argument.IsNull(dataBlockRegistration);
			_dataBlockRegistration = dataBlockRegistration;
			_calculationBlockStorage = calculationBlockStorage;
			_descriptionBlockStorage = descriptionBlockStorage;
			_nonPureBlocksAggregator = nonPureBlocksAggregator;
		}

		/// <summary>
		/// The callback receives this builder as its content selector; its result is cast to the
		/// pipeline-builder interface, so a selector returning any other implementation throws
		/// InvalidCastException. The selected collection is made Optional and then joined with the
		/// current data, pairing both per instance.
		/// </summary>
		public IInstanceDescriptionRouter<(IReadOnlyCollection<TAdditionalData> AdditionalData, TData Data)> With<TAdditionalData>(
			Func<IProductInstanceContentSelector, IProductItemContentSelector<TAdditionalData>>
				selector)
		{
			Argument.IsNull(selector);
			IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<(IReadOnlyCollection<TAdditionalData> AdditionalData, TData Data)>>
				, ProductInstanceId, Optional<(IReadOnlyCollection<TAdditionalData> AdditionalData, TData Data)>> newRegistration = ((IProductInstanceContentSelectorPipelineBuilder<TAdditionalData>)selector(this)).GetAggregatedBlockRegistration(_descriptionBlockStorage)
					.ToOptional(_calculationBlockStorage)
					.JoinWith(_dataBlockRegistration, _calculationBlockStorage);
			return CreateWithBlock(newRegistration);
		}

		/// <summary>
		/// Looks up the product owning each instance: instance ids are mapped to repository object
		/// ids for the provider's input, its output is wrapped in ProductId, and the result is
		/// joined with the current data. The resulting builder shares the same storages and
		/// aggregator as CreateWithBlock would give it.
		/// </summary>
		public IInstanceDescriptionRouter<(ProductId Product, TData Data)> WithBaseProduct()
		{
			return new ProductInstancePipelineBuilder<(ProductId Product, TData Data)>(
				_descriptionBlockStorage
					.GetProductOfProductInstanceProviderRegistration()
					.WithInputSelect(ProductInstanceIdToRepositoryObjectId, _calculationBlockStorage)
					.WithLightweightSelect(id => new ProductId(id), _calculationBlockStorage)
					.JoinWith(_dataBlockRegistration,
						_calculationBlockStorage),
				_calculationBlockStorage,
				_descriptionBlockStorage, _nonPureBlocksAggregator);
		}

		/// <summary>
		/// The facade provider is keyed by ProductInstanceId already, so it joins with the current
		/// data with no input mapping.
		/// </summary>
		public IInstanceDescriptionRouter<(TFacade Facade, TData Data)> WithFacadeEvenIfNotAttached<TFacade>()
			where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TFacade>>, ProductInstanceId, Optional<TFacade>> facadeBlockRegistration = _descriptionBlockStorage
				.GetFacadeEvenIfNotAttachedProviderRegistration<TFacade>();
			return CreateWithBlock(facadeBlockRegistration.JoinWith(_dataBlockRegistration,
				_calculationBlockStorage));
		}

		/// <summary>
		/// Switches to a family-keyed pipeline. Facades come from all-family and attached-family
		/// providers combined by FirstNotNoneWith, and only those of type TFacade are kept.
		/// </summary>
		public IFamilyDescriptionRouter<(TData Data, TFacade Facade)> ForFamilies<TFacade>()
			where TFacade : class, IFamilyFacadeBase
		{
			IRegistration<IConcurrentFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>>
				allFamilyFacadeProviderRegistration = _descriptionBlockStorage.GetFamilyFacadeProviderBlockRegistration();
			IRegistration<IConcurrentAttachedFamilyFacadeProvider, FamilyId, Optional<IFamilyFacadeBase>>
				attachedFamilyFacadeProviderRegistration =
					_descriptionBlockStorage.GetAttachedFamilyFacadeProviderBlockRegistration();
			IRegistration<IConcurrentCalculationBlock<FamilyId, Optional<TFacade>>, FamilyId, Optional<TFacade>>
				familyFacadeProviderRegistration = allFamilyFacadeProviderRegistration
					.FirstNotNoneWith(attachedFamilyFacadeProviderRegistration, _calculationBlockStorage)
					.WithLightweightWhere(facade => facade is TFacade, _calculationBlockStorage).WithLightweightSelect(facade => (TFacade)facade, _calculationBlockStorage);
			// Re-keys the instance data by FamilyId through the family-to-instance selector, so it
			// can be joined with the family-keyed facade block.
			var registration = _dataBlockRegistration.WithInputSelect(
				IdSelector.ProductInstanceOfFamilyIdSelector, _calculationBlockStorage)
				.JoinWith(familyFacadeProviderRegistration, _calculationBlockStorage);
			return new FamilyPipelineBuilder<ProductInstanceId, (TData Data, TFacade Facade), TFacade>(
				registration,
				_descriptionBlockStorage.GetFamiliesOfProductInstanceProviderRegistration<TFacade>(),
				_descriptionBlockStorage
					.GetAttachedFamiliesOfProductInstanceProviderRegistration<TFacade>(), _calculationBlockStorage,
				_descriptionBlockStorage, this);
		}

		public IInstanceDescriptionRouter<SurfaceIncutPoints> SelectNotEmptySurfaceIncutPoints(
			Func<TData, ProductInstanceId> idSelector)
		{
			Argument.IsNull(idSelector);
			// The selector picks the instance id out of each data value; that id drives the
			// incut-point lookup.
			var registration = _dataBlockRegistration.WithLightweightSelect(idSelector, _calculationBlockStorage).WithSelectNotEmptyIncutPoints(_descriptionBlockStorage, _calculationBlockStorage);
			return CreateWithBlock(registration);
		}

		public IInstanceDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector)
		{
			Argument.IsNull(selector);
			// Select and SelectLightweight differ only in the registration extension used; both
			// keep the instance key and swap the data type.
			return CreateWithBlock(_dataBlockRegistration.WithSelect(selector, _calculationBlockStorage));
		}

		public IInstanceDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector)
		{
			Argument.IsNull(selector);
			return CreateWithBlock(_dataBlockRegistration.WithLightweightSelect(selector, _calculationBlockStorage));
		}

		public IInstanceDescriptionRouter<TData> Where(Func<TData, bool> predicate)
		{
			Argument.IsNull(predicate);
			return CreateWithBlock(_dataBlockRegistration.WithWhere(predicate, _calculationBlockStorage));
		}

		public IInstanceDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate)
		{
			Argument.IsNull(predicate);
			return CreateWithBlock(_dataBlockRegistration.WithLightweightWhere(predicate, _calculationBlockStorage));
		}

		/// <summary>
		/// Unlike the data-based Where, the predicate here tests the instance id, and the notifier
		/// is passed along with it to the filtering block.
		/// </summary>
		public IInstanceDescriptionRouter<TData> Where(Func<ProductInstanceId, bool> predicate, IDescriptionNotifier<ProductInstanceId> notifier)
		{
			Argument.IsNull(predicate);
			Argument.IsNull(notifier);
			return CreateWithBlock(_dataBlockRegistration.WithWhereByInput(predicate, notifier, _descriptionBlockStorage,
				_calculationBlockStorage));
		}

		public IInstanceDescriptionRouter<(TData Data, TAggregatedData AggregatedData)> Aggregate<TAggregatedData>(TAggregatedData initialValue, Func<TData, TAggregatedData, TAggregatedData> aggregatingFunc)
		{
			Argument.IsNull(aggregatingFunc);
			Argument.IsNull(initialValue);
			// The aggregation registration is built from the data registration and then joined
			// back with it, so each result pairs the instance's own data with the aggregated
			// value.
			var aggregationRegistration =  _dataBlockRegistration.WithAggregation<ProductInstanceId, TData, TAggregatedData>(initialValue,
				aggregatingFunc, _calculationBlockStorage);
			var jointRegistration = 
			    _dataBlockRegistration.JoinWith(aggregationRegistration, _calculationBlockStorage);
			return CreateWithBlock(jointRegistration);
		}

		/// <summary>
		/// Registers the attaching block in the description storage as a side effect and returns
		/// this unchanged, so the chain's data and registration stay the same.
		/// </summary>
		public IInstanceDescriptionRouter<TData> Attach<TFamily>(
			Action<TData, IAttachable<TFamily>> action) where TFamily : class, IPredefinedFamilyFacade, ISingleFamilyFacade
		{
			Argument.IsNull(action);
			_descriptionBlockStorage.RegisterFamilyAttachingBlock<TData, TFamily>(_dataBlockRegistration, action);
			return this;
		}

		/// <summary>
		/// Terminal step: returns nothing, and the action block only takes effect through the
		/// aggregator.
		/// </summary>
		public void Do(Action<TData> action)
		{
			Argument.IsNull(action);
			AggregateNonPureBlock(_dataBlockRegistration.WithPureAction(action, _calculationBlockStorage));
		}

		/// <summary>
		/// Same as the other Do, but the action also receives the instance id.
		/// </summary>
		public void Do(Action<ProductInstanceId, TData> action)
		{
			Argument.IsNull(action);
			AggregateNonPureBlock(_dataBlockRegistration.WithPureAction(action, _calculationBlockStorage));
		}

		/// <summary>
		/// Terminal step whose action is given the id of an instance whose data no longer satisfies
		/// the pipeline.
		/// </summary>
		public void OnDataStopSatisfying(Action<ProductInstanceId> action)
		{
			Argument.IsNull(action);
			AggregateNonPureBlock(_dataBlockRegistration.WithDataStopSatisfyingPureAction(action, _calculationBlockStorage));
		}

		/// <summary>
		/// Keeps the three shared dependencies and swaps in only the new data registration.
		/// </summary>
		private ProductInstancePipelineBuilder<TNewData>
			CreateWithBlock<TNewData>(
				IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TNewData>>, ProductInstanceId,
					Optional<TNewData>> block)
		{
			return new ProductInstancePipelineBuilder<TNewData>(block, _calculationBlockStorage, _descriptionBlockStorage,
				_nonPureBlocksAggregator);
		}
		/// <summary>
		/// Lifts an instance-keyed side-effect block to model level: the instances-in-product
		/// provider and the owner-product selector let it be re-evaluated per product before it
		/// reaches the model aggregator.
		/// </summary>
		public void AggregateNonPureBlock<T>(IRegistration<IConcurrentCalculationBlock<ProductInstanceId, T>, ProductInstanceId, T> registration)
		{
			Argument.IsNull(registration);
			var modelBlockRegistration = registration
				.WithNonPureAggregationWithReevaluation(_descriptionBlockStorage.GetInstancesInProductProviderRegistration(), IdSelector.ProductInstanceIdToOwnerProduct,
					_calculationBlockStorage);
			_nonPureBlocksAggregator.AggregateNonPureBlock(modelBlockRegistration);
		}

		/// <summary>
		/// SelectInstances and SelectTopInstances read the same description provider and differ
		/// only in the content-selector builder they return.
		/// </summary>
		public IProductItemContentSelector<TInstanceDescription> SelectInstances<TInstanceDescription>() where TInstanceDescription : class, IProductInstanceDescription
		{
			var descriptionProviderBlock =
				_descriptionBlockStorage.GetProductInstanceDescriptionProviderBlockRegistration<TInstanceDescription>();
			return new ProductInstanceContentSelectorPipelineBuilder<TInstanceDescription>(descriptionProviderBlock, _calculationBlockStorage, _descriptionBlockStorage);
		}

		public IProductItemContentSelector<TInstanceDescription> SelectTopInstances<TInstanceDescription>() where TInstanceDescription : class, IProductInstanceDescription
		{
			var descriptionProviderBlock =
				_descriptionBlockStorage.GetProductInstanceDescriptionProviderBlockRegistration<TInstanceDescription>();
			return new ProductInstanceTopContentSelectorPipelineBuilder<TInstanceDescription>(
				descriptionProviderBlock, _calculationBlockStorage, _descriptionBlockStorage);
		}
	}
}
