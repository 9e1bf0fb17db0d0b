using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CadTableView;

/// <summary>
/// Key of the measurement context of a table structure being drawn.
/// </summary>
/// <remarks>
/// The key is the structure being drawn without its sections.
/// </remarks>
internal sealed class TableMeasureContextKey : IEquatable<TableMeasureContextKey>
{
    /// <summary>
    /// The hash code of the <see cref="_context"/> calculated with respect to the equality comparition.
    /// </summary>
    private readonly int _hashCode;

    /// <summary>
    /// The measurement context being stored.
    /// </summary>
    /// <remarks>
    /// It is the structure being drawn except for its sections.
    /// </remarks>
    private readonly TableRenderStructure _context;

    /// <summary>
    /// Initializes a new instance of <see cref="TableMeasureContextKey"/>.
    /// </summary>
    /// <param name="structure">The structure being drawn.</param>
    public TableMeasureContextKey(TableRenderStructure structure)
    {
        Guard.ThrowIf.Argument.IsNull(structure, nameof(structure));

        // Sections are cleared so that equality and hashing look only at the table-wide settings
        // and never at the rows.
        _context = structure with { Sections = ConstantList<TableRenderSection>.Empty };

        // The hash is computed once over the fields the context comparison uses; the decimal
        // separators use ordinal hashing, so it must match a case-sensitive comparison.
        _hashCode = System.HashCode.Combine(
            structure.RowsBottomToTop,
            System.StringComparer.Ordinal.GetHashCode(structure.DecimalSeparators),
            structure.DefaultCellStyle,
            TableRenderStructureEquality.ElementsHashCode(structure.Columns),
            TableRenderStructureEquality.ElementsHashCode(structure.TextStyles));
    }

    /// <summary>
    /// Checks whether the <paramref name="other"/> object has precisely the same values as this one.
    /// </summary>
    /// <param name="other">The object being compared with this one.</param>
    /// <returns>True when the other object has the same values, false otherwise.</returns>
    public bool Equals(TableMeasureContextKey? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The cached hashes are compared first as a cheap rejection before the full context
        // comparison.
        return _hashCode == other._hashCode && TableRenderStructureEquality.ContextsAreEqual(_context, other._context);
    }

    /// <summary>
    /// Checks whether the <paramref name="obj"/> object has precisely the same values as this one.
    /// </summary>
    /// <param name="obj">The object being compared with this one.</param>
    /// <returns>True when the other object has the same values, false otherwise.</returns>
    public override bool Equals(object? obj)
    {
        return Equals(obj as TableMeasureContextKey);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash
    /// table.</returns>
    public override int GetHashCode()
    {
        return _hashCode;
    }
}
