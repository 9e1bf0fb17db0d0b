/*
 * Property filter node that says whether it targets a linked-object property and tries to return
 * that property's data.
 */
using Eldeza.ModelsRepository.BasicData;

using System.Diagnostics.CodeAnalysis;

namespace Eldeza.TemplateConfigurationTreeView;

public interface ITemplateConfigurationTreeViewPropertyFilterItem : ITemplateConfigurationTreeViewItem
{
	bool IsLinkedObjectProperty { get; }

	bool TryGetPropertyData([MaybeNullWhen(false)] out IPropertyData propertyData);
}
