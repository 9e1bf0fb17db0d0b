/*
 * Builds pipelines over family data by chaining calculation-block registrations. Each Select or
 * Where step wraps the current data-block registration in a new one and returns a new builder that
 * carries it. The new builder also gets the same family-ids registrations, storages and outer
 * aggregator. Do and OnDataStopSatisfying end a chain: they pass the final registration to
 * AggregateNonPureBlock. That method wraps the registration with the family-ids provider, and with
 * the attached provider when one is set, and forwards each wrapped registration to the outer
 * aggregator keyed by TId. The builder never mutates its fields, so chains can branch from any
 * intermediate builder.
 */
using System;
using System.Collections.Generic;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using JetBrains.Annotations;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building;

/// <summary>
/// Acts both as the router callers chain on and as an aggregator of FamilyId-keyed blocks. TFacade
/// is not used by the members here; it is only carried into each new builder.
/// </summary>
internal sealed class FamilyPipelineBuilder<TId, TData, TFacade>: IFamilyDescriptionRouter<TData>, INonPureBlocksAggregator<FamilyId>
    where TId: notnull
{
    private readonly IRegistration<IConcurrentCalculationBlock<FamilyId, Optional<TData>>, 
        FamilyId, Optional<TData>> _dataBlockRegistration;
    private readonly IRegistration<IConcurrentFamilyIdsProvider<TId>, TId, IReadOnlyCollection<FamilyId>> _familyIdsProviderRegistration;
    /// <summary>
    /// Optional: when null, aggregation uses only the family-ids provider and skips the second
    /// pass.
    /// </summary>
    private readonly IRegistration<IConcurrentAttachedFamilyIdsProvider<TId>, TId, IReadOnlyCollection<FamilyId>>? _attachedFamilyIdsProviderRegistration;
    private readonly ICalculationBlockStorage _calculationBlockStorage;
    private readonly IDescriptionBlockStorage _descriptionBlockStorage;
    private readonly INonPureBlocksAggregator<TId> _nonPureBlocksAggregator;

    /// <summary>
    /// Every argument except the attached-provider registration is checked for null.
    /// </summary>
    public FamilyPipelineBuilder(
        IRegistration<IConcurrentCalculationBlock<FamilyId, Optional<TData>>, FamilyId, Optional<TData>> dataBlockRegistration, 
        IRegistration<IConcurrentFamilyIdsProvider<TId>, TId, IReadOnlyCollection<FamilyId>> familyIdsProviderRegistration, 
        IRegistration<IConcurrentAttachedFamilyIdsProvider<TId>, TId, IReadOnlyCollection<FamilyId>>? attachedFamilyIdsProviderRegistration, 
        ICalculationBlockStorage calculationBlockStorage, 
        IDescriptionBlockStorage descriptionBlockStorage, 
        INonPureBlocksAggregator<TId> nonPureBlocksAggregator)
    {
        Guard.ThrowIf.Argument.IsNull(familyIdsProviderRegistration);
        Guard.ThrowIf.Argument.IsNull(nonPureBlocksAggregator);
        Guard.ThrowIf.Argument.IsNull(descriptionBlockStorage);
        Guard.ThrowIf.Argument.IsNull(calculationBlockStorage);
        Guard.ThrowIf.Argument.IsNull(dataBlockRegistration);
        
        _dataBlockRegistration = dataBlockRegistration;
        _familyIdsProviderRegistration = familyIdsProviderRegistration;
        _attachedFamilyIdsProviderRegistration = attachedFamilyIdsProviderRegistration;
        _calculationBlockStorage = calculationBlockStorage;
        _descriptionBlockStorage = descriptionBlockStorage;
        _nonPureBlocksAggregator = nonPureBlocksAggregator;
    }
    
    [UsedImplicitly]
    public IFamilyDescriptionRouter<TSelectedData> Select<TSelectedData>(
        Func<TData, TSelectedData> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector);
        // Returns a new builder for the selected type and leaves this one unchanged.
        return CreateWithBlock(_dataBlockRegistration.WithSelect(selector, _calculationBlockStorage));
    }
    
    [UsedImplicitly]
    public IFamilyDescriptionRouter<TSelectedData> SelectLightweight<TSelectedData>(
        Func<TData, TSelectedData> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector);
        return CreateWithBlock(_dataBlockRegistration.WithLightweightSelect(selector, _calculationBlockStorage));
    }

    [UsedImplicitly]
    public IFamilyDescriptionRouter<TData> Where(Func<TData, bool> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        return CreateWithBlock(_dataBlockRegistration.WithWhere(predicate, _calculationBlockStorage));
    }
    
    [UsedImplicitly]
    public IFamilyDescriptionRouter<TData> WhereLightweight(Func<TData, bool> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        return CreateWithBlock(_dataBlockRegistration.WithLightweightWhere(predicate, _calculationBlockStorage));
    }

    /// <summary>
    /// Filters on the family id rather than the data, and is the only step that needs the notifier
    /// and the description block storage.
    /// </summary>
    [UsedImplicitly]
    public IFamilyDescriptionRouter<TData> Where(
        Func<FamilyId, bool> predicate,
        IDescriptionNotifier<FamilyId> notifier)
    {
        Guard.ThrowIf.Argument.IsNull(predicate);
        Guard.ThrowIf.Argument.IsNull(notifier);

        return CreateWithBlock(
            _dataBlockRegistration.WithWhereByInput(predicate, notifier, _descriptionBlockStorage, _calculationBlockStorage));
    }

    [UsedImplicitly]
    public void Do(Action<TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // Ends the chain with no return value: the wrapped block goes to AggregateNonPureBlock for
        // evaluation instead of into a further builder.
        AggregateNonPureBlock(_dataBlockRegistration.WithPureAction(action, _calculationBlockStorage));
    }

    [UsedImplicitly]
    public void Do(Action<FamilyId, TData> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // The overload called is chosen by the delegate type; this one also passes the family id
        // to the action.
        AggregateNonPureBlock(_dataBlockRegistration.WithPureAction(action, _calculationBlockStorage));
    }

    [UsedImplicitly]
    public void OnDataStopSatisfying(Action<FamilyId> action)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        AggregateNonPureBlock(_dataBlockRegistration.WithDataStopSatisfyingPureAction(action, _calculationBlockStorage));
    }

    /// <summary>
    /// Only the data type changes; the providers, both storages and the outer aggregator are reused
    /// as they are, so all steps of a chain share the same storages.
    /// </summary>
    private FamilyPipelineBuilder<TId, TNewData, TFacade> CreateWithBlock<TNewData>(
        IRegistration<IConcurrentCalculationBlock<FamilyId, Optional<TNewData>>, FamilyId, Optional<TNewData>> block) =>
        new(block, 
            _familyIdsProviderRegistration, _attachedFamilyIdsProviderRegistration, 
            _calculationBlockStorage, _descriptionBlockStorage,
            _nonPureBlocksAggregator);

    public void AggregateNonPureBlock<T>(
        IRegistration<IConcurrentCalculationBlock<FamilyId, T>, FamilyId, T> registration)
    {
        Guard.ThrowIf.Argument.IsNull(registration);
        // The registration is wrapped so that it is tied to the family ids produced from a TId.
        // This lets the outer aggregator, which works on TId, take blocks that work on FamilyId.
        var aggregatedRegistration = registration.WithNonPureAggregationWithReevaluation(
            _familyIdsProviderRegistration, _calculationBlockStorage);
        _nonPureBlocksAggregator.AggregateNonPureBlock(aggregatedRegistration);

        // For example, with an attached provider set, one Do call gives two aggregated
        // registrations, one per provider, both built from the same unwrapped registration.
        if (_attachedFamilyIdsProviderRegistration is not null)
        {
            aggregatedRegistration = registration.WithNonPureAggregationWithReevaluation(
                _attachedFamilyIdsProviderRegistration, _calculationBlockStorage);
            _nonPureBlocksAggregator.AggregateNonPureBlock(aggregatedRegistration);
        }
    }
}
