/*
 * Builds a chain of calculation blocks keyed by RepositoryObjectId that yield Optional data for
 * each object. Each Where, Select or WithFamilyFacades call wraps the current registration in one
 * more block and returns a new builder for the resulting data type. The new builder shares the
 * same two storages, and the current builder is left unchanged, so several chains can branch from
 * one builder. GetAggregatedBlockRegistration ends a chain by collecting the chain's results at
 * model level, then re-keys that block so it is again addressed by RepositoryObjectId.
 */
using Eldeza.Bim;
using Eldeza.Bim.Descriptions;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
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
  /// The class implements both the builder and the selector interface, so each new builder can be
  /// returned wherever either interface is expected.
  /// </summary>
  internal sealed class ViewContentSelectorPipelineBuilder<TData>: IProductItemContentSelectorPipelineBuilder<TData>, IProductItemContentSelector<TData>
  {
    /// <summary>
    /// The last block of the chain so far; every new step is built on top of this registration, and
    /// nothing replaces it afterwards.
    /// </summary>
    private readonly IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> _registration;
    private readonly ICalculationBlockStorage _calculationBlockStorage;
    private readonly IDescriptionBlockStorage _descriptionBlockStorage;

    public ViewContentSelectorPipelineBuilder(
      IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> registration,
      ICalculationBlockStorage calculationBlockStorage,
      IDescriptionBlockStorage descriptionBlockStorage)
    {
      Guard.ThrowIf.Argument.IsNull(descriptionBlockStorage, nameof(descriptionBlockStorage));
      Guard.ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));
      Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));

      _registration = registration;
      _calculationBlockStorage = calculationBlockStorage;
      _descriptionBlockStorage = descriptionBlockStorage;
    }

    public IProductItemContentSelector<TData> Where(System.Func<TData, bool> predicate)
    {
      Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
      // The data type stays TData; only the registration changes, and a new builder is returned
      // around it.
      return CreateWithBlock(_registration.WithWhere(predicate, _calculationBlockStorage));
    }

    public IProductItemContentSelector<TData> WhereLightweight(System.Func<TData, bool> predicate)
    {
      Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));
      return CreateWithBlock(_registration.WithLightweightWhere(predicate, _calculationBlockStorage));
    }

    public IProductItemContentSelector<TSelectedData> Select<TSelectedData>(System.Func<TData, TSelectedData> selector)
    {
      Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));
      // Changes the data type to TSelectedData, so the builder that comes back is generic over the
      // new type.
      return CreateWithBlock(_registration.WithSelect(selector, _calculationBlockStorage));
    }

    public IProductItemContentSelector<TSelectedData> SelectLightweight<TSelectedData>(System.Func<TData, TSelectedData> selector)
    {
      Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));
      return CreateWithBlock(_registration.WithLightweightSelect(selector, _calculationBlockStorage));
    }

    public IProductItemContentSelector<TResult> WithFamilyFacades<TResult>(System.Func<TData, IReadOnlyCollection<FamilyId>> familyIds, System.Func<TData, IReadOnlyDictionary<FamilyId, IFamilyFacadeBase>, TResult> combine)
    {
      Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
      Guard.ThrowIf.Argument.IsNull(combine, nameof(combine));
      // The family facade provider registration is fetched from the description storage on each
      // call. combine then receives the data together with a dictionary of facades for the ids
      // that familyIds returns for that data.
      return CreateWithBlock(_registration.WithFamilyFacades(familyIds, combine, _descriptionBlockStorage.GetFamilyFacadeProviderBlockRegistration(), _calculationBlockStorage));
    }

    public IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, IReadOnlyCollection<TData>>, RepositoryObjectId, IReadOnlyCollection<TData>> GetAggregatedBlockRegistration(IDescriptionBlockStorage blockStorage)
    {
      Guard.ThrowIf.Argument.IsNull(blockStorage, nameof(blockStorage));

      // Requests from the calculation storage a ModelId-keyed block built from two dependencies:
      // the views-of-product provider and this chain's registration. The factory declares both
      // through the context before building a ConcurrentViewDescriptionsCollector from them.
      // WithInputSelect then maps each RepositoryObjectId to its ModelId, so callers address the
      // block by object id. The views provider comes from the blockStorage argument, not from the
      // stored description storage.
      return _calculationBlockStorage.GetBlock<IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<TData>>, ModelId, IReadOnlyCollection<TData>, IRegistration<IConcurrentViewsOfProductProvider, ModelId, IReadOnlyCollection<RepositoryObjectId>>, IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>>>(
          (IDependenciesContext context, 
          IRegistration<IConcurrentViewsOfProductProvider, ModelId, IReadOnlyCollection<RepositoryObjectId>> viewsInsideProductProviderRegistration,
          IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> viewDescriptionProviderRegistration) =>
            new ConcurrentViewDescriptionsCollector<TData>(
              context.DeclareDependency(viewsInsideProductProviderRegistration),
              context.DeclareDependency(viewDescriptionProviderRegistration)),
          blockStorage.GetViewsOfProductProviderRegistration(),
          _registration).WithInputSelect(RouterSelectors.RepositoryObjectIdToModelId, _calculationBlockStorage);
    }

    private ViewContentSelectorPipelineBuilder<TNewData> CreateWithBlock<TNewData>(
      IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TNewData>>, RepositoryObjectId, Optional<TNewData>> registration)
    {
      // Carries both storages over unchanged, so every builder in a chain uses the same storages.
      return new ViewContentSelectorPipelineBuilder<TNewData>(registration, _calculationBlockStorage, _descriptionBlockStorage);
    }
  }
}
