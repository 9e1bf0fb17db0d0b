#region

using System;
using Eldeza.TableView.Render;
using Prisarix.Collections.WriteProtected.Constant.List;

#endregion

namespace Eldeza.CadTableView;

/// <summary>
/// Provides convention-aware structural equality for table render structures.
/// </summary>
internal static class TableRenderStructureEquality
{
    /// <summary>
    /// Determines whether two render structures are structurally equal.
    /// </summary>
    /// <param name="left">The left render structure.</param>
    /// <param name="right">The right render structure.</param>
    /// <returns>
    /// <see langword="true"/> when all structure elements are equal;
    /// otherwise, <see langword="false"/>.
    /// </returns>
    public static bool AreEqual(TableRenderStructure left, TableRenderStructure right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        // The cheaper context comparison runs first and short-circuits the section-by-section
        // comparison.
        return ContextsAreEqual(left, right) && SectionsAreEqual(left.Sections, right.Sections);
    }

    /// <summary>
    /// Determines whether two structures have equal shared rendering contexts, that is, the columns,
    /// the default cell style, the text styles, the decimal separators, and the row orientation.
    /// </summary>
    /// <param name="left">The left render structure.</param>
    /// <param name="right">The right render structure.</param>
    /// <returns>
    /// <see langword="true"/> when all contexts are equal; otherwise, <see langword="false"/>.
    /// </returns>
    internal static bool ContextsAreEqual(TableRenderStructure left, TableRenderStructure right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        return left.RowsBottomToTop == right.RowsBottomToTop
            && string.Equals(left.DecimalSeparators, right.DecimalSeparators, StringComparison.Ordinal)
            && left.DefaultCellStyle.Equals(right.DefaultCellStyle)
            && ElementsAreEqual(left.Columns, right.Columns)
            && ElementsAreEqual(left.TextStyles, right.TextStyles);
    }

    /// <summary>
    /// Calculates the hash code of a row collection using the same per-element rules as
    /// <see cref="RowsAreEqual"/>.
    /// </summary>
    /// <param name="rows">The row collection.</param>
    /// <returns>The hash code of the row collection.</returns>
    internal static int RowsHashCode(ConstantList<TableRenderRow> rows)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(rows.IsValid, nameof(rows));

        // The hash follows the RowsAreEqual rules: row height, plus cell text compared ordinally
        // and cell style. Equal row lists therefore always hash the same.
        HashCode hash = new HashCode();

        foreach (TableRenderRow row in rows)
        {
            hash.Add(row.Height);

            foreach (TableRenderCell cell in row.Cells)
            {
                hash.Add(cell.Text, StringComparer.Ordinal);
                hash.Add(cell.Style);
            }
        }

        return hash.ToHashCode();
    }

    /// <summary>
    /// Calculates the equality hash code of the specified element collection.
    /// </summary>
    /// <typeparam name="T">The element type.</typeparam>
    /// <param name="elements">The element collection.</param>
    /// <returns>The equality hash code of the element collection.</returns>
    internal static int ElementsHashCode<T>(ConstantList<T> elements) where T : IEquatable<T>
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(elements.IsValid, nameof(elements));

        HashCode hash = new HashCode();

        foreach (T element in elements)
        {
            hash.Add(element);
        }

        return hash.ToHashCode();
    }

    private static bool SectionsAreEqual(
        ConstantList<TableRenderSection> left,
        ConstantList<TableRenderSection> right)
    {
        // A different section count means unequal; otherwise sections are compared in order by
        // kind, rows and merged regions.
        if (left.Count != right.Count)
        {
            return false;
        }

        for (int i = 0; i < left.Count; i++)
        {
            if (left[i].Kind != right[i].Kind
                || !RowsAreEqual(left[i].Rows, right[i].Rows)
                || !ElementsAreEqual(left[i].MergedRegions, right[i].MergedRegions))
            {
                return false;
            }
        }

        return true;
    }

    internal static bool RowsAreEqual(ConstantList<TableRenderRow> left, ConstantList<TableRenderRow> right)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(left.IsValid, nameof(left));
        Guard.ThrowIf.Argument.IsStructNotInitialized(right.IsValid, nameof(right));

        if (left.Count != right.Count)
        {
            return false;
        }

        for (int i = 0; i < left.Count; i++)
        {
            // Rows are compared by position, so the same rows in a different order are unequal.
            if (!left[i].Height.Equals(right[i].Height) || !CellsAreEqual(left[i].Cells, right[i].Cells))
            {
                return false;
            }
        }

        return true;
    }

    private static bool CellsAreEqual(
        ConstantList<TableRenderCell> left,
        ConstantList<TableRenderCell> right)
    {
        if (left.Count != right.Count)
        {
            return false;
        }

        for (int i = 0; i < left.Count; i++)
        {
            // Cells count as equal only when both the ordinal text and the whole style match.
            if (!string.Equals(left[i].Text, right[i].Text, StringComparison.Ordinal)
                || !left[i].Style.Equals(right[i].Style))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Both lists must be initialized, or the call throws. Elements are compared in order, so two
    /// lists holding the same elements in a different order are unequal.
    /// </summary>
    internal static bool ElementsAreEqual<T>(ConstantList<T> left, ConstantList<T> right)
        where T : IEquatable<T>
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(left.IsValid, nameof(left));
        Guard.ThrowIf.Argument.IsStructNotInitialized(right.IsValid, nameof(right));

        if (left.Count != right.Count)
        {
            return false;
        }

        for (int i = 0; i < left.Count; i++)
        {
            if (!left[i].Equals(right[i]))
            {
                return false;
            }
        }

        return true;
    }
}
