using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives.Table;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System;

namespace Eldeza.CadTableView;

/// <summary>
/// Key of the content of a measurement unit whose heights are stored.
/// </summary>
/// <remarks>
/// The key is made of the rows of the unit and the merged cells contained in them.
/// </remarks>
internal sealed class TableMeasureUnitKey : IEquatable<TableMeasureUnitKey>
{
    /// <summary>
    /// The hash code of the contained structure calculated with respect to the equality comparition.
    /// </summary>
    private readonly int _hashCode;

    /// <summary>
    /// Initializes a new instance of <see cref="TableMeasureUnitKey"/>.
    /// </summary>
    /// <param name="rows">The rows of the measurement unit.</param>
    /// <param name="mergedRegions">The merged cells fully contained in the <paramref name="rows"/>.</param>
    public TableMeasureUnitKey(
        ConstantList<TableRenderRow> rows,
        ConstantList<TableRenderMergedRegion> mergedRegions)
    {
        // The constant lists are structs, so a default, uninitialized list is rejected rather than
        // stored in the key.
        Guard.ThrowIf.Argument.IsStructNotInitialized(rows.IsValid, nameof(rows));

        Guard.ThrowIf.Argument.IsStructNotInitialized(mergedRegions.IsValid, nameof(mergedRegions));

        Rows = rows;

        MergedRegions = mergedRegions;

        // The hash is computed once because the key is looked up in dictionaries and the store
        // many times. It must agree with RowsAreEqual and ElementsAreEqual, or equal units would
        // not be found.
        _hashCode = System.HashCode.Combine(
            TableRenderStructureEquality.RowsHashCode(rows),
            TableRenderStructureEquality.ElementsHashCode(mergedRegions));
    }

    /// <summary>
    /// Gets the rows of the measurement unit.
    /// </summary>
    public ConstantList<TableRenderRow> Rows
    {
        get;
    }

    /// <summary>
    /// Gets the merged cells fully contained in the <see cref="Rows"/>.
    /// </summary>
    public ConstantList<TableRenderMergedRegion> MergedRegions
    {
        get;
    }

    /// <summary>
    /// Checks whether the <paramref name="other"/> object has precisely the same <see cref="Rows"/> and
    /// <see cref="MergedRegions"/> as this one.
    /// </summary>
    /// <param name="other">The object being compared with this one.</param>
    /// <returns>True when the other object has the same values, false otherwise.</returns>
    public bool Equals(TableMeasureUnitKey? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Unequal hashes reject quickly; equal hashes still need the full row and region
        // comparison because hashes can collide.
        return _hashCode == other._hashCode
            && TableRenderStructureEquality.RowsAreEqual(Rows, other.Rows)
            && TableRenderStructureEquality.ElementsAreEqual(MergedRegions, other.MergedRegions);
    }

    /// <summary>
    /// Checks whether the <paramref name="obj"/> object has precisely the same values as this one.
    /// </summary>
    /// <param name="obj">The object being compared with this one.</param>
    /// <returns>True when the other object has the same values, false otherwise.</returns>
    public override bool Equals(object? obj)
    {
        return Equals(obj as TableMeasureUnitKey);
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
