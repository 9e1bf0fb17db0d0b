/*
 * Checks a tree item of one type and returns whether it has an error, along with the message.
 */
namespace Eldeza.TemplateConfigurationTreeView.ErrorProviders;

public interface ITemplateConfigurationTreeItemErrorProvider<in TItem>
	where TItem : ITemplateConfigurationTreeViewItem
{
	bool DoesTreeItemHaveError(TItem treeItem, out string error);
}
