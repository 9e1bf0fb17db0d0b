/*
 * Keeps one consumer's merged property description up to date by running a calculation on a
 * background task. Selection changes and invalidation calls take a lock and restart the
 * calculation only when the selection really differs, or when the dependency data kept from the
 * last run mentions one of the changed ids. A run reads the repository and seeds a
 * MergedPropertiesBuilder from the first tuple whose compositions, or else families, all resolve.
 * It then merges the remaining tuples and pushes per-family descriptions plus a selected-objects
 * description into the data caches. A run repeats from scratch when the read connection requests
 * interruption, and disposal cancels and waits for the running task.
 */
using System.Collections.Immutable;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.CalculationDependencies;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Guard;
using Prisarix.Scaffolding;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;

internal sealed class ConcurrentMergedObjectsPropertiesController : ConcurrentDisposable, IConcurrentMergedObjectsPropertiesController
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentDataCacheInternal<SelectedObjectsDescriptionData> _objectsDescriptionDataCache;
    private readonly IConcurrentPropertiesOrderDataController _propertiesOrderDataController;
    private readonly IConcurrentDataCacheInternal<IFamilyDescriptionData> _familyDescriptionDataCache;
    private readonly IConcurrentCustomPropertyInstanceValueSetterProvider _setterProvider;
    private readonly IConcurrentPropertyRangeValidValuesProvider _rangeValidValuesProvider;
    private readonly IConcurrentAdditionalPropertiesBuilder _additionalPropertiesBuilder;
    private readonly IConcurrentExceptionLogger _exceptionLogger;
    
    /// <summary>
    /// Guards the selection set, the dependency check and the restart sequence for public callers;
    /// the background calculation itself never takes this lock.
    /// </summary>
    private readonly object _syncRoot = new();
    
    private readonly InstanceId _consumerId;
    /// <summary>
    /// A fresh id for each controller instance, used only by GenerateInstanceId, so merged family
    /// descriptions from two controllers with the same facade id get different keys in the family
    /// description cache.
    /// </summary>
    private readonly ModelId _mergedFamiliesModelId = new(Guid.NewGuid());
    private CancellationTokenSource? _currentCalculationCancellationTokenSource;
    /// <summary>
    /// Starts empty, so a first SetObjectsToCalculate with an empty set matches and returns without
    /// starting any calculation.
    /// </summary>
    private IReadOnlySet<SelectionSetTuple> _currentSelectionSetTuple = ImmutableHashSet<SelectionSetTuple>.Empty;
    /// <summary>
    /// Set only when a run builds merged data; while it is null all three Invalidate methods return
    /// without restarting. A run that finds no usable tuple leaves the previous value in place.
    /// </summary>
    private FullCalculationDependenciesData? _calculationDependenciesData;
    private Task? _currentCalculatingTask;
    private bool _isDisposingStarted;

    public ConcurrentMergedObjectsPropertiesController(
        InstanceId consumerId,
        IConcurrentRepository repository,
        IConcurrentDataCacheInternal<SelectedObjectsDescriptionData> selectedObjectsDescriptionDataCache,
        IConcurrentPropertiesOrderDataController propertiesOrderDataController,
        IConcurrentDataCacheInternal<IFamilyDescriptionData> familyDescriptionDataCache,
        IConcurrentCustomPropertyInstanceValueSetterProvider setterProvider,
        IConcurrentPropertyRangeValidValuesProvider rangeValidValuesProvider,
        IConcurrentAdditionalPropertiesBuilder additionalPropertiesBuilder,
        IConcurrentExceptionLogger exceptionLogger)
    {
        ThrowIf.Argument.IsNull(additionalPropertiesBuilder, nameof(additionalPropertiesBuilder));
        ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));
        ThrowIf.Argument.IsNull(repository, nameof(repository)); 
        ThrowIf.Argument.IsNull(rangeValidValuesProvider, nameof(rangeValidValuesProvider));
        ThrowIf.Argument.IsNull(setterProvider, nameof(setterProvider));
        ThrowIf.Argument.IsNull(familyDescriptionDataCache, nameof(familyDescriptionDataCache));
        ThrowIf.Argument.IsNull(propertiesOrderDataController, nameof(propertiesOrderDataController));
        ThrowIf.Argument.IsNull(selectedObjectsDescriptionDataCache, nameof(selectedObjectsDescriptionDataCache));

        // Key under which the selected-objects description is pushed and later read back for
        // comparison.
        _consumerId = consumerId;
        _repository = repository;
        _objectsDescriptionDataCache = selectedObjectsDescriptionDataCache;
        _propertiesOrderDataController = propertiesOrderDataController;
        _familyDescriptionDataCache = familyDescriptionDataCache;
        _setterProvider = setterProvider;
        _rangeValidValuesProvider = rangeValidValuesProvider;
        _additionalPropertiesBuilder = additionalPropertiesBuilder;
        _exceptionLogger = exceptionLogger;
    }

    public void SetObjectsToCalculate(IReadOnlySet<SelectionSetTuple> tuples)
    {
        ThrowIf.Argument.IsNull(tuples, nameof(tuples));
        using var _ = BeginDisposeBlockerScopeOrThrow();
        lock (_syncRoot)
        {
            // SetEquals compares contents, not references, so passing {B, A} after {A, B} does not
            // restart the calculation.
            if (tuples.SetEquals(_currentSelectionSetTuple))
            {
                return;
            }

            // The set is kept by reference and read by the task body started in
            // RestartCalculatingTask.
            _currentSelectionSetTuple = tuples;
            RestartCalculatingTask();
        }
    }
    
    public void InvalidateFamilyCompositions(IReadOnlySet<InstanceId> instanceIds)
    {
        ThrowIf.Argument.IsNull(instanceIds, nameof(instanceIds));
        using var _ = BeginDisposeBlockerScopeOrThrow();
        lock (_syncRoot)
        {
            // One matching id is enough; for ids {X, Y} where only Y is in the recorded
            // families-list dependencies, the calculation restarts once.
            if (_calculationDependenciesData is null || !instanceIds.Any(id => _calculationDependenciesData.DoesDependOnFamiliesList(id)))
            {
                return;
            }

            RestartCalculatingTask();
        }
    }

    public void InvalidateFamilyDescriptions(IReadOnlySet<ModelId> models)
    {
        ThrowIf.Argument.IsNull(models, nameof(models));
        using var _ = BeginDisposeBlockerScopeOrThrow();
        lock (_syncRoot)
        {
            // Same rule as InvalidateFamilyCompositions, checked against the property-list
            // dependencies of each model.
            if (_calculationDependenciesData is null || !models.Any(
                    id => _calculationDependenciesData.DoesDependOnPropertiesList(id)))
            {
                return;
            }

            RestartCalculatingTask();
        }
    }

    public void InvalidatePropertyValues(IReadOnlySet<InstanceFieldId> instanceFieldIds)
    {
        ThrowIf.Argument.IsNull(instanceFieldIds, nameof(instanceFieldIds));
        using var _ = BeginDisposeBlockerScopeOrThrow();
        lock (_syncRoot)
        {
            // Same rule again, checked against the individual property values the last result was
            // built from.
            if (_calculationDependenciesData is null || !instanceFieldIds.Any(id =>
                    _calculationDependenciesData.DoesDependOnPropertyValue(id)))
            {
                return;
            }

            RestartCalculatingTask();
        }
    }

    private void RestartCalculatingTask()
    {
        // Once disposal has begun the request is dropped and no new task is started.
        if (_isDisposingStarted)
        {
            return;
        }

        // Cancelling first lets the previous run exit at its next token check, so the Wait below
        // returns quickly instead of waiting for a full calculation.
        _currentCalculationCancellationTokenSource?.Cancel();
        // Runs under _syncRoot, so callers block until the previous calculation has finished; the
        // new task starts only after that wait, which keeps at most one calculation pushing data at
        // a time, so a run already past its last token check cannot push after the new one, and
        // means the old token source is no longer in use when it is disposed.
        _currentCalculatingTask?.Wait();
        _currentCalculationCancellationTokenSource?.Dispose();
        var newCancellationTokenSource = new CancellationTokenSource();
        // The lambda reads _currentSelectionSetTuple when the task body starts, not when Task.Run
        // is called.
        var newCalculatingTask = Task.Run(
            () => RunCalculation(_currentSelectionSetTuple, newCancellationTokenSource.Token));
        // The fields are assigned after Task.Run; the task body does not read them, only the next
        // restart and disposal do.
        _currentCalculatingTask = newCalculatingTask;
        _currentCalculationCancellationTokenSource = newCancellationTokenSource;
    }

    private void RunCalculation(IReadOnlySet<SelectionSetTuple> selectionSetTuples, CancellationToken token)
    {
        // Cancellation thrown at the token checks ends the run quietly, since a restart or
        // disposal asked for it.
        try
        {
            // TryCalculateForObjects returns false only when the read connection requests
            // interruption, so the whole calculation is repeated from the first tuple with a new
            // connection until it completes or disposal starts.
            while (_isDisposingStarted == false && TryCalculateForObjects(selectionSetTuples, token) == false)
            {
            }
        }
        catch (OperationCanceledException)
        {
            
        }
        catch (Exception e)
        {
            // Any other failure is posted to the logger and ends this run without a retry; the
            // caches keep whatever was pushed before it.
            _exceptionLogger.Post(e);
        }
    }

    private bool TryCalculateForObjects(IReadOnlySet<SelectionSetTuple> selectionSetTuples, CancellationToken cancellationToken)
    {
        // The connection stays open for the whole run, including BuildData in
        // PushFamilyDescriptionDataCache, and is disposed on every return path.
        using var readConnection = _repository.ReadConnection(true);
        // The enumerator is shared with TryAppendObjectProperties, which continues from the tuple
        // after the one that seeded the builder; tuples consumed here are not visited again.
        using var setEnumerator = selectionSetTuples.GetEnumerator();
        var propertiesOrderDataCacheEntries = new List<IDataCacheEntry<IPropertiesOrderData>>();
        MergedPropertiesBuilder? mergedPropertiesBuilder = null;
        // Only compositions read while seeding can set this; later tuples never make the page
        // read-only.
        bool isReadOnlyPropertyPage = false;
        while (setEnumerator.MoveNext())
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Returning false makes RunCalculation start over with a fresh connection.
            if (readConnection.InterruptionRequired)
            {
                return false;
            }
            
            var selectionSetTuple = setEnumerator.Current;
            
            // First we try to create all the family compositions
            List<IReadOnlyFamilyComposition>? compositions = new();
            foreach (var instanceId in selectionSetTuple.PropertyGroupIds)
            {
                // Deprecated objects are read only while looking for the first usable tuple, which
                // seeds the builder and decides whether the page is read-only; later tuples use the
                // default strategy.
                if (readConnection.TryGetFamilyComposition(instanceId, out var composition, ObjectAccessStrategy.Any))
                {
                    if (composition.IsDeprecated())
                    {
                        isReadOnlyPropertyPage = true;
                    }
                    compositions.Add(composition);
                    // A composition is used even when no order entry is produced for it.
                    if (_propertiesOrderDataController.TryGetOrAdd(composition, out var orderDataCacheEntry))
                    {
                        propertiesOrderDataCacheEntries.Add(orderDataCacheEntry);
                    }
                }
                else
                {
                    compositions = null;
                    break;
                }
            }
        
            // For a tuple {A, B}: if both compositions resolve the builder is seeded from them; if
            // A resolves but B does not, the same ids are retried as families below.
            if (compositions is not null)
            {
                mergedPropertiesBuilder = new MergedPropertiesBuilder(compositions, _setterProvider, _rangeValidValuesProvider);
                break;
            }
            
            // If not all the compositions could be created, then we try to create all the families
            propertiesOrderDataCacheEntries.Clear();
            var families = new List<IReadOnlyFamily>();
            foreach (var familyId in selectionSetTuple.PropertyGroupIds)
            {
                // The same ids are reread as family ids when the composition lookup failed.
                if (readConnection.TryGetFamily(new FamilyId(familyId), out var family))
                {
                    families.Add(family);
                    // Unlike TryGetOrAdd above, GetOrAdd always yields an entry, so every resolved
                    // family contributes one.
                    propertiesOrderDataCacheEntries.Add(_propertiesOrderDataController.GetOrAdd(family));
                }
                else
                {
                    families = null;
                    break;
                }
            }
        
            if (families is not null)
            {
                mergedPropertiesBuilder = new MergedPropertiesBuilder(families, _setterProvider, _rangeValidValuesProvider);
                break;
            }
        }
        
        // If there is no way to create even a single family metadata or family composition, then we consider the selected tuple is empty
        if (mergedPropertiesBuilder is null)
        {
            // Covers an empty selection too; the empty description is pushed and true is returned,
            // so no retry happens and _calculationDependenciesData is not updated.
            _objectsDescriptionDataCache.PushData(_consumerId, new SelectedObjectsDescriptionData(selectionSetTuples, Array.Empty<IDataCacheEntry<IFamilyDescriptionData>>(), Array.Empty<IDataCacheEntry<IPropertiesOrderData>>()));
            return true;
        }

        // Merges only the tuples after the seeding one; an interruption here also triggers a full
        // retry.
        if (TryAppendObjectProperties(setEnumerator, readConnection, mergedPropertiesBuilder, cancellationToken) == false)
        {
            return false;
        }

        // Assigned from the background task once the data has been pushed; the Invalidate methods
        // check against it.
        _calculationDependenciesData = PushFamilyDescriptionDataCache(selectionSetTuples, mergedPropertiesBuilder, propertiesOrderDataCacheEntries, readConnection, isReadOnlyPropertyPage);
        return true;
    }

    private bool TryAppendObjectProperties(IEnumerator<SelectionSetTuple> selectionSetTuples, IRepositoryReadConnection readConnection, MergedPropertiesBuilder builder, CancellationToken cancellationToken)
    {
        while (selectionSetTuples.MoveNext())
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (readConnection.InterruptionRequired)
            {
                return false;
            }

            var selectionSetTuple = selectionSetTuples.Current;

            // A tuple where neither all compositions nor all families resolve is skipped and
            // leaves the builder unchanged.
            List<IReadOnlyFamilyComposition>? compositions = new(selectionSetTuple.PropertyGroupIds.Count);
            foreach (var instanceId in selectionSetTuple.PropertyGroupIds)
            {
                if (readConnection.TryGetFamilyComposition(instanceId, out var composition))
                {
                    compositions.Add(composition);
                }
                else
                {
                    compositions = null;
                    break;
                }
            }

            if (compositions is not null)
            {
                builder.AddFamilyCompositions(compositions, _setterProvider, _rangeValidValuesProvider);
            }
            else
            {
                List<IReadOnlyFamily>? families = new(selectionSetTuple.PropertyGroupIds.Count);
                foreach (var familyId in selectionSetTuple.PropertyGroupIds)
                {
                    if (readConnection.TryGetFamily(new FamilyId(familyId), out var family))
                    {
                        families.Add(family);
                    }
                    else
                    {
                        families = null;
                        break;
                    }
                }

                if (families is not null)
                {
                    builder.AddFamilies(families, _setterProvider, _rangeValidValuesProvider);
                }
            }

            // Stops early once the builder reports nothing further to merge, so the remaining
            // tuples are never read; both exits count as success.
            if (builder.HasDataToFurtherMerge == false)
            {
                return true;
            }
        }

        return true;
    }

    private FullCalculationDependenciesData PushFamilyDescriptionDataCache(
        IReadOnlySet<SelectionSetTuple> selectionSetTuples,
        MergedPropertiesBuilder mergedPropertiesBuilder,
        IReadOnlyList<IDataCacheEntry<IPropertiesOrderData>> propertiesOrderCacheEntries,
        IRepositoryReadConnection readConnection,
        bool isReadOnlyPropertyPage)
    {
        // BuildData yields the merged per-family descriptions and the dependency data that is
        // returned to the caller.
        mergedPropertiesBuilder.BuildData(_additionalPropertiesBuilder, readConnection, isReadOnlyPropertyPage).Deconstruct(out var families, out var dependenciesData);
        var descriptionsMap = new Dictionary<InstanceId, IFamilyDescriptionData>(families.Count);
        foreach (var description in families)
        {
            // Each description is keyed by an id derived from its facade id; two descriptions with
            // the same facade id make Add throw, which RunCalculation posts to the logger.
            var instanceId = GenerateInstanceId(description.FacadeId);
            descriptionsMap.Add(instanceId, description);
        }

        // When the consumer's cached data already has the same selection and equal families, only
        // the family descriptions are pushed and the selected-objects entry is left as it is.
        if (ObjectsDescriptionContainsDataWithSelectionSetAndFamiliesEqualTo(selectionSetTuples, descriptionsMap))
        {
            PushFamilies(descriptionsMap);
            return dependenciesData;
        }

        // Otherwise the selected-objects data is rebuilt from the cache entries that the family
        // pushes return.
        var entries = PushAndGetFamilies(descriptionsMap);
        var data = new SelectedObjectsDescriptionData(selectionSetTuples, entries, propertiesOrderCacheEntries);
        _objectsDescriptionDataCache.PushData(_consumerId, data);

        return dependenciesData;
    }
    
    private void PushFamilies(Dictionary<InstanceId, IFamilyDescriptionData> descriptionsMap)
    {
        foreach (var entry in descriptionsMap)
        {
            _familyDescriptionDataCache.PushData(entry.Key, entry.Value);
        }
    }

    private IReadOnlyList<IDataCacheEntry<IFamilyDescriptionData>> PushAndGetFamilies(
        Dictionary<InstanceId, IFamilyDescriptionData> descriptionsMap)
    {
        // ToList forces every push to happen here, in dictionary enumeration order.
        return descriptionsMap.Select(description => _familyDescriptionDataCache.PushData(description.Key, description.Value)).ToList();
    }

    /// <summary>
    /// Equal counts are required, then each old entry's id must be a key in the new map and its
    /// data must be readable; an old entry whose data cannot be read counts as a difference.
    /// </summary>
    private bool FamiliesAreSame(IReadOnlyList<IDataCacheEntry<IFamilyDescriptionData>> oldFamilies, Dictionary<InstanceId, IFamilyDescriptionData> newFamilies)
    {
        if (oldFamilies.Count != newFamilies.Count)
        {
            return false;
        }

        foreach (var oldCacheData  in oldFamilies)
        {
            if (newFamilies.TryGetValue(oldCacheData.Id, out var family) == false)
            {
                return false;
            }

            if (!oldCacheData.TryGetData(out var oldFamily) ||
                !PropertiesAreSame(oldFamily, family))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Properties are matched by id, and only display name, category name, clarification and
    /// watermark are compared; any other property members are ignored.
    /// </summary>
    private bool PropertiesAreSame(IFamilyDescriptionData oldFamily, IFamilyDescriptionData newFamily)
    {
        if (oldFamily.Properties.Count != newFamily.Properties.Count)
        {
            return false;
        }

        foreach (var description in oldFamily.Properties)
        {
            if (newFamily.TryGetPropertyDescription(description.PropertyId, out var newDescription) == false)
            {
                return false;
            }

            if (description.DisplayName != newDescription.DisplayName)
            {
                return false;
            }
            
            if (description.CategoryName != newDescription.CategoryName)
            {
                return false;
            }

            if (description.Clarification != newDescription.Clarification)
            {
                return false;
            }

            if (description.Watermark != newDescription.Watermark)
            {
                return false;
            }
        }

        return true;
    }

    private InstanceId GenerateInstanceId(FamilyFacadeId facadeId)
    {
        // For facade id G this gives InstanceId(RepositoryObjectId(_mergedFamiliesModelId,
        // ModelObjectId(G), null)), so the key depends only on G and this controller instance.
        return new InstanceId(new RepositoryObjectId(_mergedFamiliesModelId,
            new ModelObjectId((Guid)facadeId), null));
    }

    private bool ObjectsDescriptionContainsDataWithSelectionSetAndFamiliesEqualTo(IReadOnlySet<SelectionSetTuple> set, Dictionary<InstanceId, IFamilyDescriptionData> families)
    {
        // A missing entry, or one without data, counts as not equal, which leads to a full push.
        if (_objectsDescriptionDataCache.TryGetCacheEntry(_consumerId, out var entry) == false ||
            entry.TryGetData(out var descriptionData) == false)
        {
            return false;
        }

        return descriptionData.SelectionSetTuples.SetEquals(set) && FamiliesAreSame(descriptionData.Families, families);
    }

    protected override void FreeManagedResources()
    {
        // Set first so that both the retry loop in RunCalculation and RestartCalculatingTask stop
        // starting work.
        _isDisposingStarted = true;
        _currentCalculationCancellationTokenSource?.Cancel();
        // RunCalculation catches every exception and Task.Run gets no token, so the task completes
        // normally and Wait does not throw here.
        _currentCalculatingTask?.Wait();
        _currentCalculationCancellationTokenSource?.Dispose();
        _currentCalculatingTask = null;
        _currentCalculationCancellationTokenSource = null;
    }
}
