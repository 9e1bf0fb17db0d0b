using System.Collections.Generic;
using Eldeza.Import.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.WPF.Controls;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// A product instance in an export filter, with the box that keeps it in the export; its items are
/// kept sorted by the given comparer.
/// </summary>
public sealed class CheckableProductInstanceItem : FilteringSortedTreeListBoxItem<CheckableProductInstanceItem>, IIsCheckedProvider
{
	private bool _isChecked = true;

	public CheckableProductInstanceItem(ProductInfo product, IComparer<CheckableProductInstanceItem>? itemsComparer)
		: base(product.Name, null, itemsComparer)
	{
		Guard.ThrowIf.Argument.IsNull(product);
		Id = product.Id.AsUntyped();
	}

	public InstanceId Id { get; }

	/// <summary>
	/// Checked (kept in the export) until the user or the saved filter unchecks it.
	/// </summary>
	public bool IsChecked
	{
		get => _isChecked;
		set
		{
			if (_isChecked == value)
			{
				return;
			}

			_isChecked = value;
			OnPropertyChanged(nameof(IsChecked));
		}
	}

	public void Add(CheckableProductInstanceItem item) => AddItem(item);
}
