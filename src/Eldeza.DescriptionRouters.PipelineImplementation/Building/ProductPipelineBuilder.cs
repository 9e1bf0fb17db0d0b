/*
 * Builds a chain of calculation-block registrations for product data. Each fluent call wraps the
 * current registration in a new one and returns a fresh builder, leaving this one unchanged. Data
 * flows as Optional values keyed by RepositoryObjectId. Routing calls re-key it to ModelId, join
 * it with description or family provider blocks, and hand it to instance, view or family builders.
 * Action calls end a branch: their blocks are wrapped for non-pure aggregation over the products
 * in the repository and passed to the shared aggregator. Both storages and the aggregator are
 * carried unchanged into every derived builder.
 */
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.Pipeline;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.BimBlocks;
using Prisarix.Common.Extensions;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.Pipeline.BasicBlocks;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

/// <summary>
/// One step of the product routing chain, holding only readonly fields. It also acts as the
/// ModelId-level aggregator: the instance, view and family builders receive it as `this`, so their
/// non-pure blocks come back through AggregateNonPureBlock here.
/// </summary>
internal sealed class ProductPipelineBuilder<TData> :
    IProductDescriptionRouter<TData>,
    IProductContentSelector,
    // Внутренний контракт:
    INonPureBlocksAggregator<ModelId>
{
    #region Private fields

    /// <summary>
    /// Head of the chain: a registration for a block mapping each RepositoryObjectId to
    /// Optional&lt;TData&gt;. Methods derive new registrations from it but never reassign it, so
    /// one builder can branch into several independent chains.
    /// </summary>
    private readonly IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> _dataBlockRegistration;
    private readonly ICalculationBlockStorage                                                                                            _calculationBlockStorage;
    private readonly IDescriptionBlockStorage                                                                                            _descriptionBlockStorage;
    /// <summary>
    /// Final receiver of non-pure blocks. It is keyed by None rather than ModelId, so blocks are
    /// first aggregated over the repository's products in AggregateNonPureBlock before they are
    /// handed to it.
    /// </summary>
    private readonly INonPureBlocksAggregator<None>                                                                                      _nonPureBlocksAggregator;

    #endregion


    #region Constructors

    public ProductPipelineBuilder
    (
        IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> dataBlockRegistration,
        ICalculationBlockStorage                                                                                            calculationBlockStorage,
        IDescriptionBlockStorage                                                                                            descriptionBlockStorage,
        INonPureBlocksAggregator<None>                                                                                      nonPureBlocksAggregator
    )
    {
        // All four dependencies are required. Without these checks, a null would surface only
        // later, when a chain step calls into storage or aggregation.
        Guard.ThrowIf.Argument.IsNull(nonPureBlocksAggregator, nameof(nonPureBlocksAggregator));
        Guard.ThrowIf.Argument.IsNull(descriptionBlockStorage, nameof(descriptionBlockStorage));
        Guard.ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));
        Guard.ThrowIf.Argument.IsNull(dataBlockRegistration,   nameof(dataBlockRegistration));

        _dataBlockRegistration  = dataBlockRegistration;
        _calculationBlockStorage = calculationBlockStorage;
        _descriptionBlockStorage = descriptionBlockStorage;
        _nonPureBlocksAggregator = nonPureBlocksAggregator;
    }

    #endregion


    #region Public and explicit methods

    /// <summary>
    /// Runs the caller's selector against this builder seen as an IProductContentSelector. The
    /// CastTo step expects the result to also be an IProductItemContentSelectorPipelineBuilder, as
    /// the builders made by SelectInstances, SelectTopInstances and SelectViews are.
    /// </summary>
    public IProductDescriptionRouter<(IReadOnlyCollection<TAdditionalData> additionalData, TData data)>
        With<TAdditionalData>(Func<IProductContentSelector, IProductItemContentSelector<TAdditionalData>> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

        // The selection is aggregated using the description storage and turned into an Optional
        // block. It is then joined with the current data, which yields the (additionalData, data)
        // pair exposed by the returned router.
        var dataWithAdditionalData =
                selector(this)
               .CastTo<IProductItemContentSelectorPipelineBuilder<TAdditionalData>>()
               .GetAggregatedBlockRegistration(_descriptionBlockStorage)
               .ToOptional(_calculationBlockStorage)
               .JoinWith
                (
                    _dataBlockRegistration,
                    _calculationBlockStorage
                );

        return CreateWithBlock(dataWithAdditionalData);
    }

    /// <summary>
    /// Re-keys the data from RepositoryObjectId to ModelId, then updates the input so each product
    /// instance id is mapped to the model id of its top object. The data found there is joined with
    /// the TInstanceDescription provider block.
    /// </summary>
    public IInstanceDescriptionRouter<(TData data, TInstanceDescription description)>
        ForInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription
    {
        var descriptionProviderBlock = _descriptionBlockStorage.GetProductInstanceDescriptionProviderBlockRegistration<TInstanceDescription>();
        var dataByIdBlock =
                _dataBlockRegistration
               .WithShrunkIdAccess(_descriptionBlockStorage.GetModelIdToRepositoryObjectIdProviderRegistration(), _calculationBlockStorage)
               .WithUpdatedInputSelect(IdSelector.ProductInstanceIdToModelIdOfTopObject, _calculationBlockStorage)
               .JoinWith(descriptionProviderBlock, _calculationBlockStorage);

        // `this` is passed as the aggregator, so actions registered on the instance router return
        // to AggregateNonPureBlock here.
        return new ProductInstancePipelineBuilder<(TData, TInstanceDescription)>
        (
            dataByIdBlock,
            _calculationBlockStorage,
            _descriptionBlockStorage,
            this
        );
    }

    /// <summary>
    /// Unlike ForInstances, this first projects the data to a dictionary keyed by
    /// ProductInstanceId. WithOwnEntrySelect then pairs each instance with its own entry rather
    /// than with the whole TData.
    /// </summary>
    public IInstanceDescriptionRouter<(TEntry entry, TInstanceDescription description)>
        ForInstanceEntries<TEntry, TInstanceDescription>(Func<TData, ConstantDictionary<ProductInstanceId, TEntry>> entriesSelector)
        where TInstanceDescription : class, IProductInstanceDescription
    {
        Guard.ThrowIf.Argument.IsNull(entriesSelector, nameof(entriesSelector));

        var descriptionProviderBlock = _descriptionBlockStorage.GetProductInstanceDescriptionProviderBlockRegistration<TInstanceDescription>();
        var entryByInstanceDataByIdBlock =
                _dataBlockRegistration
               .WithLightweightSelect(entriesSelector, _calculationBlockStorage)
               .WithShrunkIdAccess(_descriptionBlockStorage.GetModelIdToRepositoryObjectIdProviderRegistration(), _calculationBlockStorage)
               .WithOwnEntrySelect(IdSelector.ProductInstanceIdToModelIdOfTopObject, _calculationBlockStorage)
               .JoinWith(descriptionProviderBlock, _calculationBlockStorage);

        return new ProductInstancePipelineBuilder<(TEntry, TInstanceDescription)>
        (
            entryByInstanceDataByIdBlock,
            _calculationBlockStorage,
            _descriptionBlockStorage,
            this
        );
    }

    /// <summary>
    /// Uses the same re-keying as ForInstances, but the input select maps RepositoryObjectId
    /// directly to ModelId rather than going through a top object.
    /// </summary>
    public IViewDescriptionRouter<(TData data, TViewDescription description)> ForViews<TViewDescription>()
        where TViewDescription : class, IViewDescription
    {
        var descriptionProviderBlock = _descriptionBlockStorage.GetViewDescriptionProviderBlockRegistration<TViewDescription>();
        var dataByIdBlock =
                _dataBlockRegistration
               .WithShrunkIdAccess(_descriptionBlockStorage.GetModelIdToRepositoryObjectIdProviderRegistration(), _calculationBlockStorage)
               .WithInputSelect(IdSelector.RepositoryObjectIdToModelId, _calculationBlockStorage)
               .JoinWith(descriptionProviderBlock, _calculationBlockStorage);

        return new ViewPipelineBuilder<(TData, TViewDescription)>
        (
            dataByIdBlock,
            _calculationBlockStorage,
            _descriptionBlockStorage,
            this
        );
    }

    public IFamilyDescriptionRouter<(TData data, TFacade family)> ForFamilies<TFacade>()
        where TFacade : class, IFamilyFacadeBase
    {
        // Keeps only facades that are TFacade and then casts them, so the cast in the select step
        // cannot fail. Families with other facade types drop out before the join.
        var familyProviderBlockWithFilteringAndConversion =
                _descriptionBlockStorage.GetFamilyFacadeProviderBlockRegistration()
               .WithLightweightWhere(facade => facade is TFacade, _calculationBlockStorage)
               .WithLightweightSelect(facade => (TFacade)facade, _calculationBlockStorage);

        // Data is looked up through the model id of the family's top object and joined with the
        // filtered facade block.
        var dataByIdBlock =
                _dataBlockRegistration
               .WithShrunkIdAccess(_descriptionBlockStorage.GetModelIdToRepositoryObjectIdProviderRegistration(), _calculationBlockStorage)
               .WithInputSelect(IdSelector.FamilyIdToModelIdOfTopObject, _calculationBlockStorage)
               .JoinWith(familyProviderBlockWithFilteringAndConversion, _calculationBlockStorage);

        // Supplies the TFacade families of a product. No attached-family-id provider is given at
        // product level, so that argument is null.
        var familyFacadeDataByIdToFamilyIdDataProvider = _descriptionBlockStorage.GetFamiliesOfProductProviderRegistration<TFacade>();
        return new FamilyPipelineBuilder<ModelId, (TData _, TFacade facade), TFacade>
        (
            dataByIdBlock,
            familyFacadeDataByIdToFamilyIdDataProvider,
            attachedFamilyIdsProviderRegistration: null,
            _calculationBlockStorage,
            _descriptionBlockStorage,
            this
        );
    }

    /// <summary>
    /// Returns a router over the filtered block. WhereLightweight differs only in using
    /// WithLightweightWhere to build the block.
    /// </summary>
    public IProductDescriptionRouter<TData> Where(Func<TData, bool> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        var filteredDataBlock = _dataBlockRegistration.WithWhere(predicate, _calculationBlockStorage);
        return CreateWithBlock(filteredDataBlock);
    }

    public IProductDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        var filteredDataBlock = _dataBlockRegistration.WithLightweightWhere(predicate, _calculationBlockStorage);
        return CreateWithBlock(filteredDataBlock);
    }

    /// <summary>
    /// The derived builder changes only the data type to TSelectedData. SelectLightweight differs
    /// only in using WithLightweightSelect.
    /// </summary>
    public IProductDescriptionRouter<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

        var selectedDataBlock = _dataBlockRegistration.WithSelect(selector, _calculationBlockStorage);
        return CreateWithBlock(selectedDataBlock);
    }

    public IProductDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

        var selectedDataBlock = _dataBlockRegistration.WithLightweightSelect(selector, _calculationBlockStorage);
        return CreateWithBlock(selectedDataBlock);
    }

    /// <summary>
    /// Filters by the object id instead of the data. The notifier and description storage go to
    /// WithWhereByInput together with the predicate.
    /// </summary>
    public IProductDescriptionRouter<TData> Where
    (
        Func<RepositoryObjectId,            bool>                    predicate,
        IDescriptionNotifier<RepositoryObjectId> notifier
    )
    {
        Guard.ThrowIf.Argument.IsNull(notifier,  nameof(notifier));
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        var filteredDataBlock =
                _dataBlockRegistration
               .WithWhereByInput(predicate, notifier, _descriptionBlockStorage, _calculationBlockStorage);

        return CreateWithBlock(filteredDataBlock);
    }

    /// <summary>
    /// Returns nothing, so it closes this branch of the chain. The action block goes to
    /// AggregateNonPureBlock.
    /// </summary>
    public void Do(Action<TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));

        // The action is attached while the data is still keyed by RepositoryObjectId. Only the
        // resulting block is re-keyed to ModelId, which AggregateNonPureBlock requires.
        var actionBlock =
                _dataBlockRegistration
               .WithAction(action, _calculationBlockStorage)
               .WithShrunkIdAccess(_descriptionBlockStorage.GetModelIdToRepositoryObjectIdProviderRegistration(), _calculationBlockStorage);
        AggregateNonPureBlock(actionBlock);
    }

    /// <summary>
    /// Same steps as Do(Action&lt;TData&gt;), but the action also receives the RepositoryObjectId.
    /// </summary>
    public void Do(Action<RepositoryObjectId, TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));

        var actionBlock =
            _dataBlockRegistration
               .WithAction(action, _calculationBlockStorage)
               .WithShrunkIdAccess(_descriptionBlockStorage.GetModelIdToRepositoryObjectIdProviderRegistration(), _calculationBlockStorage);
        AggregateNonPureBlock(actionBlock);
    }

    /// <summary>
    /// Builds the block with WithDataStopSatisfyingAction, which hands the action only the id. It
    /// then goes through the same re-keying and aggregation as Do.
    /// </summary>
    public void OnDataStopSatisfying(Action<RepositoryObjectId> action)
    {
        Guard.ThrowIf.Argument.IsNull(action, nameof(action));

        var actionBlock =
            _dataBlockRegistration
               .WithDataStopSatisfyingAction(action, _calculationBlockStorage)
               .WithShrunkIdAccess(_descriptionBlockStorage.GetModelIdToRepositoryObjectIdProviderRegistration(), _calculationBlockStorage);
        AggregateNonPureBlock(actionBlock);
    }

    /// <summary>
    /// Content selectors meant for With. Each fetches the provider block for the requested
    /// description type and wraps it in a builder that With later casts and aggregates.
    /// </summary>
    public IProductItemContentSelector<TInstanceDescription> SelectInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription
    {
        var descriptionProviderBlock = _descriptionBlockStorage.GetProductInstanceDescriptionProviderBlockRegistration<TInstanceDescription>();
        return new ProductInstanceContentSelectorPipelineBuilder<TInstanceDescription>(descriptionProviderBlock, _calculationBlockStorage, _descriptionBlockStorage);
    }

    /// <summary>
    /// Uses the same provider block as SelectInstances and differs only in the builder type it
    /// returns.
    /// </summary>
    public IProductItemContentSelector<TInstanceDescription> SelectTopInstances<TInstanceDescription>()
        where TInstanceDescription : class, IProductInstanceDescription
    {
        var descriptionProviderBlock = _descriptionBlockStorage.GetProductInstanceDescriptionProviderBlockRegistration<TInstanceDescription>();
        return new ProductInstanceTopContentSelectorPipelineBuilder<TInstanceDescription>(descriptionProviderBlock, _calculationBlockStorage, _descriptionBlockStorage);
    }

    /// <summary>
    /// Uses the view description provider instead of the instance one.
    /// </summary>
    public IProductItemContentSelector<TViewDescription> SelectViews<TViewDescription>()
        where TViewDescription : class, IViewDescription
    {
        var descriptionProviderBlock = _descriptionBlockStorage.GetViewDescriptionProviderBlockRegistration<TViewDescription>();
        return new ViewContentSelectorPipelineBuilder<TViewDescription>(descriptionProviderBlock, _calculationBlockStorage, _descriptionBlockStorage);
    }

    /// <summary>
    /// Shared entry for non-pure blocks from this chain and from any builder given `this`. Each
    /// block is wrapped using the products-in-repository provider before it is forwarded.
    /// </summary>
    public void AggregateNonPureBlock<T>(IRegistration<IConcurrentCalculationBlock<ModelId, T>, ModelId, T> registration)
    {
        Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));

        var aggregatedBlock =
                registration
               .WithNonPureAggregation(_descriptionBlockStorage.GetProductsInRepositoryProviderRegistration(), _calculationBlockStorage);
        // Forwards the aggregated block to the outer aggregator, so all branches end in the same
        // place.
        _nonPureBlocksAggregator.AggregateNonPureBlock(aggregatedBlock);
    }

    #endregion


    #region Private methods

    /// <summary>
    /// Copies both storages and the aggregator into a builder for the new block, so every derived
    /// router shares them with this one.
    /// </summary>
    private ProductPipelineBuilder<TNewData> CreateWithBlock<TNewData>
    (
        IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TNewData>>, RepositoryObjectId, Optional<TNewData>> newBlock
    ) =>
        new ProductPipelineBuilder<TNewData>
        (
            newBlock,
            _calculationBlockStorage,
            _descriptionBlockStorage,
            _nonPureBlocksAggregator
        );

    #endregion
}
