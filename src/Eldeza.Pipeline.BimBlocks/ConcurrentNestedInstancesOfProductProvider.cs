using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Products;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

using Prisarix.Collections.WriteProtected.Constant.List;

using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// BIM-блок для предоставления данных о вложенных экземплярах в изделиях
/// </summary>
public sealed class ConcurrentNestedInstancesOfProductProvider :
    NestedInstancesInvalidator,
    IConcurrentNestedInstancesOfProductProvider
{
    /// <summary>
    /// Создаёт экземпляр ConcurrentNestedInstancesOfProductProvider
    /// </summary>
    /// <param name="repoDependency">Зависимость от BIM-блока отслеживания событий репозитория</param>
    /// <param name="productOfInstanceDependency">Зависимость от BIM-блока получения данных об изделиях экземпляров</param>
    /// <param name="repository">Конкурентная версия репозитоия</param>
    public ConcurrentNestedInstancesOfProductProvider(
        IDependency<IConcurrentRepoLastEventsProvider> repoDependency,
        IDependency<IConcurrentProductOfInstanceProvider> productOfInstanceDependency,
        IConcurrentRepository repository)
        : base(repoDependency, productOfInstanceDependency)
    {
        Guard.ThrowIf.Argument.IsNull(repoDependency, nameof(repoDependency));
        Guard.ThrowIf.Argument.IsNull(productOfInstanceDependency, nameof(productOfInstanceDependency));
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        // The snapshot is taken once, at construction; after that the map changes only through the
        // add and remove handlers below, so it must be built before events start arriving.
        _nestedInstancesByProduct = CreateNestedInstancesByProductCollection(repository);
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<ModelId> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator, nameof(invalidator));
        Guard.ThrowIf.Argument.IsNull(evaluator, nameof(evaluator));
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider, nameof(changedInputsProvider));

        InternalInvalidateInput(changedInputsProvider, evaluator, invalidator);
    }

    /// <inheritdoc/>
    public NestedInstancesGroupedByProduct BuildData(
        ModelId input,
        Optional<NestedInstancesGroupedByProduct> currentResult,
        IDependenciesEvaluator evaluator)
    {
        // A product with no entry in the map yields an empty result rather than an error.
        ConstantDictionary<ModelId, ConstantList<RepositoryObjectId>> data = ConstantDictionary<ModelId, ConstantList<RepositoryObjectId>>.Empty;

        // The read lock covers the copy to constant collections, so the returned object never
        // shares the live dictionaries or hash sets that writers change.
        using (_lock.UsingReadLock())
        {
            if (_nestedInstancesByProduct.TryGetValue(input, out Dictionary<ModelId, HashSet<RepositoryObjectId>>? nestedInstances))
            {
                data = nestedInstances.ToConstantDictionary(
                        static pair => pair.Key,
                        static pair => pair.Value.ToConstantList());
            }
        }

        return new NestedInstancesGroupedByProduct(data);
    }

    public void AskForPrefetch(ModelId input, IPrefetcher evaluator)
    {
        // Нельзя взять Count, т.к. метод должен быть конкурентным
        // Нельзя взять снапшот коллекции, т.к. нужно будет пробежаться по всем вложениям у каждого изделия
        // Компромиссом является ничего не делать.
        // На prefetch асинхронно выполняется Add, соответственно первое извлечение данных необходимо для их прогрева
        return;
    }

    /// <summary>
    /// Создаёт контейнер с вложенными экземплярами по изделиям из репозитория
    /// </summary>
    /// <param name="repository">Репозиторий, из которого берутся данные</param>
    private static Dictionary<ModelId, Dictionary<ModelId, HashSet<RepositoryObjectId>>> CreateNestedInstancesByProductCollection(
        IConcurrentRepository repository)
    {
        using IRepositoryReadConnection connection = repository.ReadConnection(true);

        // Создать снапшот изделий нужно сразу. Если создавать ленивую коллекцию, то при каждом сравнении для продуктов
        // будет выполняться полный запрос к данным в репозитории.
        ReadOnlyList<IReadOnlyProduct> products = connection.GetProducts().ToReadOnly();

        // Добавлять элементы в коллекцию следует так, чтобы для каждого изделия существовал ключ в коллекции.
        // Если записей для определенного изделия нет, то необходимо создать пустой набор.
        // Далее в AddInstance и RemoveInstance этот факт можно проверить по наличию ключа.
        // Если изделие не было добавлено в систему, то ключ будет отсутствовать.

        Dictionary<ModelId, Dictionary<ModelId, HashSet<RepositoryObjectId>>> result = new Dictionary<ModelId, Dictionary<ModelId, HashSet<RepositoryObjectId>>>(products.Count);

        // Every product gets a key, even one with no nested instances, so a missing key later
        // means the product was never registered.
        foreach (IReadOnlyProduct product in products)
        {
            Dictionary<ModelId, HashSet<RepositoryObjectId>> productNestedInstances = result.GetOrAdd(product.ProductId, static () => new Dictionary<ModelId, HashSet<RepositoryObjectId>>());

            foreach (IReadOnlyProductInstance nestedInstance in product.NestedInstances)
            {
                // Nested instances are grouped by the product they belong to; the same instance id
                // is stored once per group because the group is a set.
                productNestedInstances
                    .GetOrAdd(nestedInstance.Product.ProductId, static () => new HashSet<RepositoryObjectId>())
                    .Add(nestedInstance.Id.DataObjectId);
            }
        }

        return result;
    }

    /// <summary>
    /// The changed model is the product that holds the reference collection, not the product of the
    /// nested instance.
    /// </summary>
    protected override ModelId GetChangedModel(
        ReferenceCollectionFieldItemChangedEventArgs eventArgs,
        ModelId productOfInstance)
    {
        Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

        return eventArgs.ToObjectId.DataObjectId.ModelId;
    }

    protected override bool TryAddProductInstance(
        ReferenceCollectionFieldItemAddedEventArgs eventArgs,
        ModelId productOfInstance)
    {
        Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

        // The owning product is the target of the reference, and the referenced object is the
        // nested instance.
        ModelId productId = eventArgs.ToObjectId.DataObjectId.ModelId;
        RepositoryObjectId nestedInstanceId = eventArgs.ReferencedObjectId.DataObjectId;

        // Both levels are created on demand under the write lock; the result is false when the
        // instance was already present, which lets the caller skip invalidation.
        using (_lock.UsingWriteLock())
        {
            return _nestedInstancesByProduct
                .GetOrAdd(productId, static () => new Dictionary<ModelId, HashSet<RepositoryObjectId>>())
                .GetOrAdd(productOfInstance, static () => new HashSet<RepositoryObjectId>())
                .Add(nestedInstanceId);
        }
    }

    protected override bool TryRemoveProductInstance(
        ReferenceCollectionFieldItemRemovedEventArgs eventArgs,
        ModelId productOfInstance)
    {
        Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));

        ModelId productId = eventArgs.ToObjectId.DataObjectId.ModelId;

        using (_lock.UsingWriteLock())
        {
            // An unknown product or product group means nothing was recorded, so false is returned
            // and no change is reported.
            if (!_nestedInstancesByProduct.TryGetValue(productId, out Dictionary<ModelId, HashSet<RepositoryObjectId>>? nestedInstances))
            {
                return false;
            }

            RepositoryObjectId nestedInstanceId = eventArgs.ReferencedObjectId.DataObjectId;

            return nestedInstances.TryGetValue(productOfInstance, out HashSet<RepositoryObjectId>? instances) && instances.Remove(nestedInstanceId);
        }
    }

    protected override void FreeManagedResources()
    {
        base.FreeManagedResources();
        // The lock is disposed after the base class releases its resources, because base cleanup
        // could still reach the handlers that take it.
        _lock.Dispose();
    }

    /// <summary>
    /// Коллекция вложённых экземпляров по изделиям
    /// </summary>
    /// <remarks>Конкурентная коллекция MultipleMap медленно выполняет метод Add</remarks>
    private readonly Dictionary<ModelId, Dictionary<ModelId, HashSet<RepositoryObjectId>>> _nestedInstancesByProduct;
    private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();
}
