/*
 * A clip source block provider that refuses every request. Each call reports a nested clip
 * reference against the source view currently being exported, then returns false with a default
 * block. The exporter gives it to a source view exported on its own, so clip references inside
 * that view are reported and left unresolved.
 */
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadExportToDwg.Commands.ClipViewReferences;

internal sealed class NotSupportedInExportNestedClipSourceBlockProvider : IConcurrentClipSourceBlockProvider
{
    private readonly string _currentSupportedViewName;
    private readonly IExportToDwgReportCollector _reportCollector;

    public NotSupportedInExportNestedClipSourceBlockProvider(string currentSupportedViewName,
        IExportToDwgReportCollector reportCollector)
    {
        Guard.ThrowIf.Argument.IsNull(currentSupportedViewName, nameof(currentSupportedViewName));
        Guard.ThrowIf.Argument.IsNull(reportCollector, nameof(reportCollector));

        _currentSupportedViewName = currentSupportedViewName;
        _reportCollector = reportCollector;
    }

    public bool TryGetSourceBlock(CadDatabaseProvider databaseProvider, OpenCadObjectService openCadObjectService,
        ViewId sourceViewId, out ClipSourceBlock sourceBlock)
    {
        // The arguments are ignored. Each call adds one report entry, so a view with three nested
        // clips produces three entries.
        _reportCollector.NestedClipReferenceWasMetOnSourceView(_currentSupportedViewName);

        sourceBlock = default;
        return false;
    }
}
