/*
 * Holds the outcome of reading documentation-register fill input: either the Available status with
 * a non-null input, or an unavailable status with no input. Readers build it only through the two
 * factory methods, and callers pull the input with TryGetInput. For unavailable outcomes,
 * ToNotAvailableBlock turns the status into a placeholder PlacedTableBlock tied to the given block
 * table record.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.Tables;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadTableView;

internal sealed class DocumentationRegisterFillInputResult
{
    private readonly DocumentationRegisterFillInput? _input;

    private DocumentationRegisterFillInputResult(DocumentationRegisterFillInputStatus status, DocumentationRegisterFillInput? input)
    {
        Status = status;
        _input = input;
    }

    public DocumentationRegisterFillInputStatus Status { get; }

    public static DocumentationRegisterFillInputResult Available(DocumentationRegisterFillInput input)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        return new DocumentationRegisterFillInputResult(DocumentationRegisterFillInputStatus.Available, input);
    }

    public static DocumentationRegisterFillInputResult Unavailable(DocumentationRegisterFillInputStatus status)
    {
        // Only the factory that supplies an input may use Available, so a false result from
        // TryGetInput always goes with a non-Available status.
        Guard.ThrowIf.Precondition.Failed(status != DocumentationRegisterFillInputStatus.Available, "Unavailable documentation register fill input result requires a status other than Available.");
        return new DocumentationRegisterFillInputResult(status, null);
    }

    public bool TryGetInput([MaybeNullWhen(false)] out DocumentationRegisterFillInput input)
    {
        input = _input;
        return input is not null;
    }

    public PlacedTableBlock ToNotAvailableBlock(ObjectId lastBlockTableRecordId)
    {
        // Only the three unavailable statuses map to blocks. Calling this on an Available result
        // falls to the default arm and throws.
        PlacedTableBlock block = Status switch
        {
            DocumentationRegisterFillInputStatus.NotReady => PlacedTableBlock.NotReady(lastBlockTableRecordId),
            DocumentationRegisterFillInputStatus.NotInSet => PlacedTableBlock.Unavailable(PlacedTableUnavailableReason.DocumentationRegisterNotInSet, lastBlockTableRecordId),
            DocumentationRegisterFillInputStatus.TemplateNotFound => PlacedTableBlock.Unavailable(PlacedTableUnavailableReason.DocumentationRegisterTemplateNotFound, lastBlockTableRecordId),
            _ => throw new ArgumentOutOfRangeException(nameof(Status), Status, null),
        };

        return block;
    }
}
