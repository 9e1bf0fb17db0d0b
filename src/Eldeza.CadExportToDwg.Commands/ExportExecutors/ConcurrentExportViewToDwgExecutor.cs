/*
 * Exports a view into a DWG database. It first builds export data for the view; if that fails, the
 * errors are recorded and nothing is written. Otherwise it opens a progress session sized to the
 * whole job and exports each clip-reference source view as a block. It then builds a factory that
 * prepares table and documentation-register blocks, and finally exports the target view with a
 * context holding all of these. Undo recording stays off throughout, and collected problems are
 * published at the end.
 */
using Eldeza.CadExportToDwg.Commands.ClipViewReferences;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadExportToDwg.Commands.Tables;
using Eldeza.CadExportToDwg.Commands.ViewExporter;
using Eldeza.CadLongOperationProgress;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.LongOperationProgress;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.CadViewDocuments;
using System.Linq;

namespace Eldeza.CadExportToDwg.Commands.ExportExecutors;

/// <summary>
/// One instance is shared within each lifetime scope matching the project tag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentExportViewToDwgExecutor : IConcurrentExportViewToDwgExecutor
{
	private readonly IConcurrentExportSingleViewToDwgExecutor _singleViewExecutor;
	private readonly IConcurrentClipSourceToBlockExporter _clipSourceToBlockExporter;
	private readonly IConcurrentProductViewExportDataBuilder _productViewExportDataBuilder;
	private readonly IConcurrentCadProgressTracker _progressTracker;
	private readonly IConcurrentExportToDwgReportPublisher _reportPublisher;
	private readonly IConcurrentTableToBlockExportStep _tableToBlockExportStep;
	private readonly IConcurrentTableExportStructureComposer<TableViewExportContent> _tableViewComposer;
	private readonly IConcurrentTableExportStructureComposer<DocumentationRegisterFillInput> _documentationRegisterComposer;
	public ConcurrentExportViewToDwgExecutor(IConcurrentExportSingleViewToDwgExecutor singleViewExecutor,
		IConcurrentClipSourceToBlockExporter clipSourceToBlockExporter,
		IConcurrentProductViewExportDataBuilder productViewExportDataBuilder,
		IConcurrentCadProgressTracker progressTracker,
		IConcurrentExportToDwgReportPublisher reportPublisher,
		IConcurrentTableToBlockExportStep tableToBlockExportStep,
		IConcurrentTableExportStructureComposer<TableViewExportContent> tableViewComposer,
		IConcurrentTableExportStructureComposer<DocumentationRegisterFillInput> documentationRegisterComposer)
	{
		ThrowIf.Argument.IsNull(singleViewExecutor);
		ThrowIf.Argument.IsNull(clipSourceToBlockExporter);
		ThrowIf.Argument.IsNull(productViewExportDataBuilder);
		ThrowIf.Argument.IsNull(progressTracker);
		ThrowIf.Argument.IsNull(reportPublisher);
		ThrowIf.Argument.IsNull(tableToBlockExportStep);
		ThrowIf.Argument.IsNull(tableViewComposer);
		ThrowIf.Argument.IsNull(documentationRegisterComposer);
		_singleViewExecutor = singleViewExecutor;
		_clipSourceToBlockExporter = clipSourceToBlockExporter;
		_productViewExportDataBuilder = productViewExportDataBuilder;
		_progressTracker = progressTracker;
		_reportPublisher = reportPublisher;
		_tableToBlockExportStep = tableToBlockExportStep;
		_tableViewComposer = tableViewComposer;
		_documentationRegisterComposer = documentationRegisterComposer;
	}
	
	public void ExportToDatabase(CadEnvironment environment, CadDatabaseCookie destinationDatabase, ViewId viewId) 
	{
		// CadEnvironment is a struct, so a default, uninitialized value is rejected instead of
		// being checked for null.
		ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized);
		ThrowIf.Argument.IsNull(destinationDatabase);
		// Disposing the returned object ends the suppression of undo recording, which also happens
		// if the export throws.
		using (destinationDatabase.DisableUndoRecording())
		{
			// A new collector per call keeps problems from separate exports apart.
			var reportCollector = new ExportToDwgReportCollector();

			ExportWithReportCollecting(environment, destinationDatabase, viewId, reportCollector);
			
			// The report is built only after a normal return; if the export throws, no report is
			// published.
			var report = reportCollector.CreateReport();
			_reportPublisher.PublishIfHasProblems(report);
		}
	}

	private void ExportWithReportCollecting(CadEnvironment environment, CadDatabaseCookie destinationDatabase,
		ViewId viewId, IExportToDwgReportCollector reportCollector)
	{
		// A failed build records its errors and returns before any progress session starts or any
		// block is written.
		if (!_productViewExportDataBuilder.BuildExportData(viewId).TryGetData(out var exportData, out var errors))
		{
			reportCollector.ExportDataBuildFailed(errors);
			return;
		}

		// The session spans clip sources, tables and the target view, and it is disposed when this
		// method returns.
		using var trackingSession = _progressTracker.BeginImmediate(GetProgressStepsCount(exportData));
		// Clip sources are exported before the target view, so blocks exist when the target's clip
		// references are resolved.
		var sourceBlockProvider = ExportClipSourcesAndCreateBlockProvider(environment, destinationDatabase,
			exportData.ClipReferencesSourceViewData, trackingSession, reportCollector);

		var preparerFactory = new ExportingTableBlockPreparerFactory(_tableToBlockExportStep, _tableViewComposer, _documentationRegisterComposer,
			destinationDatabase, exportData.TableViewsData, exportData.DocumentationRegistersData, trackingSession, reportCollector);
		// The same preparer factory object fills both of the context's last two parameters.
		var exportContext = new ViewToDwgExportContext(trackingSession, reportCollector, sourceBlockProvider, preparerFactory, preparerFactory);
		_singleViewExecutor.Export(environment, exportData.TargetViewData, destinationDatabase, exportContext);
	}

	private IConcurrentClipSourceBlockProvider ExportClipSourcesAndCreateBlockProvider(CadEnvironment environment,
		CadDatabaseCookie destinationDatabase, ConstantDictionary<ViewId, SingleViewExportData> sourceViewsData,
		IProgressTrackingSession trackingSession, IExportToDwgReportCollector reportCollector)
	{
		// Capacity is the number of source views; a source that fails to export is simply not
		// added.
		var builder = ConstantDictionary.CreateBuilder<ViewId, ClipSourceBlock>(sourceViewsData.Count);
		foreach (var (sourceViewId, sourceViewExportData) in sourceViewsData)
		{
			if (_clipSourceToBlockExporter.TryExport(environment, destinationDatabase, sourceViewExportData,
				    trackingSession, reportCollector, out var addedBlockId))
			{
				builder.Add(sourceViewId, new ClipSourceBlock(addedBlockId, GetSourceDocumentScale(sourceViewExportData)));
			}
		}

		var sourceBlockByExportedViewId = builder.MoveToConstant();
		// Collects the source view ids that have no block, that is, those whose TryExport returned
		// false. The provider receives these ids together with the report collector.
		var notExportedSourceViewIds =
			sourceViewsData.Keys.Where(sourceViewId => !sourceBlockByExportedViewId.ContainsKey(sourceViewId)).ToConstantSet();
		return new PreExportedClipSourceBlockProvider(sourceBlockByExportedViewId, notExportedSourceViewIds, reportCollector);
	}

	private static PositiveScalar GetSourceDocumentScale(SingleViewExportData sourceViewExportData)
	{
		var sourceViewData = sourceViewExportData.ViewData.GetData();
		ThrowIf.Variable.IsNull(sourceViewData);
		// The view data must be non-null and must implement IDwgViewData, or the cast throws. Its
		// document scale is stored with the block.
		return ((IDwgViewData)sourceViewData).DocumentScale;
	}

	private static int GetProgressStepsCount(ProductViewExportData productViewExportData)
	{
		// Example: target view with 10 drawable objects and sources with 3 and 5 gives 18; 2
		// tables plus 1 register gives 3; the total is 18*2 + 3*2 = 42.
		var steps = new []{productViewExportData.TargetViewData}.Concat(productViewExportData.ClipReferencesSourceViewData.Values)
											.Sum(data => data.DrawableObjectsData.Count);
		var tableSteps = productViewExportData.TableViewsData.Count + productViewExportData.DocumentationRegistersData.Count;
		return steps * 2 + tableSteps * 2;
	}
}
