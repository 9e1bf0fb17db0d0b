/*
 * Maps each CAD cell precision, from Default through NinePlaces, one-to-one onto the same-named
 * table cell value precision.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class McTableCellPrecisionExtensions
{
    public static TableCellValuePrecision ToTableCellValuePrecision(this McTableCellPrecision precision)
    {
        // Any value outside the eleven named members throws ArgumentOutOfRangeException instead of
        // being clamped or defaulted. An unknown precision in a value format therefore makes the
        // whole cell style conversion fail.
        TableCellValuePrecision result = precision switch
        {
            McTableCellPrecision.Default => TableCellValuePrecision.Default,
            McTableCellPrecision.ZeroPlaces => TableCellValuePrecision.ZeroPlaces,
            McTableCellPrecision.OnePlace => TableCellValuePrecision.OnePlace,
            McTableCellPrecision.TwoPlaces => TableCellValuePrecision.TwoPlaces,
            McTableCellPrecision.ThreePlaces => TableCellValuePrecision.ThreePlaces,
            McTableCellPrecision.FourPlaces => TableCellValuePrecision.FourPlaces,
            McTableCellPrecision.FivePlaces => TableCellValuePrecision.FivePlaces,
            McTableCellPrecision.SixPlaces => TableCellValuePrecision.SixPlaces,
            McTableCellPrecision.SevenPlaces => TableCellValuePrecision.SevenPlaces,
            McTableCellPrecision.EightPlaces => TableCellValuePrecision.EightPlaces,
            McTableCellPrecision.NinePlaces => TableCellValuePrecision.NinePlaces,
            _ => throw new ArgumentOutOfRangeException(nameof(precision), precision, null),
        };

        return result;
    }
}
