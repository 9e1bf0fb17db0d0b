/*
 * Adds a root-level project explorer context menu entry that starts the working drawings register
 * CAD command. The descriptor fixes the entry's id, location, resource name and icon. The executor
 * is bound to that descriptor and the project lifetime scope by its attribute, and it inherits its
 * run logic from the base. Its only own job is to name the CAD command to launch.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadCommands;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Prisarix.Common.Guard;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

internal sealed class AddWorkingDrawingsRegisterContextMenuCommandDescriptor : 
    ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override String Id => "AddWorkingDrawingsRegisterContextMenuCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override String Name { get; } = Strings.PlaceWorkingDrawingsRegister;

    public override System.Drawing.Bitmap Icon { get; } = Images.AddWorkingDrawingsRegister;
}

[ContextMenuCommand(typeof(AddWorkingDrawingsRegisterContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class AddWorkingDrawingsRegisterContextMenuCommandExecutor : 
    AddDocumentationRegisterContextMenuCommandExecutorBase
{
    public AddWorkingDrawingsRegisterContextMenuCommandExecutor
    (
        IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor,
        IConcurrentCurrentDocumentationSheetProvider     currentDocumentationSheetProvider
    ) : base(commandFromProjectExplorerExecutor, currentDocumentationSheetProvider)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);

        Guard.ThrowIf.Argument.IsNull(currentDocumentationSheetProvider);
    }

    /// <summary>
    /// Matches the command name in the attribute on AddWorkingDrawingsRegisterCadCommand; the two
    /// strings must change together.
    /// </summary>
    protected override string CadCommandName => "ELDEZA_ADD_WORKING_DRAWINGS_REGISTER";
}
