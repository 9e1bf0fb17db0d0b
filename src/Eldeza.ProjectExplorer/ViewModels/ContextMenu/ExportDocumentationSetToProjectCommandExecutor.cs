/*
 * Export command for documentation sets. The export dialog, repository creation and export flow
 * all come from the shared base class; this class only narrows which product items the command
 * applies to.
 */
using Eldeza.Container;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ContextMenu;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using static Guard.ThrowIf;
using Eldeza.Core.Wpf;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu
{
	/// <summary>
	/// Linked to the documentation-set export descriptor within the project lifetime.
	/// </summary>
	[ContextMenuCommand(typeof(ExportDocumentationSetToProjectContextMenuCommandDescriptor), typeof(IProjectLifetimeTag))]
	internal sealed class ExportDocumentationSetToProjectCommandExecutor : ExportProductToProjectCommandExecutorBase
	{
		public ExportDocumentationSetToProjectCommandExecutor(
			ILifetime lifetime,
			IConcurrentRepositoryCommandsClient commandsClient,
			IFactory<IProjectLocationSettingsViewModel, IExportProductViewModel> exportProductViewModelFactory,
			IFactory<ProjectNameProvider, string, IProjectLocationSettingsViewModel> projectLocationViewModelFactory,
			IModalWindowService modalWindowService)
			: base(lifetime, commandsClient, exportProductViewModelFactory, projectLocationViewModelFactory, modalWindowService)
		{
			Argument.IsNull(lifetime, nameof(lifetime));
			Argument.IsNull(commandsClient, nameof(commandsClient));
			Argument.IsNull(exportProductViewModelFactory, nameof(exportProductViewModelFactory));
			Argument.IsNull(projectLocationViewModelFactory, nameof(projectLocationViewModelFactory));
			Argument.IsNull(modalWindowService, nameof(modalWindowService));
		}

		protected override bool CanExecuteImpl(ProductItem item)
		{
			Argument.IsNull(item, nameof(item));

			// Only items whose category equals the built-in DocumentationSets category qualify;
			// every other category yields false.
			return item.Category.Equals(BuiltInCategories.DocumentationSets);
		}
	}
}
