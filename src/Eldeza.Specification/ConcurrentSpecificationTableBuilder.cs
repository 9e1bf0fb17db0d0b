/*
 * Builds a specification Table for a view id from the concurrent SpecificationContent cache,
 * pairing the content with the fixed column list and the chapter strategy for its
 * SpecificationType. The constructor indexes the injected strategies by type once, so each build
 * is a cache read plus one dictionary lookup. When the view's cache entry holds no data, the Try
 * method returns false instead of building.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.ChapterStrategy;
using Eldeza.Specification.Resources;
using Eldeza.Specification.SpecificationData;

using static Guard.ThrowIf.Argument;
using static Guard.ThrowIf.Postcondition;

namespace Eldeza.Specification;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSpecificationTableBuilder : IConcurrentSpecificationTableBuilder
{
    /// <summary>
    /// Computed once from the enum and compared with the size of the strategy map in the
    /// constructor.
    /// </summary>
    private static readonly int SpecificationTypeCount = Enum.GetValues(typeof(ModelsRepository.BasicData.SpecificationType)).Length;
    private readonly IReadOnlyList<ColumnData> _columns;
    private readonly IConcurrentDataCacheWithCreation<SpecificationContent> _specificationContentDataCache;
    private readonly IReadOnlyDictionary<ModelsRepository.BasicData.SpecificationType, IChapterStrategy> _chapterStrategyBySpecificationType;

    public ConcurrentSpecificationTableBuilder(
        IConcurrentDataCacheWithCreation<SpecificationContent> specificationContentDataCache,
        IReadOnlyList<IChapterStrategy> chapterStrategies)
    {
        IsNull(specificationContentDataCache);
        IsNull(chapterStrategies);

        // The list order is the column order given to every Table this builder creates.
        _columns = new List<ColumnData>
        {
            SpecificationColumns.Pos,
            SpecificationColumns.Name,
            SpecificationColumns.TypeOrMark,
            SpecificationColumns.Code,
            SpecificationColumns.Manufacturer,
            SpecificationColumns.MeasureUnit,
            SpecificationColumns.Count,
            SpecificationColumns.Mass,
            SpecificationColumns.Comment,
        };
        _specificationContentDataCache = specificationContentDataCache;
        // ToDictionary throws if two strategies report the same SpecificationType.
        _chapterStrategyBySpecificationType = chapterStrategies.ToDictionary(e => e.SpecificationType);
        // Compares the strategy count with the number of SpecificationType values; the message
        // reports a missing strategy when they differ.
        Failed(SpecificationTypeCount == _chapterStrategyBySpecificationType.Count, "One or more IChapterStrategy for SpecificationType not found");
    }

    public bool TryBuildSpecificationTable(ViewId specificationViewId, [MaybeNullWhen(false)] out ITable table)
    {
        // A false TryGetData means the entry has no content for this view yet, so the out table is
        // left default.
        if (_specificationContentDataCache
            .GetOrAddDataCacheEntry(specificationViewId.AsUntyped())
            .TryGetData(out var specificationContent) is false)
        {
            table = default;
            return false;
        }

        table = new Table(
            _columns,
            specificationContent,
            _chapterStrategyBySpecificationType[specificationContent.Type]);
        return true;
    }
}
