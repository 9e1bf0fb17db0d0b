/*
 * Tree item that carries descriptions of its copy and paste actions.
 */
namespace Eldeza.TemplateConfigurationTreeView;

public interface ICopyableTemplateConfigurationTreeViewItem : ITemplateConfigurationTreeViewItem
{
	string CopyingDescription { get; }
	string PastingDescription { get; }
}
