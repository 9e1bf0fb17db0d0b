using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache.Tables;

namespace Eldeza.ExportViewToDwg.BasicData;

/// <summary>
/// A table to export: its name and either the input its content is composed from, with the
/// pagination it is placed with, or why it is unavailable. Equal data compare equal.
/// </summary>
public sealed record TableExportData<TInput>(
    PlacedTableExportName Name,
    TInput? Input,
    PlacedTablePagination? Pagination,
    PlacedTableUnavailableReason UnavailableReason)
    where TInput : class
{
    /// <summary>
    /// True with the input when the table is available; false with the reason otherwise.
    /// </summary>
    public bool TryGetInput([MaybeNullWhen(false)] out TInput input, out PlacedTableUnavailableReason unavailableReason)
    {
        input = Input;
        unavailableReason = UnavailableReason;
        return input is not null;
    }
}
