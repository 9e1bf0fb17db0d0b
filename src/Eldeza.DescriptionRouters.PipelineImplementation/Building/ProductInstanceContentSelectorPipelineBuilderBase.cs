/*
 * Builds chains of calculation blocks that compute an optional TData for each product instance.
 * The builder holds the registration of the chain so far and two block storages. Each fluent
 * method wraps that registration in one more stage and hands it to the derived class's
 * CreateWithBlock, so the current builder keeps its own chain. GetAggregatedBlockRegistration ends
 * a chain by collecting the per-instance values of a model, keyed by repository object.
 */
using Eldeza.Bim;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;

namespace Eldeza.DescriptionRouters.PipelineImplementation.Building
{
   abstract class ProductInstanceContentSelectorPipelineBuilderBase<TData> : IProductItemContentSelectorPipelineBuilder<TData>
   {
      /// <summary>
      /// Registration of the chain built so far. Every fluent method reads it and wraps it, and
      /// none of them reassigns it.
      /// </summary>
      private protected readonly IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>> Registration;
      private protected readonly ICalculationBlockStorage CalculationBlockStorage;
      private protected readonly IDescriptionBlockStorage DescriptionBlockStorage;

      /// <summary>
      /// Derived classes build a new builder of their own kind around the extended registration.
      /// This keeps the base class unaware of the concrete type, and lets one builder branch into
      /// several independent chains.
      /// </summary>
      protected abstract ProductInstanceContentSelectorPipelineBuilderBase<TNewData> CreateWithBlock<TNewData>(IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TNewData>>, ProductInstanceId, Optional<TNewData>> block);

      protected ProductInstanceContentSelectorPipelineBuilderBase(IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>> registration, ICalculationBlockStorage calculationBlockStorage, IDescriptionBlockStorage descriptionBlockStorage)
      {
         // A null argument throws here, before any field is set.
         Guard.ThrowIf.Argument.IsNull(descriptionBlockStorage);
         Guard.ThrowIf.Argument.IsNull(calculationBlockStorage);
         Guard.ThrowIf.Argument.IsNull(registration);

         Registration = registration;
         CalculationBlockStorage = calculationBlockStorage;
         DescriptionBlockStorage = descriptionBlockStorage;
      }

      public IProductItemContentSelector<TData> Where(Func<TData, bool> predicate)
      {
         Guard.ThrowIf.Argument.IsNull(predicate);

         // The predicate is given each TData value, and the new stage is registered in
         // CalculationBlockStorage.
         return CreateWithBlock(Registration.WithWhere(predicate, CalculationBlockStorage));
      }

      public IProductItemContentSelector<TData> WhereLightweight(Func<TData, bool> predicate)
      {
         Guard.ThrowIf.Argument.IsNull(predicate);

         // Same filter as Where, but registered through the lightweight variant of the stage.
         return CreateWithBlock(Registration.WithLightweightWhere(predicate, CalculationBlockStorage));
      }

      public IProductItemContentSelector<TSelectedData> Select<TSelectedData>(Func<TData, TSelectedData> selector)
      {
         Guard.ThrowIf.Argument.IsNull(selector);

         return CreateWithBlock(Registration.WithSelect(selector, CalculationBlockStorage));
      }

      public IProductItemContentSelector<TSelectedData> SelectLightweight<TSelectedData>(Func<TData, TSelectedData> selector)
      {
         Guard.ThrowIf.Argument.IsNull(selector);

         // Same projection as Select, but registered through the lightweight variant of the stage.
         return CreateWithBlock(Registration.WithLightweightSelect(selector, CalculationBlockStorage));
      }

      public IProductItemContentSelector<TResult> WithFamilyFacades<TResult>(Func<TData, IReadOnlyCollection<FamilyId>> familyIds, Func<TData, IReadOnlyDictionary<FamilyId, ModelsRepository.PredefinedFamilies.IFamilyFacadeBase>, TResult> combine)
      {
         Guard.ThrowIf.Argument.IsNull(familyIds);
         Guard.ThrowIf.Argument.IsNull(combine);

         // The family-facade provider is combined with the attached-family-facade provider through
         // FirstNotNoneWith. The family-facade provider is the receiver and the attached one the
         // fallback argument.
         var attachedFamilies = DescriptionBlockStorage.GetFamilyFacadeProviderBlockRegistration().FirstNotNoneWith(DescriptionBlockStorage.GetAttachedFamilyFacadeProviderBlockRegistration(), CalculationBlockStorage);

         // familyIds picks the families each value needs. combine merges the value with the
         // dictionary of facades resolved for those ids into TResult.
         return CreateWithBlock(Registration.WithFamilyFacades(familyIds, combine, attachedFamilies, CalculationBlockStorage));
      }

      public IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, IReadOnlyCollection<TData>>, RepositoryObjectId, IReadOnlyCollection<TData>> GetAggregatedBlockRegistration(IDescriptionBlockStorage blockStorage)
      {
         Guard.ThrowIf.Argument.IsNull(blockStorage);

         // GetBlock registers a collector whose two dependencies are declared on the context.
         // Those dependencies are the instances-per-model provider from the derived class and the
         // per-instance chain. The key selector maps instance ids to distinct model ids, so
         // instances from models A, A and B yield keys A and B. WithInputSelect then lets callers
         // query by RepositoryObjectId, which RouterSelectors converts to a ModelId.
         return CalculationBlockStorage
            .GetBlock<IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<TData>>, ModelId, IReadOnlyCollection<TData>, IRegistration<IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<ProductInstanceId>>, ModelId, IReadOnlyCollection<ProductInstanceId>>, IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>>>
            (
               (context, instanceInsideProductProviderRegistration, instanceDescriptionProviderRegistration)
               => new ConcurrentInstancesDescriptionsCollector<ModelId, TData>
               (
                  context.DeclareDependency(instanceInsideProductProviderRegistration),
                  context.DeclareDependency(instanceDescriptionProviderRegistration),
                  ids => ids.Select(id => id.TopObjectId.ModelId).Distinct()
               ),
               GetInstancesInProductProvider(blockStorage),
               Registration
            )
            .WithInputSelect<RepositoryObjectId, IReadOnlyCollection<TData>, ModelId>
            (
               RouterSelectors.RepositoryObjectIdToModelId,
               CalculationBlockStorage
            );
      }

      /// <summary>
      /// Derived classes supply the product instances found for a model. The aggregated collector
      /// reads them as its first dependency.
      /// </summary>
      protected abstract IRegistration<IConcurrentCalculationBlock<ModelId, IReadOnlyCollection<ProductInstanceId>>, ModelId, IReadOnlyCollection<ProductInstanceId>> GetInstancesInProductProvider(IDescriptionBlockStorage blockStorage);
   }
}
