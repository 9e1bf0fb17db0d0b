/*
 * Registers a CAD command that exports a project view's parametric graphic into a new DWG
 * document. The base class works out which view to export, creates and locks the destination
 * document and zooms to it afterwards. This class adds only the two steps that depend on the
 * export kind: the applicability check and the filling of the new database. Both are forwarded to
 * the injected export executor, whose interface the context-menu executor in this document also
 * queries before it sends the command.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadExportToDwg.Commands.CommandDescriptions;
using Eldeza.CadExportToDwg.Commands.ExportExecutors;
using Eldeza.CadPlatform;
using Eldeza.DocumentTemplateSettings.Representation;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands
{
    /// <summary>
    /// The command name string must equal the one the context-menu executor sends, or the menu
    /// route no longer reaches this command.
    /// </summary>
    [ProjectCadCommand(
        "ELDEZA_COMMON",
        "ELDEZA_EXPORT_PARAMETRIC_GRAPHIC_TO_DWG",
        typeof(ExportParametricGraphicToDwgCommandDescriptionProvider),
        ModalCadCommandType.NonmodalAllowedPromptEnabled)]
    internal sealed class ExportParametricGraphicToDwgCadCommand : ExportToDwgCadCommandBase
    {
        private readonly IConcurrentExportParametricGraphicToDwgExecutor _exportParametricGraphicToDwgExecutor;

        public ExportParametricGraphicToDwgCadCommand(
            IConcurrentExportParametricGraphicToDwgExecutor exportParametricGraphicToDwgExecutor,
            IConcurrentProjectDocumentCommandParametersProvider documentCommandParametersProvider,
            IConcurrentMenuCommandParametersManager menuCommandParametersManager,
            IConcurrentDwgTemplateProvider templateProvider,
            IConcurrentEventPublisher eventPublisher) : base(
                  documentCommandParametersProvider,
                  menuCommandParametersManager,
                  templateProvider,
                  eventPublisher)
        {
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(templateProvider);
            Guard.ThrowIf.Argument.IsNull(menuCommandParametersManager);
            Guard.ThrowIf.Argument.IsNull(documentCommandParametersProvider);
            Guard.ThrowIf.Argument.IsNull(exportParametricGraphicToDwgExecutor);

            _exportParametricGraphicToDwgExecutor = exportParametricGraphicToDwgExecutor;
        }

        /// <summary>
        /// The base class calls this after it has resolved the view; false makes it publish a
        /// not-applicable warning and stop before any document is created.
        /// </summary>
        protected override bool CanExecute(ViewId viewId)
        {
            return _exportParametricGraphicToDwgExecutor.CanExecute(viewId);
        }

        /// <summary>
        /// The base class calls this while it holds the lock on a document it has just created from
        /// the template chosen for the view, so the executor writes into a fresh database.
        /// </summary>
        protected override void ExportToDatabase(CadEnvironment environment, CadDatabaseCookie destinationDatabase, ViewId viewId)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
            Guard.ThrowIf.Argument.IsNull(destinationDatabase);

            _exportParametricGraphicToDwgExecutor.ExportToDatabase(environment, destinationDatabase, viewId);
        }
    }
}
