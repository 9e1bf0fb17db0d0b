/*
 * Handles the capture-template context menu entry for product items in the project explorer. It
 * wraps the item's id in CaptureTableTemplateCadCommandParameters and sends a CAD command to the
 * active document together with those parameters. When that command runs, it pops the parameters
 * to learn which profile receives the template.
 */
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadCommands.Utils;

namespace Eldeza.CadProjectDemo.Commands.Tables;

[ContextMenuCommand(typeof(CaptureTableTemplateContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class CaptureTableTemplateContextMenuCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
{
    private readonly IConcurrentCadCommandFromProjectExplorerExecutor _commandFromProjectExplorerExecutor;

    public CaptureTableTemplateContextMenuCommandExecutor(IConcurrentCadCommandFromProjectExplorerExecutor commandFromProjectExplorerExecutor)
    {
        Guard.ThrowIf.Argument.IsNull(commandFromProjectExplorerExecutor);
        _commandFromProjectExplorerExecutor = commandFromProjectExplorerExecutor;
    }

    /// <summary>
    /// The entry is offered only for table view profiles, documentation register templates and
    /// stamp templates.
    /// </summary>
    protected override bool CanExecute(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        return item.Category.Equals(BuiltInCategories.TableViewsProfiles)
            || item.Category.Equals(BuiltInCategories.DocumentationRegisterTemplates)
            || item.Category.Equals(BuiltInCategories.StampTemplates);
    }

    protected override Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        // Stamp templates go to a separate CAD command id, and the other two categories share the
        // generic one.
        string commandId = item.Category.Equals(BuiltInCategories.StampTemplates) ? "ELDEZA_CAPTURE_STAMP_TABLE_TEMPLATE" : "ELDEZA_CAPTURE_TABLE_TEMPLATE";
        _commandFromProjectExplorerExecutor.SendCommandToCurrentActiveDocumentWithParameters(
            new CaptureTableTemplateCadCommandParameters(item.Id),
            commandId);
        // Returns a completed task without waiting for the CAD command to run.
        return Task.CompletedTask;
    }
}
