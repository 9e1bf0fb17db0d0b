/*
 * Runs the product-view export to DWG as a CAD command and hands the real work to an injected
 * executor. The base class receives the document and menu parameter providers, the template
 * provider and the event publisher. This class adds only the executor and the step that writes one
 * view into a destination database.
 */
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

namespace Eldeza.CadExportToDwg.Commands;

/// <summary>
/// The second name here must match the command string that the context-menu executor sends to the
/// active document, or the menu entry reaches nothing.
/// </summary>
[ProjectCadCommand(
    "ELDEZA_COMMON",
    "ELDEZA_EXPORT_PRODUCT_VIEW_TO_DWG",
    typeof(ExportViewToDwgCadCommandDescriptionProvider),
    ModalCadCommandType.Regular
)]
internal sealed class ExportViewToDwgCadCommand : ExportToDwgCadCommandBase {
    private readonly IConcurrentExportViewToDwgExecutor _exportViewToDwgExecutor;

    public ExportViewToDwgCadCommand(
        IConcurrentExportViewToDwgExecutor exportViewToDwgExecutor,
        Eldeza.CadCommands.IConcurrentProjectDocumentCommandParametersProvider documentCommandParametersProvider,
        IConcurrentMenuCommandParametersManager menuCommandParametersManager,
        IConcurrentDwgTemplateProvider templateProvider,
        IConcurrentEventPublisher eventPublisher) : base(documentCommandParametersProvider, menuCommandParametersManager, templateProvider, eventPublisher) {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(templateProvider);
        Guard.ThrowIf.Argument.IsNull(menuCommandParametersManager);
        Guard.ThrowIf.Argument.IsNull(documentCommandParametersProvider);
        Guard.ThrowIf.Argument.IsNull(exportViewToDwgExecutor);

        _exportViewToDwgExecutor = exportViewToDwgExecutor;
    }

    /// <summary>
    /// Nothing is filtered at this level, so any view id is treated as exportable.
    /// </summary>
    protected override bool CanExecute(ViewId viewId) => true;

    protected override void ExportToDatabase(CadEnvironment environment, CadDatabaseCookie destinationDatabase, ViewId viewId) {
        // A default environment struct or a null database is rejected before anything reaches the
        // executor.
        Guard.ThrowIf.Argument.IsStructNotInitialized(environment.IsInitialized, nameof(environment));
        Guard.ThrowIf.Argument.IsNull(destinationDatabase);

        _exportViewToDwgExecutor.ExportToDatabase(environment, destinationDatabase, viewId);
    }
}
