/*
 * Provides the shared flow for commands that export a project view into a new DWG document.
 * InvokeAsync resolves the view id and view data, then asks the subclass whether that view
 * applies. It then creates a document from a template and visual style chosen by the view's
 * projection flag, locks it, has the subclass fill its database and zooms to the content. The
 * whole path runs synchronously, and every exit returns a completed task. Every failing step
 * publishes a warning and ends without creating a document.
 */
using Eldeza.CadCommands;
using Eldeza.CadExportToDwg.Commands.Resources;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands
{
    internal abstract class ExportToDwgCadCommandBase : IProjectCommand
    {
        private readonly IConcurrentProjectDocumentCommandParametersProvider _documentCommandParametersProvider;
        private readonly IConcurrentMenuCommandParametersManager _menuCommandParametersManager;
        private readonly IConcurrentDwgTemplateProvider _templateProvider;
        private readonly IConcurrentEventPublisher _eventPublisher;

        protected ExportToDwgCadCommandBase(
            IConcurrentProjectDocumentCommandParametersProvider documentCommandParametersProvider,
            IConcurrentMenuCommandParametersManager menuCommandParametersManager,
            IConcurrentDwgTemplateProvider templateProvider,
            IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(documentCommandParametersProvider);
            Guard.ThrowIf.Argument.IsNull(menuCommandParametersManager);
            Guard.ThrowIf.Argument.IsNull(templateProvider);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);

            _documentCommandParametersProvider = documentCommandParametersProvider;
            _menuCommandParametersManager = menuCommandParametersManager;
            _templateProvider = templateProvider;
            _eventPublisher = eventPublisher;
        }

        public CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment, CadDocumentCookie currentDocument)
        {
            Guard.ThrowIf.Argument.IsNull(currentDocument);
            Guard.ThrowIf.Argument.IsNull(commandEnvironment);

            if (!TryGetCommandParameters(currentDocument, out var viewId, out var viewData))
            {
                return CadTask.CompletedTask;
            }

            // The check happens before document creation, so an inapplicable view never leaves an
            // empty document behind.
            if (!CanExecute(viewId))
            {
                PublishWarningNotification(Strings.CommandIsNotApplicable);

                return CadTask.CompletedTask;
            }

            ExportToNewDocument(commandEnvironment.CadEnvironment, viewId, viewData);

            return CadTask.CompletedTask;
        }

        /// <summary>
        /// Subclasses decide applicability from the view id alone.
        /// </summary>
        protected abstract bool CanExecute(ViewId viewId);

        /// <summary>
        /// Subclasses write the exported content into the given database, which belongs to a
        /// document that is already locked.
        /// </summary>
        protected abstract void ExportToDatabase(
            CadEnvironment environment,
            CadDatabaseCookie destinationDatabase,
            ViewId viewId);

        private void ExportToNewDocument(
            CadEnvironment environment,
            ViewId viewId,
            ISpaceDwgViewData? viewData)
        {
            var (documentTemplatePath, documentVisualStyle) = GetDocumentTemplateAndVisualStyle(viewData);

            var cadDocument = environment.DocManager.AppContextNewDocument(documentTemplatePath, documentVisualStyle);
            // The lock lasts until the method returns, so both ExportToDatabase and the zoom run
            // under it.
            using var cadDocHolder = cadDocument.LockIt();

            ExportToDatabase(environment, cadDocument.Database, viewId);

            // The zoom follows the export so that the extents include the written content.
            cadDocument.ZoomToModelSpaceExtents(environment.OpenCadObjectService, environment.DocManager);
        }

        private (string DocumentTemplatePath, DatabaseVisualStyle DocumentVisualStyle) GetDocumentTemplateAndVisualStyle(ISpaceDwgViewData? viewData)
        {
            if (viewData is null)
            {
                // With no view data, the empty path and the default style are passed unchanged to
                // AppContextNewDocument.
                return (string.Empty, ViewDwgVisualStyles.Default);
            }

            var showProjection = viewData.ShowProjection;

            // One flag drives both choices: ShowProjection true selects the projection template
            // and style, and false selects the same setup the table template export always uses.
            return (_templateProvider.GetDocumentTemplatePath(showProjection), ViewDwgVisualStyles.For(showProjection));
        }

        private void PublishWarningNotification(string message)
        {
            _eventPublisher.PublishNotification(message, NotificationLevel.Warning);
        }

        private bool TryGetCommandParameters(
            CadDocumentCookie currentDocument,
            out ViewId viewId,
            out ISpaceDwgViewData? viewData)
        {
            viewId = default;
            viewData = null;

            // Parameters left by a context-menu click take priority; only when none are stored
            // does the command read the view from the current document.
            if (_menuCommandParametersManager.TryPopParameters<ExportToDwgMenuCommandParameters>(out var parameters))
            {
                viewId = parameters.ViewId;
                viewData = parameters.ViewData;

                return true;
            }

            // A document that carries no view parameters cannot be exported, so the user is
            // warned.
            if (!_documentCommandParametersProvider.TryGetParameters(currentDocument, out var commandParameters))
            {
                PublishWarningNotification(Strings.ViewInfoNotFoundDuringExportingToDwg);

                return false;
            }

            // Entries of template products, and empty entries, are rejected with the shared
            // "template products not supported" warning.
            if (commandParameters.ProductDataEntry.IsEntryOfTemplateProductOrEmpty())
            {
                PublishWarningNotification(CadCommands.Resources.Strings.TemplateProductsNotSupported);

                return false;
            }

            viewId = commandParameters.ViewId;
            // The view data here can be null; in that case the template and style fall back to the
            // defaults in GetDocumentTemplateAndVisualStyle.
            viewData = commandParameters.DwgViewDataEntry.GetData();

            return true;
        }
    }
}
