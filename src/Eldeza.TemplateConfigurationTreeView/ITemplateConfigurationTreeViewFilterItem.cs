/*
 * Filter node in the tree that selects the family identifiers matching a given family condition.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

using System.Collections.Generic;

namespace Eldeza.TemplateConfigurationTreeView;

public interface ITemplateConfigurationTreeViewFilterItem : ITemplateConfigurationTreeViewItem
{
	IEnumerable<FamilyFacadeId> SelectFamiliesByCondition(FilterByFamilyCondition condition);
}
