/*
 * Runs the IFC export entry of the Project Explorer context menu. The entry is offered only for
 * model items outside the constructions category, and running it forwards the item's product id to
 * the active CAD document as a named CAD command.
 */
using System.Threading.Tasks;

using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

using Prisarix.Common;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

[ContextMenuCommand(typeof(ExportModelToIfcMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class ExportModelToIfcMenuCommandExecutor : ProjectExplorerAvailableModelItemContextMenuCommandExecutor
{
    private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;

    public ExportModelToIfcMenuCommandExecutor(
        IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);

        _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
    }

    /// <inheritdoc />
    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // Both tests must pass, so an item with a non-model category or with the built-in
        // constructions category does not get the command.
        return !item.Category.IsNonModel() && !item.Category.Equals(BuiltInCategories.Constructions);
    }

    /// <inheritdoc />
    protected override Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The item id travels inside ExportToIfcCadCommandParameters, and the string names the CAD
        // command that receives those parameters.
        _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
            new ExportToIfcCadCommandParameters(item.Id),
            "ELDEZA_EXPORT_TO_IFC");

        // The send is not awaited, so the returned task is already complete.
        return Task.CompletedTask;
    }
}
