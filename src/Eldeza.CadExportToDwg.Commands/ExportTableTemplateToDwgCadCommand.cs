/*
 * Implements a CAD command that loads a table template from the repository and draws it as a table
 * in a new DWG document. InvokeAsync takes the product id left by the menu executor and requests
 * the template through the repository commands client. It then resumes on the CAD thread before
 * touching any document. ExportToNewDocument composes a render structure, then creates and locks a
 * new document. AddTableToModelSpace appends an empty table to model space and has the rebuilder
 * fill it from the structure. If either lookup fails, the command publishes a warning and ends
 * without creating a document.
 */
using System;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadExportToDwg.Commands.CommandDescriptions;
using Eldeza.CadExportToDwg.Commands.Resources;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTableView;
using Eldeza.CadViewDocuments;
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.Notification;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.TableView.Render;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadExportToDwg.Commands
{
    /// <summary>
    /// This command name must equal the string the table template menu executor sends.
    /// </summary>
    [ProjectCadCommand(
        "ELDEZA_COMMON",
        "ELDEZA_EXPORT_TABLE_TEMPLATE_TO_DWG",
        typeof(ExportTableTemplateToDwgCommandDescriptionProvider),
        ModalCadCommandType.NonmodalAllowedPromptEnabled)]
    internal sealed class ExportTableTemplateToDwgCadCommand : IProjectCommand
    {
        private readonly IConcurrentRepositoryCommandsClient _commandsClient;
        private readonly IConcurrentTableRenderStructureComposer _composer;
        private readonly IConcurrentMcTableRebuilder _rebuilder;
        private readonly IConcurrentDwgTemplateProvider _documentTemplateProvider;
        private readonly IConcurrentMenuCommandParametersManager _parametersManager;
        private readonly IConcurrentEventPublisher _eventPublisher;

        public ExportTableTemplateToDwgCadCommand(
            IConcurrentRepositoryCommandsClient commandsClient,
            IConcurrentTableRenderStructureComposer composer,
            IConcurrentMcTableRebuilder rebuilder,
            IConcurrentDwgTemplateProvider documentTemplateProvider,
            IConcurrentMenuCommandParametersManager parametersManager,
            IConcurrentEventPublisher eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(commandsClient);
            Guard.ThrowIf.Argument.IsNull(composer);
            Guard.ThrowIf.Argument.IsNull(rebuilder);
            Guard.ThrowIf.Argument.IsNull(documentTemplateProvider);
            Guard.ThrowIf.Argument.IsNull(parametersManager);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);

            _commandsClient = commandsClient;
            _composer = composer;
            _rebuilder = rebuilder;
            _documentTemplateProvider = documentTemplateProvider;
            _parametersManager = parametersManager;
            _eventPublisher = eventPublisher;
        }

        public async CadTask InvokeAsync(
            CadCommandEnvironmentProvider commandEnvironment,
            CadDocumentCookie currentDocument)
        {
            Guard.ThrowIf.Argument.IsNull(commandEnvironment);

            // Only the context-menu route supplies these parameters. A call with nothing stored
            // ends here with a "no profile selected" warning.
            if (!_parametersManager.TryPopParameters<ExportTableTemplateToDwgCadCommandParameters>(out var parameters))
            {
                _eventPublisher.PublishNotification(
                    Strings.NoTableViewProfileSelected,
                    NotificationLevel.Warning);

                return;
            }

            // ContinueOnCadThread is there so that the document creation and database writes after
            // the await run on the CAD thread.
            var commandResult = await _commandsClient
                .ExecuteCommandAsync(
                    new Editor.Basic.Events.Tables.GetTableTemplateCommand(parameters.TableViewProfileId))
                .ContinueOnCadThread();

            // A failed command result is published as a warning through the callback, and the
            // method returns without a document.
            if (!commandResult.TryGetAndHandleCommandOutput(error => _eventPublisher.PublishNotification(error, NotificationLevel.Warning), out var tableTemplate))
            {
                return;
            }

            ExportToNewDocument(commandEnvironment.CadEnvironment, tableTemplate);
        }

        private void ExportToNewDocument(
            CadEnvironment environment,
            TableTemplate template)
        {
            var structure = _composer.ComposeAsCaptured(template);

            // false is passed for both the template path and the visual style, so table exports
            // always use the non-projection setup. The view export base class takes this flag from
            // the view data instead.
            var destinationDocument = environment.DocManager.AppContextNewDocument(_documentTemplateProvider.GetDocumentTemplatePath(false), ViewDwgVisualStyles.For(false));
            // The lock lasts until the method returns, so it covers both the table insertion and
            // the zoom.
            using var destinationDocLock = destinationDocument.LockIt();

            AddTableToModelSpace(environment, destinationDocument.Database, structure);

            // The zoom runs after the table is written so that the extents include it.
            destinationDocument.ZoomToModelSpaceExtents(environment.OpenCadObjectService, environment.DocManager);
        }

        private void AddTableToModelSpace(
            CadEnvironment environment,
            CadDatabaseCookie database,
            TableRenderStructure structure)
        {
            var openService = environment.OpenCadObjectService;

            // The block table is opened read-only, just to locate model space. Model space is
            // opened for write because a new entity is appended to it.
            using var blockTableCookie = openService.OpenBlockTableOrThrow(database, OpenMode.ForRead);
            using var modelSpaceCookie = openService.OpenModelSpaceOrThrow(blockTableCookie.Object, OpenMode.ForWrite);

            var modelSpace = modelSpaceCookie.Object;

            // The table is created empty in model space; its cookie is disposed when the method
            // returns.
            using var tableCookie = CadPrimitivesFactory.AddMcTableTo(modelSpace.NewEntry<IMcTable>(), modelSpace.ObjectId)
                .ToCookie();

            // The rebuilder fills the table from the composed structure, using the template text
            // style naming.
            _rebuilder.Rebuild(environment.McTableSnapshots, database, tableCookie.Object, structure, TableTextStyleNaming.Template);
        }
    }
}
