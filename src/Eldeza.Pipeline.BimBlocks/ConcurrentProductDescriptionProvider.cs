/*
 * Supplies product descriptions keyed by repository object id by filling in the hooks of the
 * shared description-provider base. Changed product models from the product-families dependency
 * are mapped to repository object ids and yielded as changed inputs, while changed facades come
 * straight from the facade dependency. Families of an element are read by the element's model id,
 * facades by family id, and backward references by mapping a family's model id to a repository
 * object id. The three dependency fields are set once in the constructor and only read afterwards.
 */
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Блок прогнозирования данных в изделии
/// </summary>
/// <typeparam name="TDescription">Тип описания, который потребляется за Dependency цепочкой BIM-блоков</typeparam>
public sealed class ConcurrentProductDescriptionProvider<TDescription> :
    ConcurrentDescriptionProviderBase<TDescription, ProductDescriptionInfo, RepositoryObjectId>,
    IConcurrentProductDescriptionProvider<TDescription>
    where TDescription : class, IProductDescription
{
    private readonly IDependency<IConcurrentFamilyFacadeProvider> _facadeDependency;
    /// <summary>
    /// Keyed by product model id; its result pairs the families grouped by facade with a
    /// persistence flag, which GetFamilies passes on unchanged.
    /// </summary>
    private readonly IDependencyWithUpdatedState<IConcurrentAllFamiliesIdsOfProductProvider> _productFamiliesDependency;
    /// <summary>
    /// Shared by GetChangedInputs and TryGetBackwardReference, so both turn model ids into
    /// repository object ids the same way.
    /// </summary>
    private readonly IDependency<IConcurrentModelIdToRepositoryObjectIdProvider> _modelIdToRepositoryObjectIdProvider;

    /// <summary>
    /// Создаёт экземпляр ConcurrentProductDescriptionProvider
    /// </summary>
    /// <param name="facadeDependency">Зависимость от блока, который предоставляет фасад семейства</param>
    /// <param name="productFamiliesDependency">Зависимость от блока, который предоставляет семейства изделия</param>
    /// <param name="modelIdToRepositoryObjectIdProvider">Зависимость от блока, конвертирующего идентификатор модели в идентификатор в репозитории</param>
    /// <param name="familyTypeProvider">Зависимость от блока, предоставляющего информацию о типе семейства</param>
    /// <param name="familyFacadeSchema">Конкурентная схема фасадов семейств</param>
    public ConcurrentProductDescriptionProvider(
        IDependency<IConcurrentFamilyFacadeProvider> facadeDependency,
        IDependencyWithUpdatedState<IConcurrentAllFamiliesIdsOfProductProvider> productFamiliesDependency,
        IDependency<IConcurrentModelIdToRepositoryObjectIdProvider> modelIdToRepositoryObjectIdProvider,
        IDependency<IConcurrentFamilyTypeProvider> familyTypeProvider,
        IConcurrentFamilyFacadeSchema familyFacadeSchema)
        : base(familyTypeProvider, familyFacadeSchema)
    {
        Guard.ThrowIf.Argument.IsNull(familyTypeProvider, nameof(familyTypeProvider));
        Guard.ThrowIf.Argument.IsNull(modelIdToRepositoryObjectIdProvider, nameof(modelIdToRepositoryObjectIdProvider));
        Guard.ThrowIf.Argument.IsNull(facadeDependency, nameof(facadeDependency));
        Guard.ThrowIf.Argument.IsNull(productFamiliesDependency, nameof(productFamiliesDependency));
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));

        _facadeDependency = facadeDependency;
        _productFamiliesDependency = productFamiliesDependency;
        _modelIdToRepositoryObjectIdProvider = modelIdToRepositoryObjectIdProvider;
    }

    protected override bool TryGetBackwardReference(IDependenciesEvaluator evaluator, FamilyId family, out RepositoryObjectId result)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        // The reference is the repository object id mapped from the model that holds the family's
        // data object. For example, a family whose data object lies in model M yields the id
        // mapped from M.
        result = evaluator.GetData(_modelIdToRepositoryObjectIdProvider, family.DataObjectId.ModelId);
        // Always reports success, since the mapping dependency returns an id for any model id
        // rather than an optional.
        return true;
    }

    protected override IEnumerable<FamilyId> GetChangedFacades(IChangedInputsProvider changedInputsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

        return changedInputsProvider.GetChangedInputs(_facadeDependency);
    }

    protected override IFamilyFacadeBase? TryGetFacade(IDependenciesEvaluator evaluator, FamilyId input)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        Optional<IFamilyFacadeBase> facade = evaluator.GetData(_facadeDependency, input);

        // An empty Optional from the facade dependency is turned into null, the form the
        // override's signature uses for a missing facade.
        if (!facade.HasValue)
            return null;

        return facade.Value;
    }

    protected override IEnumerable<RepositoryObjectId> GetChangedInputs(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

        // This is an iterator, so the changed models are read and mapped only when the caller
        // enumerates the result, not when the method is called.
        IReadOnlyCollection<ModelId> changedModels = changedInputsProvider.GetChangedInputs(_productFamiliesDependency);

        foreach (ModelId changedModelId in changedModels)
        {
            // Yields one repository object id for each changed model id, in the order the
            // changed-inputs provider returns them.
            RepositoryObjectId productId = evaluator.GetData(_modelIdToRepositoryObjectIdProvider, changedModelId);
            yield return productId;
        }
    }

    protected override (FamiliesInElementDictionary, bool) GetFamilies(
        RepositoryObjectId element,
        IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(element, nameof(element));
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));

        (System.Collections.Immutable.ImmutableDictionary<FamilyFacadeId, FamiliesImmutableCollection> families, bool isPersistent) =
            evaluator.GetData(_productFamiliesDependency, element.ModelId);

        return (new FamiliesInElementDictionary(families), isPersistent);
    }

    protected override Optional<TDescription> CreateDescription(RepositoryObjectId id, IReadOnlyList<object?> parameters)
    {
        Guard.ThrowIf.Argument.IsNull(id, nameof(id));
        Guard.ThrowIf.Argument.IsNull(parameters, nameof(parameters));

        // The cast throws InvalidCastException if the creation function returns an object of
        // another type; the result is then implicitly wrapped into an Optional.
        return (TDescription)DescriptionInfo.CreationFunc(id, parameters);
    }
}
