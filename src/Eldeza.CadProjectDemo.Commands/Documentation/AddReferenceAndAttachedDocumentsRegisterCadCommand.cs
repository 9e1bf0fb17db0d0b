/*
 * Wires the reference-and-attached-documents register into the shared register flow. The CAD
 * command registers under a command name and picks the register placement commands. The
 * context-menu executor sends that same command name with the set id. The descriptor supplies the
 * menu entry's id, location, caption and icon. The attribute's command name and CadCommandName are
 * separate literals that must stay equal for the menu entry to reach this command.
 */
using Eldeza.CadCommands.Attributes;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadProjectDemo.Commands.CommandDescriptionProviders;
using Eldeza.CadProjectDemo.Commands.Tables;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.EventBroker;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using System.Drawing;

namespace Eldeza.CadProjectDemo.Commands.Documentation
{
    /// <summary>
    /// Registered under the ELDEZA_COMMON group as a modal command, described by the shared
    /// register description provider.
    /// </summary>
    [ProjectDocumentCadCommand(
        "ELDEZA_COMMON",
        "ELDEZA_ADD_REFERENCE_AND_ATTACHED_DOCUMENTS_REGISTER",
        typeof(AddDocumentationRegisterCommandDescriptionProvider),
        ModalCadCommandType.Modal)]
    internal sealed class AddReferenceAndAttachedDocumentsRegisterCadCommand
        : AddDocumentationRegisterCadCommandBase
    {
        /// <summary>
        /// The register-specific placement commands are passed to the base as its
        /// ITablePlacementCommands, which makes the jig place this register's table.
        /// </summary>
        public AddReferenceAndAttachedDocumentsRegisterCadCommand
            (IConcurrentRepositoryCommandsClient commandsClient,
             IConcurrentMenuCommandParametersManager parametersManager,
             IConcurrentEventPublisher eventPublisher,
             IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator validator,
             IConcurrentTablePlacementJig placementJig,
             IReferenceAndAttachedDocumentsRegisterPlacementCommands registerPlacementCommands) 
            : 
            base(commandsClient,
                 parametersManager,
                 eventPublisher,
                 validator,
                 placementJig,
                 registerPlacementCommands)
        {
            Guard.ThrowIf.Argument.IsNull(registerPlacementCommands);
            Guard.ThrowIf.Argument.IsNull(placementJig);
            Guard.ThrowIf.Argument.IsNull(validator);
            Guard.ThrowIf.Argument.IsNull(eventPublisher);
            Guard.ThrowIf.Argument.IsNull(parametersManager);
            Guard.ThrowIf.Argument.IsNull(commandsClient);
        }
    }

    /// <summary>
    /// Binds this executor to its descriptor under the project lifetime tag.
    /// </summary>
    [ContextMenuCommand(typeof(AddReferenceAndAttachedDocumentsRegisterContextMenuCommandDescriptor),
                        typeof(IProjectLifetimeTag))]
    internal sealed class AddReferenceAndAttachedDocumentsRegisterContextMenuCommandExecutor 
        : AddDocumentationRegisterContextMenuCommandExecutorBase
    {
        public AddReferenceAndAttachedDocumentsRegisterContextMenuCommandExecutor( 
                 Eldeza.CadCommands.Utils.IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor,
                 IConcurrentCurrentDocumentationSheetProvider currentDocumentationSheetProvider)
            : 
            base(commandFromProjectExplorerExecutor, currentDocumentationSheetProvider)
        {
            Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
            Guard.ThrowIf.Argument.IsNull(currentDocumentationSheetProvider);
        }

        /// <summary>
        /// Identical to the command name in the attribute on the CAD command above.
        /// </summary>
        protected override string CadCommandName =>
            "ELDEZA_ADD_REFERENCE_AND_ATTACHED_DOCUMENTS_REGISTER";
    }

    /// <summary>
    /// Describes the entry as it appears in the explorer menu; the caption and icon come from the
    /// resource classes.
    /// </summary>
    internal sealed class AddReferenceAndAttachedDocumentsRegisterContextMenuCommandDescriptor
        : ProjectExplorerTreeItemContextMenuCommandDescriptor
    {
        public override string Id => "AddReferenceAndAttachedDocumentsRegisterContextMenuCommand";

        /// <summary>
        /// Places the entry at the menu root rather than in a submenu.
        /// </summary>
        public override ILocation Location { get; } = new RootLocation();

        public override string Name { get; } = Strings.PlaceReferenceAndAttachedDocumentsRegister;

        public override Bitmap Icon { get; } = Images.AddReferenceAndAttachedDocumentsRegister;
    }
}
