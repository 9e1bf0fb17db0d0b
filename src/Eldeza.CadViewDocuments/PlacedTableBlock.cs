/*
 * Describes the result of placing a table as a block: a status, a block table record id, and a
 * reason that matters only when the status is Unavailable. Instances are built through the factory
 * members. Available requires a non-null record id. NotReady and Unavailable carry the last record
 * id passed in. NotSupported holds the null id.
 */
using Eldeza.ModelsRepository.DataCache.Tables;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewDocuments;

public readonly struct PlacedTableBlock
{
    /// <summary>
    /// Only Unavailable sets this; the other factories leave it at its default.
    /// </summary>
    private readonly PlacedTableUnavailableReason _unavailableReason;

    private PlacedTableBlock(PlacedTableBlockStatus status, PlacedTableUnavailableReason unavailableReason, ObjectId blockTableRecordId)
    {
        Status = status;
        _unavailableReason = unavailableReason;
        BlockTableRecordId = blockTableRecordId;
    }

    public static PlacedTableBlock Available(ObjectId blockTableRecordId)
    {
        Guard.ThrowIf.Precondition.Failed(!blockTableRecordId.IsNull, "Available placed table block requires a block table record.");

        return new PlacedTableBlock(PlacedTableBlockStatus.Available, default, blockTableRecordId);
    }

    public static PlacedTableBlock NotReady(ObjectId lastBlockTableRecordId)
        => new(PlacedTableBlockStatus.NotReady, default, lastBlockTableRecordId);

    public static PlacedTableBlock Unavailable(PlacedTableUnavailableReason reason, ObjectId lastBlockTableRecordId)
        => new(PlacedTableBlockStatus.Unavailable, reason, lastBlockTableRecordId);

    public static PlacedTableBlock NotSupported { get; } = new(PlacedTableBlockStatus.NotSupported, default, ObjectId.Null);

    public PlacedTableBlockStatus Status { get; }

    public ObjectId BlockTableRecordId { get; }

    /// <summary>
    /// The reason is always copied out, but it is meaningful only when this returns true, which
    /// happens only for the Unavailable status.
    /// </summary>
    public bool TryGetUnavailableReason(out PlacedTableUnavailableReason reason)
    {
        reason = _unavailableReason;
        return Status == PlacedTableBlockStatus.Unavailable;
    }
}
