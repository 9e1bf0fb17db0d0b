using System.Drawing;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProjectExplorer.Resources;
using Eldeza.Windows.Input;

namespace Eldeza.ProjectExplorer.ViewModels.TreeItems;

/// <summary>
/// A leaf tree item for a documentation project, always filed under the documentation projects
/// category.
/// </summary>
public sealed class DocumentationProjectItem : CategorizedTreeItem, IProjectExplorerTreeItem
{
    /// <summary>
    /// Does not notify about changes, since this item is readonly right now.
    /// </summary>
    public ProductId Id { get; }

    /// <remarks>
    /// <see cref="Id"/>'s string formatted for faster repeated reuse.
    /// </remarks>
    public override string TreeItemId { get; }

    /// <value><see langword="false"/></value>
    public override bool IsFolder => false;

    /// <value>
    /// <see cref="Eldeza.ProjectExplorer.Resources.Images.DocumentationProject"/>
    /// </value>
    public override Bitmap Icon => Images.DocumentationProject;

    public DocumentationProjectItem(string name, ProductId id)
        : base(name, BuiltInCategories.DocumentationProjects,
               ProjectExplorerHierarchyTreeItemComparer.Instance)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        Id = id;
        // The id string is cached once; the id never changes after construction.
        TreeItemId = id.ToString();
    }

    internal void UpdateName(string name)
    {
        Guard.ThrowIf.Argument.IsNull(name);

        // The name is replaced only on an ordinal change, so an equal name raises no change.
        if (!Name.Text.Equals(name, StringComparison.Ordinal))
        {
            Name = new FormattedText(name);
        }
    }
}
