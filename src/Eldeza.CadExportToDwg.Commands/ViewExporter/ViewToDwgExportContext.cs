/*
 * Bundles the five services that one view export needs, and is passed as the context argument of
 * the Export and ExportToDatabase calls. IsValid distinguishes a constructed context from a
 * default one.
 */
namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadViewDocuments;
using Eldeza.LongOperationProgress;

/// <summary>
/// default(ViewToDwgExportContext) has every property null and IsValid false. Only the constructor
/// sets IsValid, so callers can check it before use.
/// </summary>
internal readonly struct ViewToDwgExportContext
{
	public ViewToDwgExportContext(IProgressTrackingSession                        progressTracker,
	                              IExportToDwgReportCollector                     reportCollector,
	                              IConcurrentClipSourceBlockProvider              clipSourceBlockProvider,
	                              IConcurrentTableReferenceBlockPreparerFactory   tableReferenceBlockPreparerFactory,
	                              IConcurrentDocumentationRegisterBlockPreparerFactory documentationRegisterBlockPreparerFactory)
	{
		// All five services are required; any null argument is rejected before a property is set.
		Guard.ThrowIf.Argument.IsNull(progressTracker, nameof(progressTracker));
		Guard.ThrowIf.Argument.IsNull(reportCollector, nameof(reportCollector));
		Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider, nameof(clipSourceBlockProvider));
		Guard.ThrowIf.Argument.IsNull(tableReferenceBlockPreparerFactory, nameof(tableReferenceBlockPreparerFactory));
		Guard.ThrowIf.Argument.IsNull(documentationRegisterBlockPreparerFactory, nameof(documentationRegisterBlockPreparerFactory));

		ProgressTracker                     = progressTracker;
		ReportCollector                     = reportCollector;
		ClipSourceBlockProvider             = clipSourceBlockProvider;
		TableReferenceBlockPreparerFactory  = tableReferenceBlockPreparerFactory;
		DocumentationRegisterBlockPreparerFactory = documentationRegisterBlockPreparerFactory;

		// IsValid is set last, after every guard has passed, so a true value means all five
		// properties are non-null.
		IsValid = true;
	}

	public IProgressTrackingSession                               ProgressTracker                     { get; }
	public IExportToDwgReportCollector                            ReportCollector                     { get; }
	public IConcurrentClipSourceBlockProvider                     ClipSourceBlockProvider             { get; }
	public IConcurrentTableReferenceBlockPreparerFactory          TableReferenceBlockPreparerFactory  { get; }
	public IConcurrentDocumentationRegisterBlockPreparerFactory   DocumentationRegisterBlockPreparerFactory { get; }
	public bool                                                   IsValid                             { get; }
}
