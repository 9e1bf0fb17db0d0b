/*
 * Lets a tree item recompute its own errors, combine its children's errors, and list the children
 * that take part in checks.
 */
using System.Collections.Generic;

namespace Eldeza.TemplateConfigurationTreeView;

public interface ICheckableForErrorsTemplateConfigurationTreeViewItem
{
	void CheckForOwnErrors();
	void CheckForChildrenErrors();
	IEnumerable<ICheckableForErrorsTemplateConfigurationTreeViewItem> GetCheckableItems();
}
