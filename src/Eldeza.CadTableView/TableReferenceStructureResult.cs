#region

using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Objects.Primitives;

#endregion

namespace Eldeza.CadTableView;

/// <summary>
/// Represents the result of a reference table structure acquisition.
/// <para>Represents the exact outcome of a structure query: the structure is available,
/// it is unavailable for a known and permanent reason, or the result is not ready yet.</para>
/// </summary>
internal sealed class TableReferenceStructureResult
{
    /// <summary>
    /// At most one of the structure and the reason is set; both null means not ready. The private
    /// constructor and the factories keep this rule.
    /// </summary>
    private readonly TableRenderStructure? _structure;
    private readonly PlacedTableUnavailableReason? _unavailableReason;

    private TableReferenceStructureResult(
        TableRenderStructure? structure,
        PlacedTableUnavailableReason? unavailableReason)
    {
        _structure = structure;
        _unavailableReason = unavailableReason;
    }

    /// <summary>
    /// Gets the shared not-ready result.
    /// </summary>
    public static TableReferenceStructureResult NotReady { get; } = new(null, null);

    /// <summary>
    /// Creates an available result.
    /// </summary>
    /// <param name="structure">A successfully rendered table structure.</param>
    /// <returns>
    /// The available result.
    /// </returns>
    public static TableReferenceStructureResult Available(TableRenderStructure structure)
    {
        Guard.ThrowIf.Argument.IsNull(structure);
        return new TableReferenceStructureResult(structure, null);
    }

    /// <summary>
    /// Creates an unavailable result.
    /// </summary>
    /// <param name="reason">A known and permanent reason the table is unavailable.</param>
    /// <returns>
    /// The unavailable result.
    /// </returns>
    public static TableReferenceStructureResult Unavailable(PlacedTableUnavailableReason reason)
    {
        // The reason is a nullable struct field, so any value given here, the default one
        // included, makes the result unavailable rather than not ready.
        return new TableReferenceStructureResult(null, reason);
    }

    /// <summary>
    /// Returns the available structure.
    /// </summary>
    /// <param name="structure">When the method returns <see langword="true"/>, contains the table render structure;
    /// otherwise, contains <see langword="null"/>.</param>
    /// <returns>
    /// <see langword="true"/> when this result is available; otherwise <see langword="false"/>.
    /// </returns>
    public bool TryGetStructure([MaybeNullWhen(false)] out TableRenderStructure structure)
    {
        structure = _structure;

        // A non-null structure is the only test for availability; unavailable and not-ready
        // results both return false.
        return structure != null;
    }

    /// <summary>
    /// Converts this unavailable result into a placed table block.
    /// <para>When the table is unavailable for a known reason, the block is a <em>not-available</em> abstraction;
    /// when the result is not ready yet, it is the <em>not-ready</em> abstraction.</para>
    /// </summary>
    /// <param name="lastBlockTableRecordId">The object identifier of the last rendered or obtained block.</param>
    /// <returns>The corresponding placed table block.</returns>
    public PlacedTableBlock ToNotAvailableBlock(ObjectId lastBlockTableRecordId)
    {
        // Calling this on an available result throws, because such a result has no not-available
        // block to stand for.
        Guard.ThrowIf.Precondition.Failed(_structure == null,
            "Table reference structure is available, the block is not a not-available one.");
        // The reason decides the kind of block: with a reason the table is unavailable for good,
        // and without one it is still pending.
        return _unavailableReason is { } reason
            ? PlacedTableBlock.Unavailable(reason, lastBlockTableRecordId)
            : PlacedTableBlock.NotReady(lastBlockTableRecordId);
    }
}
