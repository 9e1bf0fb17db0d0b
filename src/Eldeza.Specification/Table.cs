/*
 * Splits a SpecificationContent into numbered chapters: elements are sorted, grouped into chapters
 * by the chapter strategy, and each group becomes a TableChapter numbered from 1 in the order its
 * first element appears. The sort uses the user order when one exists, otherwise the position of
 * each element's chapter in EquipmentTypesOrder.
 */
using System.Collections.Immutable;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.ChapterStrategy;
using Eldeza.Specification.SpecificationData;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification;

internal sealed class Table : ITable
{
    public Table(
        IReadOnlyList<ColumnData> columns,
        SpecificationContent specificationContent,
        IChapterStrategy chapterStrategy)
    {
        IsNull(columns);
        IsNull(specificationContent);
        IsNull(chapterStrategy);
        Columns = columns;
        var userOrder = specificationContent.Order;
        var equipmentTypeOrder = specificationContent.EquipmentTypesOrder;
        IsDefaultOrder = userOrder.IsEmpty();
        var orderNumberGetter = GetOrderNumberGetter(equipmentTypeOrder, userOrder);
        // OrderBy is stable, so equal order numbers keep the Elements.Values order, and GroupBy,
        // with chapterStrategy as key comparer, yields groups in first-occurrence order.
        Chapters = specificationContent.Elements.Values
            .OrderBy(element => orderNumberGetter(element))
            .GroupBy(element => element.Id, chapterStrategy)
            .Select((g, index) => new TableChapter(
                chapterStrategy.GetId(g.Key),
                chapterStrategy.GetChapter(g.Key),
                index + 1,
                g.ToList()))
            .ToList()!;
    }

    public bool IsDefaultOrder { get; }
    public IReadOnlyList<ColumnData> Columns { get; }
    public IReadOnlyList<ITableChapter> Chapters { get; }

    private OrderNumberGetter GetOrderNumberGetter(
        IReadOnlyList<CustomEnumValue> equipmentTypeOrder,
        IReadOnlyDictionary<InstanceId, int> userOrder)
    {
        if (userOrder.IsEmpty())
        {
            // Maps each chapter value to its index: with order [A, B, C], chapter B gets 1. A
            // chapter that isn't listed gets int.MaxValue and sorts last, as does an entry without
            // data. A repeated value makes ToDictionary throw.
            var orderByEquipmentType = Enumerable
                .Range(0, equipmentTypeOrder.Count)
                .ToDictionary(i => equipmentTypeOrder[i].Value);
            return elementCacheEntry => elementCacheEntry.TryGetData(out var element)
                ? orderByEquipmentType.GetValueOrDefault(element.SpecificationChapter.Value, int.MaxValue)
                : int.MaxValue;
        }

        // Uses only the element id, so entries without data still sort; ids missing from the user
        // order go last.
        return element => userOrder.GetValueOrDefault(element.Id, int.MaxValue);
    }

    private delegate int OrderNumberGetter(IDataCacheEntry<ISpecificationElementContent> specificationContent);
}
