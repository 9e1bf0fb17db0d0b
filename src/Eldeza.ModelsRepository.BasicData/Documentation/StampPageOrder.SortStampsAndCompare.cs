using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

public static partial class StampPageOrder
{
    /// <summary>
    /// Расположить штампы в порядке постраничного вывода, каждый штамп - своей первой частью.
    /// </summary>
    public static IReadOnlyList<IStamp> Sort(ReadOnlyList<IStamp> stamps) => Sort(stamps, StampPageKey.Of);

    /// <summary>
    /// Compares two coordinates exactly, so the sort stays consistent; rows are split by tolerance
    /// in <see cref="SortByRows"/>.
    /// </summary>
    private static int Compare(Meter first, Meter second) => first < second ? -1 : first > second ? 1 : 0;
}
