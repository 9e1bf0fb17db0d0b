/*
 * Holds the immutable outcome of an export to DWG: whether building the export data failed with
 * its messages, which source views and tables were not exported, which unavailable tables were
 * met, and counts of clip references and proxy entities met. The constructor rejects uninitialized
 * collection structs and negative counts, so every property holds a valid value once the report
 * exists.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

internal sealed class ExportToDwgReport
{
    public ExportToDwgReport(
        bool isExportDataBuildFailed,
        ConstantList<string> exportDataBuildMessages,
        ConstantList<string> notExportedSourceViewNames,
        int metClipReferencesWithoutSourceViewDataCount,
        ConstantDictionary<string, int> metNestedClipReferencesCountBySourceViewName,
        ConstantList<UnavailableTable> metUnavailableTables,
        ConstantList<string> notExportedTableNames,
        int metProxyEntitiesCount)
    {
        // IsValid is false for a default struct, so a report can't be built from uninitialized
        // collections.
        Guard.ThrowIf.Argument.IsStructNotInitialized(exportDataBuildMessages.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(notExportedSourceViewNames.IsValid);
        Guard.ThrowIf.Argument.Negative(metClipReferencesWithoutSourceViewDataCount);
        Guard.ThrowIf.Argument.IsStructNotInitialized(metNestedClipReferencesCountBySourceViewName.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(metUnavailableTables.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(notExportedTableNames.IsValid);
        Guard.ThrowIf.Argument.Negative(metProxyEntitiesCount);

        IsExportDataBuildFailed = isExportDataBuildFailed;
        ExportDataBuildMessages = exportDataBuildMessages;
        NotExportedSourceViewNames = notExportedSourceViewNames;
        MetClipReferencesWithoutSourceViewDataCount = metClipReferencesWithoutSourceViewDataCount;
        MetNestedClipReferencesCountBySourceViewName = metNestedClipReferencesCountBySourceViewName;
        MetUnavailableTables = metUnavailableTables;
        NotExportedTableNames = notExportedTableNames;
        MetProxyEntitiesCount = metProxyEntitiesCount;
    }

    /// <summary>
    /// When true, ExportDataBuildMessages carries the messages given for the failure.
    /// </summary>
    public bool IsExportDataBuildFailed { get; }

    public ConstantList<string> ExportDataBuildMessages { get; }

    public ConstantList<string> NotExportedSourceViewNames { get; }

    /// <summary>
    /// Counts clip references for which no source view data was available.
    /// </summary>
    public int MetClipReferencesWithoutSourceViewDataCount { get; }

    /// <summary>
    /// Keys are source view names; each value is how many nested clip references were met on that
    /// view.
    /// </summary>
    public ConstantDictionary<string, int> MetNestedClipReferencesCountBySourceViewName { get; }

    public ConstantList<UnavailableTable> MetUnavailableTables { get; }

    public ConstantList<string> NotExportedTableNames { get; }

    /// <summary>
    /// Counts proxy entities met during the export.
    /// </summary>
    public int MetProxyEntitiesCount { get; }
}
