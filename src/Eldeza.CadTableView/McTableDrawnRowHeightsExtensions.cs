/*
 * Reads the drawn height of each row index from 0 to rowCount minus 1, converts each from
 * millimetres to a metre Distance, and returns them in row order. A rowCount of 0 gives an empty
 * list, and any height that Distance rejects throws.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

internal static class McTableDrawnRowHeightsExtensions
{
    public static ConstantList<Distance> GetDrawnRowHeights(this IMcTable table, int rowCount)
    {
        Guard.ThrowIf.Argument.IsNull(table);
        var heights = ConstantList.CreateBuilder<Distance>(rowCount);
        for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
        {
            var heightMm = table.GetDrawnRowHeight(rowIndex);
            heights.Add(Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(heightMm)));
        }

        return heights.MoveToConstant();
    }
}
