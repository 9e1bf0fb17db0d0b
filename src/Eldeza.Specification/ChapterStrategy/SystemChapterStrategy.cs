using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification.ChapterStrategy;

/// <summary>
/// Chapters of a list by systems: one chapter per system name of the element's current system;
/// an element without a system falls into the chapter with an empty name.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class SystemChapterStrategy : ChapterStrategyBase
{
    private readonly IConcurrentDataCache<ICurrentSystemData> _currentSystemDataCache;

    public SystemChapterStrategy(IConcurrentDataCache<ICurrentSystemData> currentSystemDataCache)
    {
        IsNull(currentSystemDataCache);
        _currentSystemDataCache = currentSystemDataCache;
    }

    public override SpecificationType SpecificationType => SpecificationType.BySystem;

    public override string GetChapter(InstanceId elementId) =>
        _currentSystemDataCache.GetCacheEntryOrNull(elementId)?.GetData()?.CurrentSystem.GetData()?.System.Name ?? string.Empty;
}
