using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;

using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification.ChapterStrategy;

/// <summary>
/// Chapters of a list by equipment: one chapter per equipment type (the element's specification
/// chapter); an element without data falls into the chapter with an empty name.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EquipmentTypeChapterStrategy : ChapterStrategyBase
{
    private readonly IConcurrentDataCache<ISpecificationElementContent> _elementContentDataCache;

    public EquipmentTypeChapterStrategy(IConcurrentDataCache<ISpecificationElementContent> elementContentDataCache)
    {
        IsNull(elementContentDataCache);
        _elementContentDataCache = elementContentDataCache;
    }

    public override SpecificationType SpecificationType => SpecificationType.ByEquipment;

    public override string GetChapter(InstanceId elementId) =>
        _elementContentDataCache.GetCacheEntryOrNull(elementId)?.GetData()?.SpecificationChapter.Value ?? string.Empty;
}
