using System.Drawing;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientLogic;
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction;

/// <summary>
/// Descriptor of the command which replaces a typical product's inner structure with the root construction of its partner product.
/// </summary>
internal sealed class ReplaceRootConstructionCommandDescriptor
    : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    public override string Id => "ReplaceRootConstructionCommand";

    public override ILocation Location { get; } = new RootLocation();

    public override string Name { get; } = Strings.ReplaceRootConstructionMenuItem;

    public override Bitmap Icon { get; } = Images.ReplaceRootConstruction;
}

/// <summary>
/// Executor of the command which replaces a typical product's inner structure with the root construction of its partner product.
/// </summary>
[ContextMenuCommand(typeof(ReplaceRootConstructionCommandDescriptor), typeof(IProjectLifetimeTag))]
internal sealed class ReplaceRootConstructionCommandExecutor
    : ProjectExplorerTreeItemContextMenuCommandExecutor<ProductItem>
{
    private readonly IProductConstructionMappingsProvider _mappingsProvider;
    private readonly IRootConstructionReplacementDialog _dialog;

    public ReplaceRootConstructionCommandExecutor(
        IProductConstructionMappingsProvider mappingsProvider,
        IRootConstructionReplacementDialog dialog
        )
    {
        Guard.ThrowIf.Argument.IsNull(mappingsProvider);
        Guard.ThrowIf.Argument.IsNull(dialog);

        _mappingsProvider = mappingsProvider;
        _dialog = dialog;
    }

    protected override bool CanExecute(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The command is offered only for products in the components category for which the
        // mappings provider reports a root construction.
        return item.Category.Equals(BuiltInCategories.Components)
            && _mappingsProvider.HasRootConstruction(item.Id);
    }

    protected override Task ExecuteAsync(ProductItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The dialog receives only the product id; the replacement itself is left to it.
        return _dialog.ReplaceAsync(item.Id);
    }
}
