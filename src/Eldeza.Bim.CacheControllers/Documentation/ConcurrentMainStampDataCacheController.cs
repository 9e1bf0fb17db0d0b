/*
 * Specializes the generic stamp cache controller for main stamps. All data creation and routing
 * come from the base class, and this class only supplies the concrete IMainStamp type and forwards
 * its four dependencies.
 */
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using static Guard.ThrowIf;

namespace Eldeza.Bim.CacheControllers.Documentation;

[FamilyDataCacheController]
internal sealed class ConcurrentMainStampDataCacheController : ConcurrentStampDataCacheControllerBase<IMainStamp>
{
    public ConcurrentMainStampDataCacheController(IConcurrentGripGroupDataCacheController gripGroupDataCacheController,
                                                  IConcurrentCacheAccess<IMainStamp> stampCacheAccess,
                                                  IConcurrentRepository repository,
                                                  IConcurrentCacheAccess<DocumentationSheetStampSources> sheetSourcesCacheAccess)
       : base(gripGroupDataCacheController, stampCacheAccess, repository, sheetSourcesCacheAccess)
    {
        // The base constructor call runs before this body, so the base has already received and
        // stored these same arguments when these checks run.
        Argument.IsNull(gripGroupDataCacheController, nameof(gripGroupDataCacheController));
        Argument.IsNull(stampCacheAccess, nameof(stampCacheAccess));
        Argument.IsNull(repository, nameof(repository));
        Argument.IsNull(sheetSourcesCacheAccess, nameof(sheetSourcesCacheAccess));
    }
}
