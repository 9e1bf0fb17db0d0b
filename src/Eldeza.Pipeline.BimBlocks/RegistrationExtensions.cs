using System;
using System.Collections.Generic;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.FamiliesAttaching;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.BasicBlocks;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;
using Prisarix.Collections.WriteProtected;
using Prisarix.Common.Guard;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Metody zdefiniowane w klasie <see cref="RegistrationExtensions"/> zwiększają poziom abstrakcji korzystania z bloków budujących obrazy produktów.
/// </summary>
public static class RegistrationExtensions
{
    /// <summary>
    /// Metoda tworzy rejestrację bloku służącego do uzyskiwania obrazu produktu na podstawie identyfiaktora modelu.
    /// </summary>
    /// <param name="registration">
    /// Rejestracja bloku budującego obraz produktu.
    /// </param>
    /// <param name="fullIdRegistration">
    /// Rejestracja bloku służącego do uzyskania "pełnego" identyfikatora na podstawie identyfikatora modelu.
    /// </param>
    /// <param name="calculationBlockStorage">
    /// Magazyn rejestracji bloków budujących obraz produktu i innych bloków budujących pomocniczych obrazów.
    /// </param>
    public static IRegistration<IConcurrentCalculationBlock<ModelId, TData>, ModelId, TData> WithShrunkIdAccess<TData>(
      this IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, TData>, RepositoryObjectId, TData> registration,
      IRegistration<IConcurrentModelIdToRepositoryObjectIdProvider, ModelId, RepositoryObjectId> fullIdRegistration,
      ICalculationBlockStorage calculationBlockStorage)
    {
        Guard.ThrowIf.Argument.IsNull(fullIdRegistration, nameof(fullIdRegistration));
        Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));
        Guard.ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));

        // The factory lambda is static, so it can use only the registrations passed after it.
        // Those arguments must match, in order, the generic registration types listed here. This
        // overload uses GetLightWeightBlock, while the aggregation and attaching methods use
        // GetBlock.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<ModelId, TData>, ModelId, TData,
            IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, TData>, RepositoryObjectId, TData>,
            IRegistration<IConcurrentModelIdToRepositoryObjectIdProvider, ModelId, RepositoryObjectId>>(static (context, innerRegistration, innerFullIdRegistration) => {
            // Each DeclareDependency call registers the inner registration as a dependency of the
            // block being built and returns the block to use. The two results are passed to the
            // selector in the same order as they are declared.
            var featureByFullIdProvider = context.DeclareDependency(innerRegistration);
            var fullIdProvider = context.DeclareDependency(innerFullIdRegistration);
            return new ConcurrentProductDataSelectorByModelId<TData>(featureByFullIdProvider, fullIdProvider);
        }, registration, fullIdRegistration);
    }
    /// <summary>
    /// This is an overload that looks up data by view rather than by model identifier. Its input
    /// and output are both RepositoryObjectId based, and the result is wrapped in Optional because
    /// the view-of-family provider itself returns an Optional identifier. It needs both the
    /// view-of-family provider and the view family ids provider.
    /// </summary>
    public static IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>> WithShrunkIdAccess<TData>(
      this IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, TData>, RepositoryObjectId, TData> registration,
      IRegistration<IConcurrentViewOfFamilyProvider, RepositoryObjectId, Optional<RepositoryObjectId>> fullIdRegistration,
      IRegistration<IConcurrentViewFamilyIdsProvider, RepositoryObjectId, IReadOnlyCollection<FamilyId>> viewFamiliesRegistration,
      ICalculationBlockStorage calculationBlockStorage)
    {
        Guard.ThrowIf.Argument.IsNull(viewFamiliesRegistration, nameof(viewFamiliesRegistration));
        Guard.ThrowIf.Argument.IsNull(fullIdRegistration, nameof(fullIdRegistration));
        Guard.ThrowIf.Argument.IsNull(registration, nameof(registration));
        Guard.ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));

        // The three registrations after the lambda are passed positionally. registration,
        // fullIdRegistration and viewFamiliesRegistration map to the lambda's second, third and
        // fourth parameters. Swapping two of them of different types fails to compile, but the
        // order must still follow the generic list.
        return calculationBlockStorage.GetLightWeightBlock<
            IConcurrentCalculationBlock<RepositoryObjectId, Optional<TData>>, RepositoryObjectId, Optional<TData>,
            IRegistration<IConcurrentCalculationBlock<RepositoryObjectId, TData>, RepositoryObjectId, TData>,
            IRegistration<IConcurrentViewOfFamilyProvider, RepositoryObjectId, Optional<RepositoryObjectId>>,
            IRegistration<IConcurrentViewFamilyIdsProvider, RepositoryObjectId, IReadOnlyCollection<FamilyId>>>(static (context, innerRegistration, innerFullIdRegistration, innerViewFamiliesRegistration) => {
            // The three dependencies are declared in the same order as the selector's constructor
            // parameters.
            var featureBlock = context.DeclareDependency(innerRegistration);
            var fullIdProvider = context.DeclareDependency(innerFullIdRegistration);
            var viewFamilyIdsProvider = context.DeclareDependency(innerViewFamiliesRegistration);
            return new ConcurrentViewDataSelectorByItsFamilyId<TData>(featureBlock, fullIdProvider, viewFamilyIdsProvider);
        }, registration, fullIdRegistration, viewFamiliesRegistration);
    }

    /// <summary>
    /// Metoda tworzy rejestrację bloku realizującego agregację uzyskiwanych obrazów produktów na wejściu.
    /// </summary>
    /// <param name="originalRegistration">
    /// Rejestracja bloku uzyskującego obraz produktu.
    /// </param>
    /// <param name="initialValue">
    /// Pierwsza wartość agregacji.
    /// </param>
    /// <param name="aggregator">
    /// Funkcja realizująca operację agregacji.
    /// </param>
    /// <typeparam name="TInput">
    /// Typ danych obrazu produktu uzyskiwany na wejściu. Jeśli ma postać Optional typ generyczny Optional jest pomijany.
    /// </typeparam>
    /// <typeparam name="TData">
    /// Typ danych agregowanych (modyfikowanych przez funkcję aggregator).
    /// </typeparam>
    /// <typeparam name="TAggregated">
    /// Typ danych zwracany przez rejestrację bloku.
    /// </typeparam>
    public static IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TAggregated>>, ProductInstanceId, Optional<TAggregated>> WithAggregation<TInput, TData, TAggregated>(
      this IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>> originalRegistration,
      TAggregated initialValue,
      Func<TData, TAggregated, TAggregated> aggregator,
      ICalculationBlockStorage calculationBlockStorage)
    {
        // Every argument is checked before any block is requested, so a null never reaches the
        // storage or the factory lambda.
        Guard.ThrowIf.Argument.IsNull(aggregator, nameof(aggregator));
        // initialValue is the starting value that the first aggregator call receives together with
        // the first data item. It is checked like a reference, so a null start value is rejected
        // here rather than inside the aggregator.
        Guard.ThrowIf.Argument.IsNull(initialValue, nameof(initialValue));
        Guard.ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));
        Guard.ThrowIf.Argument.IsNull(originalRegistration, nameof(originalRegistration));

        // The block type requested is IConcurrentProductInstanceAggregator, although the method
        // returns it as a registration of IConcurrentCalculationBlock. initialValue and aggregator
        // are handed to the lambda as arguments, so the static lambda captures nothing.
        return calculationBlockStorage.GetBlock<
            IConcurrentProductInstanceAggregator<TData, TAggregated>, ProductInstanceId, Optional<TAggregated>,
            IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>>,
            TAggregated,
            Func<TData, TAggregated, TAggregated>>(static (context, innerRegistration, innerInitialValue, innerAggregator) =>
        {
            var innerBlock = context.DeclareDependency(innerRegistration);
            // The aggregator receives the inner block's data together with the running TAggregated
            // value and returns the new value. For example, with initialValue 0 and an aggregator
            // that adds a count, input counts 2 and 3 give 5.
            return new ConcurrentProductInstanceAggregator<TData, TAggregated>(innerBlock, innerInitialValue, innerAggregator);
        }, originalRegistration, initialValue, aggregator);
    }

    /// <summary>
    /// Metoda tworzy rejestrację bloku realizującego atachowanie i modyfikowanie rodziny 
    /// </summary>
    /// <param name="originalRegistration">
    /// Rejestracja bloku uzyskującego obraz produktu.
    /// </param>
    /// <param name="instancesOfProductRegistration">
    /// Rejestracja służąca do uzyskania listy instancji produktu na podstawie jego identyfikatora modelu.
    /// </param>
    /// <param name="productsFamiliesRegistration">
    /// Rejestracja provider'a listy atachowanych rodzin produktu na podstawie identyfikatora modelu.
    /// </param>
    /// <param name="productOfInstanceRegistration">
    /// Rejestracja provider'a służąca do uzyskania identyfikatora produktu na podstawie identyfikatora instancji produktu.
    /// </param>
    /// <param name="calculationBlockStorage">
    /// Magazyn rejestracji bloków budujących obraz produktu i innych bloków budujących pomocniczych obrazów.
    /// </param>
    /// <param name="attachingFunc">
    /// Funkcja atachująca rodzinę do instancji produktu.
    /// </param>
    /// <param name="attachingFamilyFactory">
    /// Factory bufora rodziny atachowanej.
    /// </param>
    /// <typeparam name="TData">
    /// Typ danych obrazu produktu uzyskiwanego na wejściu.
    /// </typeparam>
    /// <typeparam name="TFamily">
    /// Typ danych rodziny atachowanej.
    /// </typeparam>
    public static IRegistration<IConcurrentFamilyAttacher<TData, TFamily>, ProductInstanceId, IAttachableFamilyProcessingContext> WithFamilyAttaching<TData, TFamily>(
      this IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>> originalRegistration,
      IRegistration<IConcurrentInstancesOfProductProvider, ModelId, HashSet<ProductInstanceId>> instancesOfProductRegistration,
      IRegistration<IConcurrentProductFamilyIdsProvider<TFamily>, ModelId, IReadOnlyCollection<FamilyId>> productsFamiliesRegistration,
      IRegistration<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>> productOfInstanceRegistration,
      ICalculationBlockStorage calculationBlockStorage,
      Action<TData, IAttachable<TFamily>> attachingFunc,
      IConcurrentSingleAttachingFamilyPendingChangesStorageFactory attachingFamilyFactory)
        where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
    {
        // All seven arguments are guarded, attachingFamilyFactory included, even though it is not
        // among the values forwarded to GetBlock.
        Guard.ThrowIf.Argument.IsNull(productOfInstanceRegistration, nameof(productOfInstanceRegistration));
        Guard.ThrowIf.Argument.IsNull(productsFamiliesRegistration, nameof(productsFamiliesRegistration));
        Guard.ThrowIf.Argument.IsNull(instancesOfProductRegistration, nameof(instancesOfProductRegistration));
        Guard.ThrowIf.Argument.IsNull(attachingFunc, nameof(attachingFunc));
        Guard.ThrowIf.Argument.IsNull(attachingFamilyFactory, nameof(attachingFamilyFactory));
        Guard.ThrowIf.Argument.IsNull(calculationBlockStorage, nameof(calculationBlockStorage));
        Guard.ThrowIf.Argument.IsNull(originalRegistration, nameof(originalRegistration));

        // The result is keyed by ProductInstanceId and yields an
        // IAttachableFamilyProcessingContext. The dependencies look up products by ModelId and by
        // RepositoryObjectId, so the attacher works across three kinds of identifier.
        return calculationBlockStorage.GetBlock<
            IConcurrentFamilyAttacher<TData, TFamily>, ProductInstanceId, IAttachableFamilyProcessingContext,
            IRegistration<IConcurrentCalculationBlock<ProductInstanceId, Optional<TData>>, ProductInstanceId, Optional<TData>>,
            IRegistration<IConcurrentInstancesOfProductProvider, ModelId, HashSet<ProductInstanceId>>,
            IRegistration<IConcurrentProductFamilyIdsProvider<TFamily>, ModelId, IReadOnlyCollection<FamilyId>>,
            IRegistration<IConcurrentProductOfInstanceProvider, RepositoryObjectId, Optional<RepositoryObjectId>>,
            Action<TData, IAttachable<TFamily>>>((context, innerOriginalRegistration, instancesOfProductBlock, productFamiliesBlock, productOfInstanceBlock, innerAttachingFunc) =>
        {
            // This lambda, unlike the others here, is not static. attachingFamilyFactory reaches
            // the attacher by closure, while the other values come in as arguments to GetBlock. To
            // make it a lambda argument too, add it to the generic argument list and pass it after
            // attachingFunc.
            return new ConcurrentFamilyAttacher<TData, TFamily>(
              context.DeclareTaggableDependency(innerOriginalRegistration),
              context.DeclareDependency(productFamiliesBlock),
              context.DeclareDependency(instancesOfProductBlock),
              context.DeclareDependency(productOfInstanceBlock),
              innerAttachingFunc,
              attachingFamilyFactory);
        }, originalRegistration, instancesOfProductRegistration, productsFamiliesRegistration, productOfInstanceRegistration, attachingFunc);
    }
}
