/*
 * Gathers export events one at a time and turns them into an ExportToDwgReport. Each event method
 * either adds to a builder or bumps a counter; CreateReport then hands the builders' contents and
 * counters to the report in a single step.
 */
using Eldeza.ModelsRepository.DataCache.Tables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

internal sealed class ExportToDwgReportCollector :
    IExportToDwgReportCollector
{
    private ConstantList<string>.Builder _exportDataBuildMessages = ConstantList.CreateBuilder<string>();
    private bool _isExportDataBuildFailed;
    private ConstantList<string>.Builder _notExportedSourceViewNames = ConstantList.CreateBuilder<string>();

    private ConstantDictionary<string, int>.Builder _nestedClipReferencesCountBySourceViewName =
        ConstantDictionary.CreateBuilder<string, int>();

    private int _clipReferencesWithoutSourceViewDataCount;

    private ConstantList<UnavailableTable>.Builder _metUnavailableTables = ConstantList.CreateBuilder<UnavailableTable
    >();

    private ConstantList<string>.Builder _notExportedTableNames = ConstantList.CreateBuilder<string>();

    private int _proxyCount;

    /// <summary>
    /// May be called more than once: the flag stays true and the messages from each call are
    /// appended in order.
    /// </summary>
    public void ExportDataBuildFailed(ReadOnlyList<string> builderMessages)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(builderMessages.IsValid);

        _isExportDataBuildFailed = true;

        _exportDataBuildMessages.AddRangeReadOnly(builderMessages);
    }

    public void SourceViewExportFailed(string sourceViewName)
    {
        Guard.ThrowIf.Argument.IsNull(sourceViewName);

        _notExportedSourceViewNames.Add(sourceViewName);
    }

    public void ClipReferenceWithoutSourceViewDataWasMet() =>
        _clipReferencesWithoutSourceViewDataCount++;

    /// <summary>
    /// A missing name starts at zero, so the first call for "Section A" stores 1 and the next
    /// stores 2.
    /// </summary>
    public void NestedClipReferenceWasMetOnSourceView(string sourceViewName)
    {
        Guard.ThrowIf.Argument.IsNull(sourceViewName);

        int count = _nestedClipReferencesCountBySourceViewName.TryGetValue(sourceViewName, out int r)
            ? r
            : 0;
        _nestedClipReferencesCountBySourceViewName[sourceViewName] = count + 1;
    }

    /// <summary>
    /// Repeated calls with the same table name add repeated entries.
    /// </summary>
    public void UnavailableTableWasMet(PlacedTableUnavailableReason reason, string tableName)
    {
        Guard.ThrowIf.Argument.IsNull(tableName);

        _metUnavailableTables.Add(new UnavailableTable(reason, tableName));
    }

    public void TableExportFailed(string tableName)
    {
        Guard.ThrowIf.Argument.IsNull(tableName);

        _notExportedTableNames.Add(tableName);
    }

    public void ProxyEntityWasMet() => _proxyCount++;

    /// <summary>
    /// Counters and the flag are passed by value, while each builder's contents go into the report
    /// through MoveToConstant.
    /// </summary>
    public ExportToDwgReport CreateReport() => new(
        _isExportDataBuildFailed,
        _exportDataBuildMessages.MoveToConstant(),
        _notExportedSourceViewNames.MoveToConstant(),
        _clipReferencesWithoutSourceViewDataCount,
        _nestedClipReferencesCountBySourceViewName.MoveToConstant(),
        _metUnavailableTables.MoveToConstant(),
        _notExportedTableNames.MoveToConstant(),
        _proxyCount);
}
