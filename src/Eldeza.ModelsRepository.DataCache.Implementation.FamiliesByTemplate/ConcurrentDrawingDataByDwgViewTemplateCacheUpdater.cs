using System.Diagnostics.CodeAnalysis;
using Eldeza.CollectionsObjectPools;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DwgViewTemplate.Matching;
using Eldeza.ModelsRepository.FamiliesByTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDrawingDataByDwgViewTemplateCacheUpdater : BaseDisposableAsync,
    IConcurrentDrawingDataByDwgViewTemplateCacheUpdater
{
    private readonly IConcurrentDataCacheInternal<DrawingDataByDwgViewTemplate> _drawingDataByDwgViewTemplateCache;
    private readonly IConcurrentDwgViewTemplateBlanketObjectsOfInstanceDataCacheController _blanketObjectsCacheController;
    private readonly IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController _familiesByTemplateDrawableDataController;
    private readonly IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController _multipleDwgViewLayoutsController;

    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentGraphicalLayoutSelector _layoutSelector;
    private readonly IConcurrentFamilyByViewTemplateCreator _familyByViewTemplateCreator;

    private readonly object _syncRoot = new();

    public ConcurrentDrawingDataByDwgViewTemplateCacheUpdater(
        IConcurrentDataCacheInternal<DrawingDataByDwgViewTemplate> drawingDataByDwgViewTemplateCache,
        IConcurrentDwgViewTemplateBlanketObjectsOfInstanceDataCacheController blanketObjectsCacheController,
        IConcurrentFamiliesByTemplateDrawableDataAggregatedCacheController familiesByTemplateDrawableDataController,
        IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController multipleDwgViewLayoutsController,
        IConcurrentRepository repository,
        IConcurrentGraphicalLayoutSelector layoutSelector,
        IConcurrentFamilyByViewTemplateCreator familyByViewTemplateCreator)
    {
        Guard.ThrowIf.Argument.IsNull(repository);
        Guard.ThrowIf.Argument.IsNull(drawingDataByDwgViewTemplateCache);
        Guard.ThrowIf.Argument.IsNull(blanketObjectsCacheController);
        Guard.ThrowIf.Argument.IsNull(familiesByTemplateDrawableDataController);
        Guard.ThrowIf.Argument.IsNull(multipleDwgViewLayoutsController);
        Guard.ThrowIf.Argument.IsNull(layoutSelector);
        Guard.ThrowIf.Argument.IsNull(familyByViewTemplateCreator);

        _drawingDataByDwgViewTemplateCache = drawingDataByDwgViewTemplateCache;
        _blanketObjectsCacheController = blanketObjectsCacheController;
        _familiesByTemplateDrawableDataController = familiesByTemplateDrawableDataController;
        _multipleDwgViewLayoutsController = multipleDwgViewLayoutsController;
        _repository = repository;
        _layoutSelector = layoutSelector;
        _familyByViewTemplateCreator = familyByViewTemplateCreator;
    }

    public void UpdateForWholeViewWithForceCacheEntryCreation(ViewId viewWithDwgTemplateId,
        in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider)
    {
        // The entry is created first because the update returns without doing anything when no
        // entry exists for the view.
        _drawingDataByDwgViewTemplateCache.EnsureCacheEntryCreated(viewWithDwgTemplateId.AsUntyped());
        UpdateForWholeView(viewWithDwgTemplateId, dataForUpdateProvider);
    }
    
    public void UpdateForWholeView(ViewId viewWithDwgTemplateId,
        in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider)
    {
        // One lock serialises all updates of this instance so the read, merge and write of an
        // entry cannot interleave between a full and a partial update.
        lock (_syncRoot)
        {
            UpdateDrawingDataEntryAndDependentCaches(viewWithDwgTemplateId, dataForUpdateProvider,
                allInstances => allInstances, true);
        }
    }

    public void UpdateForChangedInstances(ViewId viewWithDwgTemplateId,
        in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider,
        ConstantSet<ProductInstanceId> changedInstancesIds)
    {
        // Rejects a default struct set before taking the lock.
        Guard.ThrowIf.Argument.IsStructNotInitialized(changedInstancesIds.IsValid);
        
        lock (_syncRoot)
        {
            UpdateDrawingDataEntryAndDependentCaches(viewWithDwgTemplateId, dataForUpdateProvider,
                allInstances => SelectOnlyExistingInstances(changedInstancesIds, allInstances), false);
        }
    }

    /// <summary>
    /// Обновляет запись кэша чертежных данных для вида с видовым шаблоном и зависимые кэши: кэш изделий с несколькими графическими вставками и кэш начинок бланков видового шаблона.<br />
    /// Если запись кэша чертежных данных для вида отсутствует - ничего не делает.<br />
    /// Если не найдено состояние изделия-вида или изделия-шаблона - очищает все кэши для вида.<br />
    /// Если полученные чертежные данные пусты - очищает кэш чертежных данных и кэш начинок бланков для вида.
    /// </summary>
    /// <param name="viewWithDwgTemplateId">Идентификатор изделия-вида</param>
    private void UpdateDrawingDataEntryAndDependentCaches(ViewId viewWithDwgTemplateId,
        in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider,
        InstancesForUpdateSelector instancesForUpdateSelector, bool forceRefillCacheEntries)
    {
        // Ищем запись кэша чертежных данных для этого вида.
        if (!TryGetDrawingDataEntry(viewWithDwgTemplateId, out var drawingDataEntry))
        {
            // Если записи нет, то обновлять нечего.
            return;
        }

        // Ищем состояние изделия-вида и изделия шаблона.
        if (!dataForUpdateProvider.TryGetViewState(viewWithDwgTemplateId, out var viewWithDwgTemplateState) ||
            !dataForUpdateProvider.TryGetTemplate(viewWithDwgTemplateState.DwgTemplateProductId, out var template,
                out var dwgTemplateProductState))
        {
            // Если не нашлось изделия-вида или изделия-шаблона, очищаем все кэши для вида.
            ClearCaches(viewWithDwgTemplateId);
            // A missing view or template means nothing drawn by the template can be valid, so all
            // three caches are cleared, including the multiple-layouts cache.
            return;
        }

        // For a full update the selector returns every instance in the view; for a partial update
        // it keeps only changed ids still in the view, so a changed id that left the view drops
        // out here and is later treated as having no families only if it is still in the target
        // set.
        var targetProductInstanceIds = instancesForUpdateSelector(viewWithDwgTemplateState.AllProductInstanceIdsInProduct);
        
        // Для целевых изделий вида определяем выбранные графические вставки с учётом вида-шаблона.
        var matchedLayoutsByProductInstances = GetMatchedLayoutsForProductInstances(targetProductInstanceIds,
            dataForUpdateProvider, template);

        // Обновляем в любом случае кэш изделий с несколькими графическими вставками привязанными к разным видам для вида.
        _multipleDwgViewLayoutsController.UpdateCacheForView(viewWithDwgTemplateId, matchedLayoutsByProductInstances,
            forceRefillCacheEntries);

        // Далее накладываем отмеченные предопределённые семейства на графические вставки в каждом изделии вида.
        // Получаем предопределённые семейства, в соответствии с видовым шаблоном.
        FamilyByViewTemplateCreationResult? familyByViewTemplateCreationResult = null;
        // The creation result is assigned inside the transaction callback, so it stays null when
        // the transaction does not run the callback or fails; that case leaves the previous cache
        // value in place.
        _repository.TryExecuteTransaction(access =>
        {
            var creationContext = new FamilyByTemplateCreationContext(
                SelectProductInstancesWithSelectedLayout(matchedLayoutsByProductInstances),
                viewWithDwgTemplateId, dwgTemplateProductState.ViewId,
                viewWithDwgTemplateState, dwgTemplateProductState.DocumentScale,
                ToViewPredefinedFamilies<IGraphicSymbol>(dwgTemplateProductState.GraphicSymbolIds, access.ReadAccess),
                ToViewPredefinedFamilies<ILeaderBase>(dwgTemplateProductState.LeaderIds, access.ReadAccess),
                new StateOfViewWithLeadersByTemplate(dwgTemplateProductState.TemplateLeaderReferences,
                    dwgTemplateProductState.NestedProductInstances.Contains)
            );
            
            familyByViewTemplateCreationResult = _familyByViewTemplateCreator.Create(access, creationContext);
        }, TransactionDescription.ApplyDwgViewTemplate);

        // Если не получили семейства графических символов и лучей выноски вообще -
        // ничего записывать не надо, остаётся предыдущее значение.
        if (familyByViewTemplateCreationResult is null)
        {
            // Nothing is written, which differs from an empty result: empty data clears the caches
            // below.
            return;
        }

        // При полном обновлении создаём новые данные, иначе обновляем данные только для целевых изделий.
        var newDrawingData = GetNewDrawingDataByDwgViewTemplate(drawingDataEntry,
            familyByViewTemplateCreationResult, targetProductInstanceIds, forceRefillCacheEntries);
        
        // Empty data is stored as a cleared entry rather than an empty value, and the blanket
        // objects cache is cleared with it so the two stay consistent.
        if (newDrawingData.IsEmpty)
        {
            // Если данных нет, очищаем кэш чертежных данных и кэш начинок бланков для вида.
            _drawingDataByDwgViewTemplateCache.ClearData(viewWithDwgTemplateId.AsUntyped());
            _blanketObjectsCacheController.ClearDwgViewTemplateBlanketObjectsForView(viewWithDwgTemplateId);
            return;
        }

        // Иначе обновляем запись кэша чертежных данных.
        _drawingDataByDwgViewTemplateCache.UpdateData(drawingDataEntry, newDrawingData);

        // Обновляем кэш начинок бланков видового шаблона для изделий с графическими символами.
        UpdateDwgViewTemplateBlanketObjectsCache(viewWithDwgTemplateId, newDrawingData.GraphicSymbolsData);
    }

    /// <summary>
    /// Clears the same three caches as a missing view or template; the drawing data cache keeps its
    /// entry, only its data is cleared.
    /// </summary>
    private void ClearCaches(ViewId viewWithCurrentDwgTemplateId)
    {
        _drawingDataByDwgViewTemplateCache.ClearData(viewWithCurrentDwgTemplateId.AsUntyped());
        _blanketObjectsCacheController.ClearDwgViewTemplateBlanketObjectsForView(viewWithCurrentDwgTemplateId);
        _multipleDwgViewLayoutsController.ClearForView(viewWithCurrentDwgTemplateId);
    }

    /// <summary>
    /// The id is converted to its untyped form because the cache is keyed by untyped ids.
    /// </summary>
    private bool TryGetDrawingDataEntry(ViewId viewId, [MaybeNullWhen(false)] out IDataCacheEntry<DrawingDataByDwgViewTemplate> drawingDataEntry) =>
        _drawingDataByDwgViewTemplateCache.TryGetCacheEntry(viewId.AsUntyped(), out drawingDataEntry);

    private DrawingDataByDwgViewTemplate GetNewDrawingDataByDwgViewTemplate(IDataCacheEntry<DrawingDataByDwgViewTemplate> drawingDataEntry,
        FamilyByViewTemplateCreationResult familyCreationResult,
        ReadOnlySet<ProductInstanceId> targetProductInstanceIds, bool forceRefillViewData)
    {
        // Складываем отмеченные предопределённые семейства в соответствующий массив в зависимости от типа.
        var graphicSymbolBuckets = GetFamiliesByDwgViewTemplate<IGraphicSymbolData,
            IGraphicSymbol>(
            familyCreationResult.GraphicSymbols, g => g.HiddenObjectId);

        // Также как для графических символов.
        var leaderBuckets = GetFamiliesByDwgViewTemplate<ILeaderGraphicData,
            ILeaderBase>(
            familyCreationResult.Leaders, l => l.IdOfBoundProductInstance);
        
        // A partial update needs existing data to patch; if the entry holds no data yet, the new
        // buckets are used as the whole view's data even though they cover only the target
        // instances.
        if (forceRefillViewData || !drawingDataEntry.TryGetData(out var oldDataCache))
        {
            // Если запись неопределённая или обновить нужно полностью, то просто выкладываем новые данные.
            return new DrawingDataByDwgViewTemplate(graphicSymbolBuckets, leaderBuckets);
        }
        
        // Only target instances are touched: their families are replaced from the new buckets or
        // removed when the buckets lack them, and data of every other instance is carried over
        // unchanged.
        var graphicSymbolData = UpdateFamiliesData(oldDataCache.GraphicSymbolsData, targetProductInstanceIds,
            graphicSymbolBuckets);
        
        var leadersData = UpdateFamiliesData(oldDataCache.Leaders, targetProductInstanceIds,
            leaderBuckets);
        
        return new DrawingDataByDwgViewTemplate(graphicSymbolData, leadersData);
    }

    /// <summary>
    /// Обновляет данные семейств из <paramref name="oldFamiliesData"/> для указанных изделий: данные изделий, присутствующих в <paramref name="actualFamiliesForUpdatedInstances"/>,
    /// заменяются, данные остальных указанных изделий удаляются. Данные, относящиеся к другим изделиям, остаются неизменными.
    /// </summary>
    /// <param name="oldFamiliesData">Прежние данные семейств по изделиям-вставкам</param>
    /// <param name="productInstanceIdsForUpdate">Идентификаторы изделий-вставок, для которых нужно обновить записи данных</param>
    /// <param name="actualFamiliesForUpdatedInstances">Актуальные данные семейств для обновляемых изделий-вставок</param>
    private static TemplatedFamiliesDrawableDataByInstances<TData> UpdateFamiliesData<TData>(
        TemplatedFamiliesDrawableDataByInstances<TData> oldFamiliesData,
        ReadOnlySet<ProductInstanceId> productInstanceIdsForUpdate,
        TemplatedFamiliesDrawableDataByInstances<TData> actualFamiliesForUpdatedInstances)
        where TData : class, IDrawableFamilyData
    {
        var dataBuilder = new TemplatedFamiliesDrawableDataByInstancesBuilder<TData>(oldFamiliesData);

        // An instance in the target set with no new families is removed, so an instance whose
        // layout is no longer selected loses its stale symbols and leaders. For example, targets
        // {A, B} with new data only for A sets A and removes B.
        foreach (var productInstanceId in productInstanceIdsForUpdate)
        {
            if (actualFamiliesForUpdatedInstances
                .TryGetFamiliesData(productInstanceId, out var newFamiliesDataForInstance))
            {
                dataBuilder.SetFamiliesData(productInstanceId, newFamiliesDataForInstance);
            }
            else
            {
                dataBuilder.RemoveDataForInstance(productInstanceId);
            }
        }

        // The builder started from the old data, so the result is the old data with the target
        // entries patched, not only the target entries.
        return dataBuilder.MoveToConstant();
    }

    /// <summary>
    /// Instances whose layout selection chose nothing are left out, so no families are created for
    /// them.
    /// </summary>
    private static IEnumerable<ProductInstanceWithAttachedLayoutIds> SelectProductInstancesWithSelectedLayout(
        ConstantDictionary<ProductInstanceId, GraphicalLayoutSelectionResult> matchedLayoutsByProductInstances)
    {
        // Оставляем только продуктовые вставки, для которых был выбран графический вид.
        // Для них возвращает экземпляр ProductInstanceWithAttachedLayoutIds с идентификаторами вставки и графического вида.
        foreach (var (productInstanceId, selectedLayout) in matchedLayoutsByProductInstances)
        {
            if (selectedLayout.TryGetSelectedGraphicalLayoutId(out var graphicalLayoutId))
            {
                yield return new ProductInstanceWithAttachedLayoutIds(productInstanceId, graphicalLayoutId);
            }
        }
    }

    private static IEnumerable<ReadOnlyViewPredefinedFamily<TFacade>> ToViewPredefinedFamilies<TFacade>(
        ConstantList<FamilyId> familyIds, IRepositoryReadAccess readAccess)
        where TFacade : class, IPredefinedFamilyFacade
    {
        // По каждому идентификатору предопределённого семейства получаем его из чтения БД.
        // Идентификаторы, для которых семейство не найдено, игнорируем.
        foreach (var familyId in familyIds)
        {
            // Ids that do not resolve to a predefined family are skipped rather than failing the
            // whole update.
            if (readAccess.TryGetPredefinedFamily(
                    familyId, out IReadOnlyPredefinedFamily? familyReadOnlyAccess))
            {
                yield return new ReadOnlyViewPredefinedFamily<TFacade>(familyReadOnlyAccess);
            }
        }
    }
    
    private void UpdateDwgViewTemplateBlanketObjectsCache(ViewId viewId, TemplatedFamiliesDrawableDataByInstances<IGraphicSymbolData> graphicSymbolsData)
    {
        // The pooled set is returned to the pool when the handler is disposed at the end of this
        // method, so the controller must not keep a reference to it after the call.
        using var cachedInstancesWithBlanketData =
            HashSetPool<ProductInstanceId>.Instance.GetHandler(out var instancesWithBlanketData);
        
        instancesWithBlanketData.EnsureCapacity(graphicSymbolsData.ProductInstancesCount);
        
        instancesWithBlanketData.AddRange(graphicSymbolsData.ProductInstanceIds);
        
        _blanketObjectsCacheController.UpdateDwgViewTemplateBlanketObjectsForView(viewId, instancesWithBlanketData);
    }

    private ConstantDictionary<ProductInstanceId, GraphicalLayoutSelectionResult>
        GetMatchedLayoutsForProductInstances(ReadOnlySet<ProductInstanceId> targetProductInstances,
            in DataForViewWithDwgTemplateUpdateProvider dataForUpdateProvider, ViewDesignTemplate template)
    {
        // Ключ: идентификатор продуктовой вставки, значение - результат матчинга графических видов.
        var matchedLayoutsByInstancesBuilder =
            ConstantDictionary.CreateBuilder<ProductInstanceId, GraphicalLayoutSelectionResult>(0);

        foreach (var productInstanceId in targetProductInstances)
        {
            // Instances whose data cannot be found are left out of the result, so they also get no
            // entry in the multiple-layouts cache.
            if (!dataForUpdateProvider.TryGetInstanceWithEveryFamily(productInstanceId,
                    out IInstanceWithEveryFamily viewWithDataByEveryInstance))
            {
                continue;
            }

            // Для каждой вставки выбираем подходящий графический вид.
            var selectedLayout =
                _layoutSelector.SelectGraphicalLayout(viewWithDataByEveryInstance, productInstanceId.DataObjectId.GeneratedId, template);

            matchedLayoutsByInstancesBuilder.Add(productInstanceId, selectedLayout);
        }

        return matchedLayoutsByInstancesBuilder.MoveToConstant();
    }

    /// <summary>
    /// Each family is pushed into the shared drawable data cache, and the returned cache entry, not
    /// the family itself, is grouped under its product instance.
    /// </summary>
    private TemplatedFamiliesDrawableDataByInstances<TData>
        GetFamiliesByDwgViewTemplate<TData, TFamily>(ConstantList<TFamily> families,
            Func<TFamily, ProductInstanceId> productInstanceIdProvider)
        where TData : class, IDrawableFamilyData
        where TFamily : IDrawable
    {
        // Capacity is the family count, an upper bound on the number of instances, since several
        // families can share one instance.
        var dataBuilder =
            new TemplatedFamiliesDrawableDataByInstancesBuilder<TData>(families.Count);

        foreach (var family in families)
        {
            // Вытаскиваем идентификатор изделия, к которому относится семейство.
            var productInstanceId = productInstanceIdProvider(family);

            // Помещаем данные семейства в кэш и получаем запись кэша.
            var latestDataAccess = _familiesByTemplateDrawableDataController.PushDataAndGetAs<TData>(family);

            dataBuilder.AddFamilyData(productInstanceId, latestDataAccess);
        }

        return dataBuilder.MoveToConstant();
    }

    /// <summary>
    /// Возвращает подмножество идентификаторов <paramref name="source"/>, принадлежащих множеству <paramref name="allInstances"/>.
    /// </summary>
    /// <param name="source">Множество-источник</param>
    /// <param name="allInstances">Множество, по которому производится фильтрация</param>
    private static ConstantSet<ProductInstanceId> SelectOnlyExistingInstances(ConstantSet<ProductInstanceId> source,
        ConstantSet<ProductInstanceId> allInstances)
    {
        // Capacity is the source count, the largest result possible; ids not in the view are
        // dropped, so the result can be empty.
        var resultBuilder = ConstantSet.CreateBuilder<ProductInstanceId>(source.Count);

        foreach (var item in source)
        {
            if (allInstances.Contains(item))
            {
                resultBuilder.Add(item);
            }
        }

        return resultBuilder.MoveToConstant();
    }

    /// <summary>
    /// Maps all instances of the view to the instances to update; identity for a full update, a
    /// filter for a partial one.
    /// </summary>
    private delegate ConstantSet<ProductInstanceId> InstancesForUpdateSelector(ConstantSet<ProductInstanceId> allInstancesInProduct);

    /// <summary>
    /// The updater holds nothing to free; an update running under the lock finishes first.
    /// </summary>
    protected override ValueTask FreeManagedResourcesAsync()
    {
        lock (_syncRoot)
        {
            return ValueTask.CompletedTask;
        }
    }
}
