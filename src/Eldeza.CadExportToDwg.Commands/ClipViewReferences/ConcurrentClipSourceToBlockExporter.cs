/*
 * Exports one source view into a temporary DWG file made from a template, then attaches that file
 * to a destination database as a block and returns the block table record id. TryExport is the
 * entry point: it builds the displayed view name, runs TryExportViaTemporaryFile, and turns either
 * a false result or a caught exception into a SourceViewExportFailed report with ObjectId.Null.
 * TryExportViaTemporaryFile holds the file reservation for the whole sequence. TryExportToFile
 * creates, fills and saves the document, and only after that does the attacher read the same path.
 * Clip references nested inside the source view are reported rather than exported.
 */
using System;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadExportToDwg.Commands.ViewExporter;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.LongOperationProgress;
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadExportToDwg.Commands.ClipViewReferences;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClipSourceToBlockExporter : IConcurrentClipSourceToBlockExporter
{
    private readonly IConcurrentDwgTemplateProvider _templateProvider;
    private readonly IConcurrentExportSingleViewToDwgExecutor _singleViewExecutor;
    private readonly IConcurrentDwgToDatabaseAttacher _dwgToDatabaseAttacher;
    private readonly IConcurrentExportTemporaryFilesStorageManager _temporaryFilesStorageManager;
    private readonly IConcurrentExceptionLogger _exceptionLogger;

    public ConcurrentClipSourceToBlockExporter(
        IConcurrentDwgTemplateProvider templateProvider,
        IConcurrentExportSingleViewToDwgExecutor singleViewExecutor,
        IConcurrentDwgToDatabaseAttacher dwgToDatabaseAttacher,
        IConcurrentExportTemporaryFilesStorageManager temporaryFilesStorageManager,
        IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(templateProvider, nameof(templateProvider));
        Guard.ThrowIf.Argument.IsNull(singleViewExecutor, nameof(singleViewExecutor));
        Guard.ThrowIf.Argument.IsNull(dwgToDatabaseAttacher, nameof(dwgToDatabaseAttacher));
        Guard.ThrowIf.Argument.IsNull(temporaryFilesStorageManager, nameof(temporaryFilesStorageManager));
        Guard.ThrowIf.Argument.IsNull(exceptionLogger, nameof(exceptionLogger));

        _templateProvider = templateProvider;
        _singleViewExecutor = singleViewExecutor;
        _dwgToDatabaseAttacher = dwgToDatabaseAttacher;
        _temporaryFilesStorageManager = temporaryFilesStorageManager;
        _exceptionLogger = exceptionLogger;
    }

    public bool TryExport(
        CadEnvironment environment,
        CadDatabaseCookie destinationDatabase,
        SingleViewExportData sourceViewExportData,
        IProgressTrackingSession progressTracker,
        IExportToDwgReportCollector reportCollector,
        out ObjectId blockTableRecordId)
    {
        // The environment is a struct, so it is checked for initialization instead of null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(destinationDatabase, nameof(destinationDatabase));
        Guard.ThrowIf.Argument.IsNull(sourceViewExportData, nameof(sourceViewExportData));
        Guard.ThrowIf.Argument.IsNull(progressTracker, nameof(progressTracker));
        Guard.ThrowIf.Argument.IsNull(reportCollector, nameof(reportCollector));

        // This runs outside the try, so a view with no view data throws out of TryExport instead
        // of being logged and reported.
        string displayedSourceName = GetDisplayedViewName(sourceViewExportData);

        try
        {
            // The name shown to the user is also passed on as the desired block name and as the
            // view name in nested-clip reports.
            if (TryExportViaTemporaryFile(environment, destinationDatabase, sourceViewExportData, displayedSourceName,
                progressTracker, reportCollector, out blockTableRecordId))
            {
                return true;
            }
        }
        catch (Exception ex)
        {
            // Any exception from export or attach is logged and swallowed, and control falls
            // through to the failure report.
            _exceptionLogger.Post(ex);
        }

        // Reached both on a false result and after an exception, so each failure adds exactly one
        // report entry under the displayed name.
        reportCollector.SourceViewExportFailed(displayedSourceName);

        // The out value is set here because an exception may leave it unassigned.
        blockTableRecordId = ObjectId.Null;
        return false;
    }

    private bool TryExportViaTemporaryFile(
        CadEnvironment environment,
        CadDatabaseCookie destinationDatabase,
        SingleViewExportData sourceViewExportData,
        string sourceViewName,
        IProgressTrackingSession progressTracker,
        IExportToDwgReportCollector reportCollector,
        out ObjectId blockTableRecordId)
    {
        // The reservation is disposed only when this method returns, which is after TryAttach has
        // read the file at its path.
        using var temporaryFile = _temporaryFilesStorageManager.ReserveFile();
        var temporaryFilePath = temporaryFile.FilePath;

        // If writing the file fails, the attach step is skipped.
        if (!TryExportToFile(environment, sourceViewExportData, sourceViewName, temporaryFilePath,
            progressTracker, reportCollector))
        {
            blockTableRecordId = ObjectId.Null;
            return false;
        }

        return _dwgToDatabaseAttacher.TryAttach(environment, destinationDatabase, sourceViewName, temporaryFilePath, out blockTableRecordId);
    }

    private bool TryExportToFile(
        CadEnvironment environment,
        SingleViewExportData sourceViewExportData,
        string sourceViewName,
        string filePath,
        IProgressTrackingSession progressTracker,
        IExportToDwgReportCollector reportCollector)
    {
        // ShowProjection chooses both the template and the visual style, so the two always match.
        bool showProjection = GetSpaceDwgViewData(sourceViewExportData).ShowProjection;

        string templatePath = _templateProvider.GetDocumentTemplatePath(showProjection);

        DatabaseVisualStyle visualStyle = ViewDwgVisualStyles.For(showProjection);

        // Reading the database is tried only after the new document was created at filePath. If
        // either step fails, the method returns false with nothing to dispose.
        if (!environment.DocManager.TryNewDocument(filePath, templatePath, visualStyle) ||
            !environment.DocManager.TryReadDatabase(filePath, out var fileDatabase))
        {
            return false;
        }

        using (fileDatabase)
        {
            // Nested clip sources get a provider that only reports them. Both table block preparer
            // slots get the same NotSupportedTableBlockPreparerFactory.Instance.
            var context = new ViewToDwgExportContext(
                progressTracker,
                reportCollector,
                new NotSupportedInExportNestedClipSourceBlockProvider(sourceViewName, reportCollector),
                NotSupportedTableBlockPreparerFactory.Instance,
                NotSupportedTableBlockPreparerFactory.Instance);

            _singleViewExecutor.Export(environment, sourceViewExportData, fileDatabase.Get(), context);

            // Saving to the same path the document was created at is what lets the attacher load
            // the exported content.
            fileDatabase.Get().SaveAs(filePath);
        }

        return true;
    }

    private static ISpaceDwgViewData GetSpaceDwgViewData(SingleViewExportData sourceViewExportData)
    {
        var spaceDwgViewData = sourceViewExportData.ViewData.GetData();
        // Throws when the view data entry holds no data, which both callers rely on instead of a
        // null check.
        Guard.ThrowIf.Variable.IsNull(spaceDwgViewData, nameof(spaceDwgViewData));
        return spaceDwgViewData;
    }

    private static string GetDisplayedViewName(SingleViewExportData sourceViewExportData)
    {
        var spaceDwgViewData = GetSpaceDwgViewData(sourceViewExportData);
        // Combines the owning product name with the view name taken from the view data path.
        return ViewDisplayName.Format(sourceViewExportData.OwningProductName, spaceDwgViewData.Path.ViewName);
    }
}
