namespace Eldeza.CadProjectDemo.Commands.Leaders;

/// <inheritdoc cref="Eldeza.ProjectExplorer.ViewModels.ContextMenu.ProjectExplorerTreeItemContextMenuCommandDescriptor" />
internal sealed class AddLeaderBySelectedLeaderTemplateContextMenuCommandDescriptor : Eldeza.ProjectExplorer.ViewModels.ContextMenu.ProjectExplorerTreeItemContextMenuCommandDescriptor
{
    /// <inheritdoc />
    public override string Id => "AddLeaderBySelectedTemplateContextMenuCommand";
    
    /// <inheritdoc />
    public override Eldeza.ContextMenu.ILocation Location { get; } = new Eldeza.ContextMenu.RootLocation();

    /// <inheritdoc />
    public override string Name { get; } = Eldeza.CadProjectDemo.Commands.Resources.Strings.InsertLeaderOnView;

    /// <inheritdoc />
    public override System.Drawing.Bitmap Icon { get; } = Eldeza.CadProjectDemo.Commands.Resources.Images.AddLeader;
}
