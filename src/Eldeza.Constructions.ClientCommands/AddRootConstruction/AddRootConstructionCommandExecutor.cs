/*
 * Runs the add-root-construction context menu command on product tree items. The menu offers it
 * only for component products that have no root construction yet, and running it hands the
 * product's id to the root construction addition service.
 */
using System.Threading.Tasks;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.ContextMenu;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Guard;

namespace Eldeza.Constructions.ClientCommands.AddRootConstruction;

/// <summary>
/// Links this executor to its descriptor and registers it in the project lifetime scope.
/// </summary>
[ContextMenuCommand(typeof(AddRootConstructionCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class AddRootConstructionCommandExecutor : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
{
	private readonly IProductConstructionMappingsProvider _mappingsProvider;
	private readonly IRootConstructionAddition _rootConstructionAddition;

	public AddRootConstructionCommandExecutor(
		IProductConstructionMappingsProvider mappingsProvider,
		IRootConstructionAddition rootConstructionAddition)
	{
		ThrowIf.Argument.IsNull(mappingsProvider);
		ThrowIf.Argument.IsNull(rootConstructionAddition);

		_mappingsProvider = mappingsProvider;
		_rootConstructionAddition = rootConstructionAddition;
	}

	protected override bool CanExecute(ProductItem item)
	{
		ThrowIf.Argument.IsNull(item);

		// Both conditions must hold. A product outside the Components category, or one whose
		// mappings already hold a root construction, leaves the command disabled.
		return item.Category.Equals(BuiltInCategories.Components) && !_mappingsProvider.HasRootConstruction(item.Id);
	}

	protected override Task ExecuteAsync(ProductItem item)
	{
		ThrowIf.Argument.IsNull(item);

		return _rootConstructionAddition.AddAsync(item.Id);
	}
}
