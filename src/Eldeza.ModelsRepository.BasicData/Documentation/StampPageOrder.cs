using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Порядок постраничного вывода: роль страницы → координата штампа сверху вниз, затем слева направо,
/// номер части графления.
///<br/>
/// Координаты сверяются с погрешностью, меньшей высоты рамки штампа А4: сдвиг по Y более чем на эту погрешность
/// означает переход на следующую горизонтальную полосу.
/// </summary>
public static partial class StampPageOrder
{
    /// <summary>
    /// Stamp coordinates are compared in the same units as Meter, so the tolerance below is 105 mm.
    /// </summary>
    private static readonly Meter MinFrameHeightA4 = ValueObjectsAccess.Meter.FromMillimeter(210);

    /// <summary>
    /// Rows are anchored at their topmost page. For example, Y = 500, 420 and 390 mm: 420 joins the
    /// 500 row (80 ≤ 105), while 390 starts a new row (110 &gt; 105).
    /// </summary>
    private static readonly Meter RowTolerance = MinFrameHeightA4 / 2;

    private static readonly Comparer<(StampPageKey Key, int Index)> TopToBottomComparer =
        Comparer<(StampPageKey Key, int Index)>.Create(CompareTopToBottom);

    private static readonly Comparer<(StampPageKey Key, int Index)> LeftToRightComparer =
        Comparer<(StampPageKey Key, int Index)>.Create(CompareLeftToRight);

    /// <summary>
    /// Расположить страницы в порядке постраничного вывода.
    /// </summary>
    public static IReadOnlyList<TPage> Sort<TPage>(
        ReadOnlyList<TPage> pages,
        Func<TPage, StampPageKey> getKey)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(pages.IsValid);
        Guard.ThrowIf.Argument.IsNull(getKey);

        // Pages are grouped by role as they are read: titles first, then main stamps, then
        // continuations. Each group keeps its place in the list and is sorted on its own.
        var sortable = new List<(StampPageKey Key, int Index)>(pages.Count);
        var titleCount = 0;
        var mainCount = 0;

        for (var index = 0; index < pages.Count; index++)
        {
            var key = getKey(pages[index]);

            switch (key.Role)
            {
                case StampRole.Title:
                    // Титульный лист всегда первый.
                    sortable.Insert(titleCount, (key, index));
                    titleCount++;
                    break;
                case StampRole.Main:
                    // Основные штампы идут сразу за титульными, в порядке размещения на листе.
                    sortable.Insert(titleCount + mainCount, (key, index));
                    mainCount++;
                    break;
                case StampRole.Continuation:
                    // Страницы продолжения добавляются в конец.
                    sortable.Add((key, index));
                    break;
                default:
                    // An unknown role is rejected rather than silently placed, so a new StampRole
                    // value must be handled here.
                    throw new ArgumentOutOfRangeException(nameof(pages), key.Role, null);
            }
        }

        var orderedCount = titleCount + mainCount;

        // Each role range is sorted separately, so row grouping never merges pages of different
        // roles.
        SortByRows(sortable, 0, titleCount);
        SortByRows(sortable, titleCount, mainCount);
        SortByRows(sortable, orderedCount, sortable.Count - orderedCount);

        var ordered = new List<TPage>(sortable.Count);
        foreach (var (_, index) in sortable)
        {
            ordered.Add(pages[index]);
        }

        return ordered;
    }

    private static void SortByRows(List<(StampPageKey Key, int Index)> pages, int start, int count)
    {
        // Сначала разбиваем страницы на горизонтальные полосы сверху вниз, затем сортируем каждую слева направо.
        pages.Sort(start, count, TopToBottomComparer);

        var end = start + count;
        var row = start;

        while (row < end)
        {
            var top = pages[row].Key.Y;
            var next = row + 1;

            // Rows are measured from the first page of the row, not the previous one. A gradual
            // slope therefore still splits into rows once the drop exceeds the tolerance.
            while (next < end && top - pages[next].Key.Y <= RowTolerance)
            {
                next++;
            }

            pages.Sort(row, next - row, LeftToRightComparer);
            row = next;
        }
    }

    private static int CompareTopToBottom((StampPageKey Key, int Index) first, (StampPageKey Key, int Index) second)
    {
        // The arguments are swapped so that a larger Y comes first: Y grows upward, and output
        // runs top to bottom.
        return Compare(second.Key.Y, first.Key.Y);
    }

    private static int CompareLeftToRight((StampPageKey Key, int Index) first, (StampPageKey Key, int Index) second)
    {
        var byX = Compare(first.Key.X, second.Key.X);
        if (byX != 0)
        {
            return byX;
        }

        // List.Sort is unstable. These tie-breakers give pages at equal X a repeatable order, by
        // object and then by part.
        var byModelObjectId = first.Key.ModelObjectId.CompareTo(second.Key.ModelObjectId);
        return byModelObjectId == 0 ? first.Key.PartNumber.CompareTo(second.Key.PartNumber) : byModelObjectId;
    }
}
