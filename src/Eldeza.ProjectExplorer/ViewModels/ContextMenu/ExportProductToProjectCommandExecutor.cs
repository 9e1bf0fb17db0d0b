/*
 * Adds the export-product-to-project command to product context menus in the project lifetime. It
 * passes all its services unchanged to the shared export base class and adds only a category rule
 * for when the command applies.
 */
using Eldeza.ContextMenu;
using Eldeza.Container;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

/// <summary>
/// Pairs this executor with its descriptor type and the project lifetime tag.
/// </summary>
[ContextMenuCommand(typeof(ExportProductToProjectContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class ExportProductToProjectCommandExecutor : ExportProductToProjectCommandExecutorBase
{
    public ExportProductToProjectCommandExecutor(ILifetime lifetime, IConcurrentRepositoryCommandsClient commandsClient, 
        IFactory<IProjectLocationSettingsViewModel, IExportProductViewModel> exportProductViewModelFactory, 
        IFactory<ProjectNameProvider, string, IProjectLocationSettingsViewModel> projectLocationViewModelFactory, IModalWindowService modalWindowService) 
        : base(lifetime, commandsClient, exportProductViewModelFactory, projectLocationViewModelFactory, modalWindowService) 
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(exportProductViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(projectLocationViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
    }

    protected override bool CanExecuteImpl(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);
        // A product in the built-in documentation sets category returns false here. A product in
        // any other category passes this check.
        return !item.Category.Equals(BuiltInCategories.DocumentationSets);
    }
}
