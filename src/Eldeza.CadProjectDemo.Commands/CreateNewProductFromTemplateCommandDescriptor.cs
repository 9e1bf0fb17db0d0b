/*
 * Describes the project explorer context menu entry for creating a component from a template: a
 * fixed id of AddNewProductFromTemplateCommand, root placement, a localized name and the
 * AddNewProductFromTemplate icon.
 */
using Eldeza.ContextMenu;
using Eldeza.ProjectExplorer.ViewModels.ContextMenu;
using Strings = Eldeza.CadProjectDemo.Commands.Resources.Strings;
using CommandResources = Eldeza.ProjectExplorer.Resources.Images;

namespace Eldeza.CadProjectDemo.Commands;

public sealed class CreateNewProductFromTemplateCommandDescriptor : ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    /// <inheritdoc />
    public override string Id => "AddNewProductFromTemplateCommand";

    /// <inheritdoc />
    public override ILocation Location { get; } = new RootLocation();

    /// <inheritdoc />
    public override string Name { get; } = Strings.CreateNewComponentFromTemplate;

    /// <inheritdoc />
    public override System.Drawing.Bitmap? Icon { get; } = CommandResources.AddNewProductFromTemplate;
}
