/*
 * Builds a table's base TableCellStyle from its CAD defaults snapshot. It converts only the text
 * style, height, alignments, fits and text color, and leaves borders, fills, indents and formats
 * unset.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

internal static class McTableDefaultsSnapshotExtensions
{
    public static TableCellStyle ToTableCellStyle(this McTableDefaultsSnapshot defaults)
    {
        Guard.ThrowIf.Argument.IsNull(defaults);
        return new TableCellStyle(defaults.TextStyle, ConvertTextHeight(defaults.TextHeight), defaults.HorizontalAlignment.ToTableAlignment(), defaults.VerticalAlignment.ToTableAlignment())
        {
            HorizontalFit = defaults.HorizontalFit.ToTableFit(),
            VerticalFit = defaults.VerticalFit.ToTableFit(),
            TextColor = defaults.TextColor.ToTableColor(),
        };
    }

    private static Distance ConvertTextHeight(double textHeight)
    {
        // The height is converted from millimetres to metres and must be a valid Distance,
        // otherwise this throws.
        return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(textHeight));
    }
}
