/*
 * Defines the nine specification columns, each with a localized header, a number and a fixed text
 * code. TableChapter keys each row's cells by a column's ColumnId, and the table builder sets the
 * column order.
 */
using Eldeza.Specification.SpecificationData;
using Strings = Eldeza.Specification.Resources.Strings;

namespace Eldeza.Specification;

internal static class SpecificationColumns
{
    /// <summary>
    /// TableChapter rows never fill a Pos cell.
    /// </summary>
    public static ColumnData Pos { get; }
        = new(Strings.Position, 40, "POS");

    public static ColumnData Name { get; }
        = new(Strings.Description, 280, "DESC");

    public static ColumnData TypeOrMark { get; }
        = new(Strings.TypeOrMark, 330, "TYPE");

    public static ColumnData Code { get; }
        = new(Strings.ProductCode, 100, "CODE");

    public static ColumnData Manufacturer { get; }
        = new(Strings.Manufacturer, 150, "MNF");

    public static ColumnData MeasureUnit { get; }
        = new(Strings.MeasureUnit, 100, "UNIT");

    public static ColumnData Count { get; }
        = new(Strings.Count, 40, "COUNT");

    public static ColumnData Mass { get; }
        = new(Strings.Mass, 100, "MASS");

    public static ColumnData Comment { get; }
        = new(Strings.Comment, 150, "COMMENT");
}
