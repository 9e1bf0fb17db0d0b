/*
 * Exports a single view into a destination database, choosing where the view's drawing content
 * comes from. It first looks for a document for the view that is already active or opened, and
 * exports from that document's database with primitives. Failing that, it tries to open the view's
 * drawing file as a temporary database. Only when both fail does it export from the view data
 * alone, without primitives. The view id, drawing file name and projection flag taken from the
 * cached view data drive both lookups.
 */
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

#pragma warning disable RSASP0001

/// <inheritdoc cref="IConcurrentExportSingleViewToDwgExecutor"/>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentExportSingleViewToDwgExecutor : IConcurrentExportSingleViewToDwgExecutor
{
    #region Private fields

    private readonly IConcurrentProjectViewDwgOpener _projectViewDwgOpener;
    private readonly IConcurrentViewToDwgExporter _viewToDwgExporter;
    private readonly IConcurrentOpenDwgExecutor _openDwgExecutor;

    #endregion

    #region Constructors

    /// <summary>
    /// Инициализирует новый экземпляр класса  <see cref="ConcurrentExportSingleViewToDwgExecutor"/>.
    /// </summary>
    /// <param name="projectViewDwgOpener">"Открыватель" чертежа DIN или чертежа вида изделия.</param>
    /// <param name="viewToDwgExporter">Экспортер вида в чертеж.</param>
    /// <param name="openDwgExecutor">Исполнитель операций по непосредственному открытию редакторов на чертеже.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="projectViewDwgOpener"/>, <paramref name="viewToDwgExporter"/> или <paramref name="openDwgExecutor"/> имеет значение
    /// NULL.
    /// </exception>
    public ConcurrentExportSingleViewToDwgExecutor(IConcurrentProjectViewDwgOpener projectViewDwgOpener,
        IConcurrentViewToDwgExporter viewToDwgExporter, IConcurrentOpenDwgExecutor openDwgExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(projectViewDwgOpener);
        Guard.ThrowIf.Argument.IsNull(viewToDwgExporter);
        Guard.ThrowIf.Argument.IsNull(openDwgExecutor);

        _projectViewDwgOpener = projectViewDwgOpener;
        _viewToDwgExporter = viewToDwgExporter;
        _openDwgExecutor = openDwgExecutor;
    }

    #endregion

    #region Implementation of IConcurrentExportSingleViewToDwgExecutor

    /// <inheritdoc cref="IConcurrentExportSingleViewToDwgExecutor.Export"/>
    public void Export(CadEnvironment environment, SingleViewExportData singleViewExportData, CadDatabaseCookie destinationDatabase,
        ViewToDwgExportContext context)
    {
        Guard.ThrowIf.Argument.IsNull(singleViewExportData);
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        // Both environment and context are structs, so their default values are caught through
        // their IsInitialized and IsValid flags.
        Guard.ThrowIf.Argument.IsStructNotInitialized(context.IsValid, nameof(context));

        ViewId viewId = singleViewExportData.ViewId;
        var spaceDwgViewData = singleViewExportData.ViewData.GetData();
        // The cache entry may yield no data; in that case export stops here with an exception
        // before any document is looked up.
        Guard.ThrowIf.Variable.IsNull(spaceDwgViewData, "spaceDwgViewData");

        var documentDescriptor = new ViewDwgDocumentDescriptor(viewId, spaceDwgViewData.DwgFileName, spaceDwgViewData.ShowProjection);

        // An already active or opened document is preferred; its database is read directly, and
        // nothing is opened or disposed here.
        if (_openDwgExecutor.TryGetActiveOrOpenedDocument(environment.DocManager, documentDescriptor, out CadDocumentCookie? viewDwgDocument))
        {
            _viewToDwgExporter.ExportToDatabaseWithPrimitives(viewDwgDocument.Database, destinationDatabase, singleViewExportData, environment, context);
            return;
        }

        if (!_projectViewDwgOpener.TryOpenDatabase(environment.DocManager, viewId, spaceDwgViewData.DwgFileName, out TemporaryDatabase? viewDatabase))
        {
            // No drawing could be opened for the view, so only the cached view data is exported
            // and the primitives step is skipped.
            _viewToDwgExporter.ExportToDatabase(destinationDatabase, singleViewExportData, environment, context);
            return;
        }

        // The temporary database is owned by this method and is disposed when the export returns
        // or throws.
        using (viewDatabase)
        {
            _viewToDwgExporter.ExportToDatabaseWithPrimitives(viewDatabase.Get(), destinationDatabase, singleViewExportData, environment, context);
        }
    }

    #endregion
}
