/*
 * Maps the model's cell precision setting to the CAD table precision. Default stays Default,
 * ZeroPlaces becomes Integer, and one to nine places map to Decimal1 to Decimal9.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadTableView;

internal static class TableCellValuePrecisionExtensions
{
    /// <summary>
    /// Any other value, such as an undefined number cast to the enum, throws
    /// ArgumentOutOfRangeException rather than falling back to a default.
    /// </summary>
    public static McTableCellPrecision ToCadPrecision(
        this TableCellValuePrecision precision)
        => precision switch
        {
            TableCellValuePrecision.Default => McTableCellPrecision.Default,
            TableCellValuePrecision.ZeroPlaces => McTableCellPrecision.Integer,
            TableCellValuePrecision.OnePlace => McTableCellPrecision.Decimal1,
            TableCellValuePrecision.TwoPlaces => McTableCellPrecision.Decimal2,
            TableCellValuePrecision.ThreePlaces => McTableCellPrecision.Decimal3,
            TableCellValuePrecision.FourPlaces => McTableCellPrecision.Decimal4,
            TableCellValuePrecision.FivePlaces => McTableCellPrecision.Decimal5,
            TableCellValuePrecision.SixPlaces => McTableCellPrecision.Decimal6,
            TableCellValuePrecision.SevenPlaces => McTableCellPrecision.Decimal7,
            TableCellValuePrecision.EightPlaces => McTableCellPrecision.Decimal8,
            TableCellValuePrecision.NinePlaces => McTableCellPrecision.Decimal9,
            _ => throw new ArgumentOutOfRangeException(nameof(precision), precision, null),
        };
}
