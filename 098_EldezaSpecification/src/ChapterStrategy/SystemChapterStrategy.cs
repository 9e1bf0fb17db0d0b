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
internal sealed class SystemChapterStrategy : IChapterStrategy
{
    private readonly IConcurrentDataCache<ICurrentSystemData> _currentSystemDataCache;

    public SystemChapterStrategy(IConcurrentDataCache<ICurrentSystemData> currentSystemDataCache)
    {
        IsNull(currentSystemDataCache);
        _currentSystemDataCache = currentSystemDataCache;
    }

    public SpecificationType SpecificationType => SpecificationType.BySystem;

    public string GetId(InstanceId elementId) => GetChapter(elementId);

    public string GetChapter(InstanceId elementId) =>
        _currentSystemDataCache.GetCacheEntryOrNull(elementId)?.GetData()?.CurrentSystem.GetData()?.System.Name ?? string.Empty;

    public bool Equals(InstanceId x, InstanceId y) => GetChapter(x) == GetChapter(y);

    public int GetHashCode(InstanceId obj) => GetChapter(obj).GetHashCode();
}
