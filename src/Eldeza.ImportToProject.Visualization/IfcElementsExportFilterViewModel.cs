using System.Collections.Generic;
using Eldeza.Import.Commands;
using Eldeza.ImportToProject.Visualization.UserData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// Checklist of the exported product's instances, nested as in the product, under the product itself. Unchecked
/// instances become the excluded set; with a visible objects selector, the instances the open view shows can be
/// chosen alone.
/// </summary>
public sealed class IfcElementsExportFilterViewModel : IfcExportFilterGroupViewModel
{
	private readonly IVisibleProductInstancesSelector? _visibleProductInstancesSelector;

	public IfcElementsExportFilterViewModel(ProductInstancesToExport productInstances, IVisibleProductInstancesSelector? visibleProductInstancesSelector)
		: base(new CheckableProductInstanceItem(Guard.ThrowIf.Argument.IsNull(productInstances).Owner, null), true)
	{
		_visibleProductInstancesSelector = visibleProductInstancesSelector;
		AddNestedItems(RootItem, productInstances);
		SelectVisibleCommand = new RelayCommand(_ => _visibleProductInstancesSelector is not null, _ => SelectVisible());
	}

	/// <summary>
	/// Checks the instances the open view shows and unchecks the others; offered only when the view shows the
	/// exported model.
	/// </summary>
	public ICommandInvalidatable SelectVisibleCommand { get; }

	public ConstantSet<InstanceId> GetExcludedObjects()
	{
		var excludedObjects = ConstantSet.CreateBuilder<InstanceId>();
		foreach (var item in GetInstanceItems())
		{
			if (item.IsChecked == false)
				excludedObjects.Add(item.Id);
		}

		return excludedObjects.MoveToConstant();
	}

	internal void ApplyExcludedObjects(ExcludedObjectsToIfcExport excludedObjects)
	{
		Guard.ThrowIf.Argument.IsNull(excludedObjects);
		// The saved set replaces the whole state: instances not in it are checked.
		foreach (var item in GetInstanceItems())
		{
			item.IsChecked = excludedObjects.Contains(item.Id) == false;
		}
	}

	private void SelectVisible()
	{
		Guard.ThrowIf.Variable.IsNull(_visibleProductInstancesSelector);
		var visibleInstances = _visibleProductInstancesSelector.GetVisibleProductInstancesIds();
		foreach (var item in GetInstanceItems())
		{
			item.IsChecked = visibleInstances.Contains(item.Id);
		}
	}

	/// <summary>
	/// Every instance item below the product's, depth first.
	/// </summary>
	private IEnumerable<CheckableProductInstanceItem> GetInstanceItems()
	{
		var items = new Stack<CheckableProductInstanceItem>(RootItem.Items);
		while (items.Count > 0)
		{
			var item = items.Pop();
			yield return item;
			foreach (var nestedItem in item.Items)
			{
				items.Push(nestedItem);
			}
		}
	}

	/// <summary>
	/// The instances listed under the item's id (the product's id for its own instances, an instance's id for the
	/// ones nested in it), each with its own nested ones.
	/// </summary>
	private static void AddNestedItems(CheckableProductInstanceItem parent, ProductInstancesToExport productInstances)
	{
		if (!productInstances.NestedProductInstances.TryGetValue(parent.Id, out var nestedInstances))
			return;
		foreach (var nestedInstance in nestedInstances!)
		{
			var item = new CheckableProductInstanceItem(new ProductInfo(new ProductId(nestedInstance.Id.AsUntyped()), nestedInstance.Name), null);
			AddNestedItems(item, productInstances);
			parent.Add(item);
		}
	}
}
