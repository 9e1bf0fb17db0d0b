/*
 * Maps the stamp parts placed on a sheet to cached stamp data. For each sheet view with stamps
 * under a documentation set product, ConfigureRouter derives a set of StampPartId values from the
 * sheet's stamps, the tables in those stamps and the sheet id. CreateData turns that set into
 * SheetStampParts, a constant dictionary from each part id to its IStampData cache entry.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using static Guard.ThrowIf;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Bim.CacheControllers.Documentation;

[ViewDataCacheController]
internal sealed class ConcurrentSheetStampPartsCacheController
    : IConcurrentViewCacheController<ConstantSet<StampPartId>, SheetStampParts>
{
    private readonly IConcurrentCacheAccess<IStampData> _partDataCacheAccess;

    public ConcurrentSheetStampPartsCacheController(IConcurrentCacheAccess<IStampData> partDataCacheAccess)
    {
        Argument.IsNull(partDataCacheAccess, nameof(partDataCacheAccess));
        
        _partDataCacheAccess = partDataCacheAccess;
    }

    public SheetStampParts CreateData(ConstantSet<StampPartId> data)
    {
        // A default, uninitialized set is rejected through IsValid; the builder is then sized to
        // the set's count, and because the input is a set, each part id is added once.
        Argument.IsStructNotInitialized(data.IsValid, nameof(data));

        var partsBuilder = ConstantDictionary.CreateBuilder<StampPartId, IDataCacheEntry<IStampData>>(data.Count);
        // Each part's IStampData entry is fetched or added under the family id derived from the
        // part id, not under the part id itself.
        foreach (var stampPartId in data)
            partsBuilder.Add(stampPartId, _partDataCacheAccess.GetOrAddDataCacheEntry(stampPartId.ToFamilyId().AsUntyped()));

        return new SheetStampParts(partsBuilder.MoveToConstant());
    }

    public IViewDescriptionRouter<ConstantSet<StampPartId>> ConfigureRouter(
        IRepositoryDescriptionRouterWithNoneData router)
    {
        Argument.IsNull(router, nameof(router));

        return router.ForProducts<IDocumentationSetDescription>()
            .ForViews<ISheetWithStampsDescription>()
            .SelectLightweight(data =>
            {
                var sheet = data.Item2;
                return StampPartId.OfSheet(sheet.Stamps, sheet.TablesInStamps, sheet.Id);
            });
    }
}
