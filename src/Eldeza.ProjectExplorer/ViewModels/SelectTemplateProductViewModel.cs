/*
 * Presents program products as a filterable list of template products to pick from. The
 * constructor wraps each product in a TemplateProductViewModel and loads them into an
 * ObservableFilteredSortedListStorage that uses TreeViewItemComparer. It preselects the first item
 * of the unfiltered view and exposes the filtered observable view as TemplateProducts. It then
 * hands the storage to a FilteringTreeProvider through SetTree. Setting TemplateProductFilter
 * passes the text on to that provider.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.StructLinq;

namespace Eldeza.ProjectExplorer.ViewModels;

public sealed class SelectTemplateProductViewModel : INotifyPropertyChanged
{
	private TemplateProductViewModel? _selectedTemplateProduct;

	private readonly FilteringTreeProvider<TemplateProductViewModel> _templateProductFilterProvider
		= new();

	public SelectTemplateProductViewModel(ConstantList<IProgramProductData> products)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(products.IsValid);

		var comparer = new TreeViewItemComparer<TemplateProductViewModel>();

		var templateProducts = products
			.Select(p => new TemplateProductViewModel(p))
			.ToList();

		// The storage's own filter accepts every item; narrowing goes through the provider's
		// Filter instead.
		var filteringSortedListStorage = new ObservableFilteredSortedListStorage<TemplateProductViewModel>(
			filter: _ => true,
			capacity: 4,
			comparer);

		filteringSortedListStorage.AddRange(templateProducts);

		// This is null when products is empty, so nothing is preselected.
		SelectedTemplateProduct = filteringSortedListStorage.NotFilteredListView.FirstOrDefault();

		TemplateProducts = filteringSortedListStorage.FilteredObservableListView;

		_templateProductFilterProvider.SetTree(filteringSortedListStorage);
	}

	public string TemplateProductFilter
	{
		get => _templateProductFilterProvider.Filter;
		set
		{
			Guard.ThrowIf.Argument.IsNull(value);

			_templateProductFilterProvider.Filter = value;

			OnPropertyChanged(nameof(TemplateProductFilter));
		}
	}

	public IReadOnlyList<TemplateProductViewModel> TemplateProducts { get; }

	public TemplateProductViewModel? SelectedTemplateProduct
	{
		get => _selectedTemplateProduct;
		set
		{
			_selectedTemplateProduct = value;

			OnPropertyChanged(nameof(SelectedTemplateProduct));
		}
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
