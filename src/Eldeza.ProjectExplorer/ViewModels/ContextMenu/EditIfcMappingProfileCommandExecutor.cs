/*
 * Lets a product item's IFC mapping profile be edited. It hands both the availability check and
 * the edit itself to IEditIfcMappingProfileHandler, and only passes the item, or its Id, along.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ProjectExplorer.ViewModels.EditTemplateHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Common.Guard;
using System;
using System.Threading.Tasks;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(EditIfcMappingProfileCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class EditIfcMappingProfileCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
{
    private readonly IEditIfcMappingProfileHandler _editIfcMappingProfileHandler;

    public EditIfcMappingProfileCommandExecutor(IEditIfcMappingProfileHandler editIfcMappingProfileHandler)
    {
        Guard.ThrowIf.Argument.IsNull(editIfcMappingProfileHandler, nameof(editIfcMappingProfileHandler));

        _editIfcMappingProfileHandler = editIfcMappingProfileHandler;
    }

    protected override bool CanExecute(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // The handler receives the whole item, so its rule can use any of the item's properties.
        return _editIfcMappingProfileHandler.CanExecute(item);
    }

    protected override async Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item, nameof(item));

        // Passes item.Id, unlike the copy executors, which use ModelId. With ConfigureAwait(false)
        // the completion need not return to the calling context, and no code follows the await.
        await _editIfcMappingProfileHandler.ExecuteAsync(item.Id).ConfigureAwait(false);
    }
}
