/*
 * Describes the project explorer context menu entry for creating a new component: a fixed id of
 * AddNewProductCommand, placement at the root location, a localized name and the AddNewProduct
 * icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Strings = Eldeza.CadProjectDemo.Commands.Resources.Strings;
using CommandResources = Eldeza.ProjectExplorer.Resources.Images;

namespace Eldeza.CadProjectDemo.Commands;

public sealed class CreateNewComponentCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    /// <inheritdoc />
    public override string Id => "AddNewProductCommand";

    /// <inheritdoc />
    public override ILocation Location { get; } = new RootLocation();

    /// <inheritdoc />
    public override string Name { get; } = Strings.CreateNewComponent;

    /// <inheritdoc />
    public override System.Drawing.Bitmap? Icon { get; } = CommandResources.AddNewProduct;
}
