using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadExportToDwg.Commands.ClipViewReferences;

/// <summary>
/// Supplies blocks for source views that were exported beforehand, keyed by view id. It also tracks
/// the source views whose export failed.
/// </summary>
internal sealed class PreExportedClipSourceBlockProvider : IConcurrentClipSourceBlockProvider
{
    private readonly ConstantDictionary<ViewId, ClipSourceBlock> _sourceBlockByExportedViewId;
    private readonly ConstantSet<ViewId> _sourceViewIdsWithFailedExport;
    private readonly IExportToDwgReportCollector _reportCollector;

    public PreExportedClipSourceBlockProvider(
        ConstantDictionary<ViewId, ClipSourceBlock> sourceBlockByExportedViewId,
        ConstantSet<ViewId> sourceViewIdsWithFailedExport,
        IExportToDwgReportCollector reportCollector)
    {
        // Both collections must be initialised structs. A default value is rejected here rather
        // than at lookup time.
        Guard.ThrowIf.Argument.IsStructNotInitialized(
            sourceBlockByExportedViewId.IsValid, nameof(sourceBlockByExportedViewId));

        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceViewIdsWithFailedExport.IsValid,
            nameof(sourceViewIdsWithFailedExport));

        Guard.ThrowIf.Argument.IsNull(reportCollector, nameof(reportCollector));

        _sourceBlockByExportedViewId = sourceBlockByExportedViewId;
        _sourceViewIdsWithFailedExport = sourceViewIdsWithFailedExport;
        _reportCollector = reportCollector;
    }

    /// <summary>
    /// Gives the block of a source view exported beforehand. A source view whose export failed was reported when it
    /// failed, so it gives no block quietly; a source view the export data holds no data for is reported as a clip
    /// reference without source view data.
    /// </summary>
    public bool TryGetSourceBlock(CadDatabaseProvider databaseProvider, OpenCadObjectService openCadObjectService,
        ViewId sourceViewId, out ClipSourceBlock sourceBlock)
    {
        if (_sourceBlockByExportedViewId.TryGetValue(sourceViewId, out sourceBlock))
        {
            return true;
        }

        if (!_sourceViewIdsWithFailedExport.Contains(sourceViewId))
        {
            _reportCollector.ClipReferenceWithoutSourceViewDataWasMet();
        }

        sourceBlock = default;
        return false;
    }
}
