/*
 * Holds the shared push-and-lookup logic for per-type family data caches. A derived class only
 * decides how to build the data for its family type. This base then stores that data in its cache
 * under the family's untyped id.
 */
using JetBrains.Annotations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataFactories;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers;

internal abstract class ConcurrentFamilyByTemplateDrawableDataCacheControllerBase<TFamily, TFamilyData>:
    IConcurrentFamilyByTemplateDrawableDataCacheController
    where TFamily : class, IDrawable
    where TFamilyData : class, IDrawableFamilyData
{
    private readonly IConcurrentDataCacheInternal<TFamilyData> _dataCache;

    [MustUseReturnValue]
    protected abstract TFamilyData CreateFamilyData(TFamily family);

    protected ConcurrentFamilyByTemplateDrawableDataCacheControllerBase(IConcurrentDataCacheInternal<TFamilyData> graphicSymbolDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(graphicSymbolDataCache);
        _dataCache = graphicSymbolDataCache;
    }
    
    public Type FamilyFacadeType => typeof(TFamily);

    /// <summary>
    /// Answers from the cache alone, which is how the aggregated controller decides whether a
    /// changed family should be refreshed.
    /// </summary>
    public bool Contains(FamilyId familyId) =>
        _dataCache.ContainsDataEntry(familyId.AsUntyped());

    public IDataCacheEntry<IDrawableFamilyData> PushData(IDrawable family)
    {
        Guard.ThrowIf.Argument.IsNull(family);
        // Throws InvalidCastException if the family is not TFamily. The aggregated controller
        // avoids this by picking a controller whose FamilyFacadeType the family implements.
        var familyData = CreateFamilyData((TFamily)family);
        return _dataCache.PushData(family.FamilyId.AsUntyped(), familyData);
    }
}
