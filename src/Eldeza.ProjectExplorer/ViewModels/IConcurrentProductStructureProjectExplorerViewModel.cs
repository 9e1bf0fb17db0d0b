using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.ViewModels;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// The product structure half of the project explorer: the part tree of the product selected in
/// the explorer.
/// </summary>
public interface IConcurrentProductStructureProjectExplorerViewModel :
	IConcurrentProductStructureViewModel, IConcurrentSelectableProductStructureViewModel, INotifyPropertyChanged
{
	/// <summary>
	/// Shows the given product's structure; <see langword="null"/> clears it.
	/// </summary>
	void OnProductSelected(ProductId? productId);

	void ResetSearchFilter();
}
