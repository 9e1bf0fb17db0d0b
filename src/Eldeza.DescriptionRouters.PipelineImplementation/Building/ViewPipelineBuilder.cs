/*
 * Builds a pipeline over views keyed by RepositoryObjectId. Pure steps wrap the current data
 * registration and return a new builder: Select, Where and WithFamilyFacades. Terminal steps
 * return nothing: Do and OnDataStopSatisfying wrap the chain in an action block and pass it to
 * AggregateNonPureBlock. That method re-keys the block to model level and hands it to the shared
 * model aggregator. ForFamilies switches to a family-keyed pipeline and passes this builder as its
 * aggregator, so its non-pure blocks also pass through AggregateNonPureBlock. Every builder in one
 * chain shares the same storages and aggregator.
 */
using Eldeza.Bim;
using Eldeza.Bim.Descriptions;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Prisarix.Common.Guard;
using System.Collections.Generic;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
  /// <summary>
  /// The class implements INonPureBlocksAggregator&lt;RepositoryObjectId&gt; so that ForFamilies
  /// can pass this builder on as an aggregator.
  /// </summary>
  internal sealed class ViewPipelineBuilder<TData>: IViewDescriptionRouter<TData>, INonPureBlocksAggregator<RepositoryObjectId>
  {
    private readonly IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> _dataBlockRegistration;
    private readonly ICalculationBlockStorage _calculationBlockStorage;
    private readonly IDescriptionBlockStorage _descriptionBlockStorage;
    /// <summary>
    /// The model-level aggregator shared by every builder derived from this one; it receives all
    /// action blocks.
    /// </summary>
    private readonly INonPureBlocksAggregator<ModelId> _nonPureBlocksAggregator;

    public ViewPipelineBuilder(
      IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> dataBlockRegistration,
      ICalculationBlockStorage calculationBlockStorage,
      IDescriptionBlockStorage descriptionBlockStorage,
      INonPureBlocksAggregator<ModelId> nonPureBlocksAggregator)
    {
      Guard.ThrowIf.Argument.IsNull(nonPureBlocksAggregator, nameof(nonPureBlocksAggregator));
      Guard.ThrowIf.Argument.IsNull(descriptionBlockStorage, nameof(descriptionBlockStorage));
      Guard.ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));
      Guard.ThrowIf.Argument.IsNull(dataBlockRegistration, nameof(dataBlockRegistration));

      _dataBlockRegistration = dataBlockRegistration;
      _calculationBlockStorage = calculationBlockStorage;
      _descriptionBlockStorage = descriptionBlockStorage;
      _nonPureBlocksAggregator = nonPureBlocksAggregator;
    }

    public IFamilyDescriptionRouter<(TData data, TFacade facade)> ForFamilies<TFacade>()
      where TFacade : class, IFamilyFacadeBase
    {
      // Narrows the facade provider to facades of type TFacade. The cast in the select step cannot
      // fail, because the preceding filter keeps only facades that pass the same type test.
      var familyNotificationsBlockRegistration = _descriptionBlockStorage.GetFamilyFacadeProviderBlockRegistration()
        .WithLightweightWhere(facade => facade is TFacade, _calculationBlockStorage)
        .WithLightweightSelect(facade => (TFacade)facade, _calculationBlockStorage);

      // Moves this view-keyed chain onto families of type TFacade through the view-of-family and
      // families-of-view providers. The two lightweight steps drop results whose tuple has no
      // value and unwrap the rest. Input is then mapped from FamilyId to RepositoryObjectId, and
      // each result is joined with that family's facade.
      var familyNotificationsBlockRegistrationOfSpecifiedType =
        _dataBlockRegistration
          .WithShrunkIdAccess(
            _descriptionBlockStorage.GetViewOfFamilyProviderRegistration(),
            _descriptionBlockStorage.GetFamiliesOfViewProviderRegistration<TFacade>(),
            _calculationBlockStorage)
          .WithLightweightWhere(tuple => tuple.HasValue, _calculationBlockStorage)
          .WithLightweightSelect(tuple => tuple.Value, _calculationBlockStorage)
          .WithInputSelect(IdSelector.FamilyIdToRepositoryObjectId, _calculationBlockStorage)
          .JoinWith(familyNotificationsBlockRegistration, _calculationBlockStorage);

      // This builder is passed as the aggregator, so action blocks from the family pipeline are
      // re-keyed through AggregateNonPureBlock here.
      return new FamilyPipelineBuilder<RepositoryObjectId, (TData data, TFacade facade), TFacade>(
        familyNotificationsBlockRegistrationOfSpecifiedType,
        _descriptionBlockStorage.GetFamiliesOfViewProviderRegistration<TFacade>(), 
        null,
        _calculationBlockStorage,
        _descriptionBlockStorage,
        this);
    }

    public IViewDescriptionRouter<TSelectedData> Select<TSelectedData>(System.Func<TData, TSelectedData> selector)
    {
      Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));
      return CreateWithBlock(_dataBlockRegistration.WithSelect(selector, _calculationBlockStorage));
    }

    public IViewDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(System.Func<TData, TSelectedData> selector)
    {
      Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));
      return CreateWithBlock(_dataBlockRegistration.WithLightweightSelect(selector, _calculationBlockStorage));
    }

    public IViewDescriptionRouter<TResult> WithFamilyFacades<TResult>(System.Func<TData, IReadOnlyCollection<FamilyId>> familyIds, System.Func<TData, IReadOnlyDictionary<FamilyId, IFamilyFacadeBase>, TResult> combine)
    {
      Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
      Guard.ThrowIf.Argument.IsNull(combine, nameof(combine));
      return CreateWithBlock(_dataBlockRegistration.WithFamilyFacades(familyIds, combine, _descriptionBlockStorage.GetFamilyFacadeProviderBlockRegistration(), _calculationBlockStorage));
    }

    public IViewDescriptionRouter<TData> Where(System.Func<TData, bool> predicate)
    {
      Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
      return CreateWithBlock(_dataBlockRegistration.WithWhere(predicate, _calculationBlockStorage));
    }

    public IViewDescriptionRouter<TData> WhereLightweight(System.Func<TData, bool> predicate)
    {
      Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
      return CreateWithBlock(_dataBlockRegistration.WithLightweightWhere(predicate, _calculationBlockStorage));
    }

    /// <summary>
    /// Unlike the other Where overloads, the predicate tests the object id rather than the data.
    /// The notifier and the description storage are passed along with it to WithWhereByInput.
    /// </summary>
    public IViewDescriptionRouter<TData> Where(System.Func<RepositoryObjectId, bool> predicate, IDescriptionNotifier<RepositoryObjectId> notifier)
    {
      Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
      Guard.ThrowIf.Argument.IsNull(notifier, nameof(notifier));
      return CreateWithBlock(_dataBlockRegistration.WithWhereByInput(predicate, notifier, _descriptionBlockStorage, _calculationBlockStorage));
    }

    public void Do(System.Action<TData> action)
    {
      Guard.ThrowIf.Argument.IsNull(action, nameof(action));
      // Do ends the chain: nothing is returned, and the action block is registered only through
      // the aggregator.
      AggregateNonPureBlock(_dataBlockRegistration.WithAction(action, _calculationBlockStorage));
    }

    public void Do(System.Action<RepositoryObjectId, TData> action)
    {
      Guard.ThrowIf.Argument.IsNull(action, nameof(action));
      // Same as the overload above, except that the action also receives the object id.
      AggregateNonPureBlock(_dataBlockRegistration.WithAction(action, _calculationBlockStorage));
    }

    public void OnDataStopSatisfying(System.Action<RepositoryObjectId> action)
    {
      Guard.ThrowIf.Argument.IsNull(action, nameof(action));
      // Registers an action that receives the id of an object whose data stops satisfying the
      // chain.
      AggregateNonPureBlock(_dataBlockRegistration.WithDataStopSatisfyingAction(action, _calculationBlockStorage));
    }

    private ViewPipelineBuilder<TNewData> CreateWithBlock<TNewData>(IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TNewData>>, RepositoryObjectId, Optional<TNewData>> block)
    {
      // Passes the storages and the aggregator on unchanged, so actions from any derived builder
      // reach the same aggregator.
      return new ViewPipelineBuilder<TNewData>(block, _calculationBlockStorage, _descriptionBlockStorage, _nonPureBlocksAggregator);
    }

    public void AggregateNonPureBlock<T>(IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, T>, RepositoryObjectId, T> registration)
    {
      Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));

      // Wraps the object-level block with the views-of-product provider, which yields a
      // ModelId-keyed registration that the model aggregator accepts.
      var modelRegistration = registration
        .WithNonPureAggregation(_descriptionBlockStorage.GetViewsOfProductProviderRegistration(), _calculationBlockStorage);
      _nonPureBlocksAggregator.AggregateNonPureBlock(modelRegistration);
    }
  }
}
