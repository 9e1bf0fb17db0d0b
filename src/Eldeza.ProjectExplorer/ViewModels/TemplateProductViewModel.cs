/*
 * Tree list box item for one program product, labelled with the product's name and keeping its
 * model id. It is a leaf because IsExpandable returns false.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input.TreeViewItem;

namespace Eldeza.ProjectExplorer.ViewModels;

public sealed class TemplateProductViewModel :
	FilteringSortedTreeListBoxItem<FilteringTreeViewItemNode>
{
	public TemplateProductViewModel(IProgramProductData programProductData)
		: base(programProductData.Name)
	{
		Guard.ThrowIf.Argument.IsNull(programProductData);

		ProductId = programProductData.ProductId.ModelId;
	}

	public ModelId ProductId { get; }

	protected override bool IsExpandable => false;
}
