/*
 * Pairs one table's export data with the placings that show it. The two factories build either the
 * available or the unavailable form of TableExportData, so TryGetInput on it returns true exactly
 * for tables made by Built.
 */
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExportViewToDwg.BasicData;

/// <summary>
/// A table's export data with the ids of the placings (table references, registers) that show it.
/// </summary>
public sealed class PlacedTableExportData<TInput>
    where TInput : class
{
    private PlacedTableExportData(TableExportData<TInput> data, ConstantList<FamilyId> placingIds)
    {
        // A default, uninitialized ConstantList fails the IsValid check and throws.
        Guard.ThrowIf.Argument.IsStructNotInitialized(placingIds.IsValid, nameof(placingIds));
        Data = data;
        PlacingIds = placingIds;
    }

    public TableExportData<TInput> Data { get; }

    public ConstantList<FamilyId> PlacingIds { get; }

    public static PlacedTableExportData<TInput> Built(
        PlacedTableExportName name, TInput input, PlacedTablePagination pagination, ConstantList<FamilyId> placingIds)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(input);
        // The reason is left at its default here, because TryGetInput decides by the input alone.
        return new(new TableExportData<TInput>(name, input, pagination, default), placingIds);
    }

    public static PlacedTableExportData<TInput> Unavailable(
        PlacedTableExportName name, PlacedTableUnavailableReason reason, ConstantList<FamilyId> placingIds)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        return new(new TableExportData<TInput>(name, null, null, reason), placingIds);
    }
}
