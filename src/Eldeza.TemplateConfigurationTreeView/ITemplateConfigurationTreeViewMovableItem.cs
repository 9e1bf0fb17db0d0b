/*
 * Reorderable tree item that exposes its parent, which is null when it has none.
 */
namespace Eldeza.TemplateConfigurationTreeView;

public interface ITemplateConfigurationTreeViewMovableItem : ITemplateConfigurationTreeViewItem
{
	ITemplateConfigurationTreeViewItem? Parent { get; }
}
