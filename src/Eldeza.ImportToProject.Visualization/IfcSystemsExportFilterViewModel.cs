/*
 * Shows the systems available for IFC export as a checklist under an unnamed root item, with an
 * extra italic no-system entry added after the supplied systems. Unchecked items count as
 * excluded. GetExcludedSystems reads the exclusions from the check states, and
 * ApplyExcludedSystems restores the check states from a stored exclusion set. Both look only at
 * the root's direct children, so any deeper items are ignored.
 */
using System.Collections.Generic;
using Eldeza.Cloning.Data;
using Eldeza.Functional;
using Eldeza.Import.Commands;
using Eldeza.ImportToProject.Visualization.Resources;
using Eldeza.ImportToProject.Visualization.UserData;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Strings = Eldeza.ImportToProject.Visualization.Resources.Strings;

namespace Eldeza.ImportToProject.Visualization;

public sealed class IfcSystemsExportFilterViewModel : IfcExportFilterGroupViewModel
{
	public IfcSystemsExportFilterViewModel(ConstantList<ProductInfo> systems)
		: base(new CheckableProductInstanceItem(new ProductInfo(ProductId.Empty, string.Empty), new SystemItemComparer()), false)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(systems.IsValid);
		Initialize(systems);
	}

	public ConstantSet<InstanceId> GetExcludedSystems()
	{
		var excludedSystems = ConstantSet.CreateBuilder<InstanceId>();
		foreach (var item in RootItem.Items)
		{
			if (item.IsChecked == false)
				excludedSystems.Add(item.Id);
		}
		// An empty result means every item is checked.
		return excludedSystems.MoveToConstant();
	}

	internal void ApplyExcludedSystems(ExcludedSystemsToIfcExport excludedSystems)
	{
		Guard.ThrowIf.Argument.IsNull(excludedSystems);
		foreach (var item in RootItem.Items)
		{
			// An item is checked exactly when its ID is absent from the stored set, so a system
			// that was not excluded when the set was saved ends up checked.
			item.IsChecked = excludedSystems.Contains(item.Id) == false;
		}
	}

	private void Initialize(ConstantList<ProductInfo> systems)
	{
		foreach (var system in systems)
		{
			RootItem.Add(new CheckableProductInstanceItem(system, null));
		}
		// The no-system entry is built on the empty product ID. It shares the ID-based exclusion
		// of the real systems, but gets an italic name and its own tooltip.
		RootItem.Add(new CheckableProductInstanceItem(new ProductInfo(ProductId.Empty, Eldeza.ModelsRepository.BasicData.Resources.Strings.NoSystem), null)
		{
			Name = FormattedText.CreateItalic(Eldeza.ModelsRepository.BasicData.Resources.Strings.NoSystem),
			Tooltip = Strings.NoSystemFilterTooltip,
		});
	}

	/// <summary>
	/// Passes every comparison to a TreeViewItemComparer.
	/// </summary>
	private sealed class SystemItemComparer : Comparer<CheckableProductInstanceItem>
	{
		public override int Compare(
			CheckableProductInstanceItem? left,
			CheckableProductInstanceItem? right)
		{
			return _nameComparer.Compare(left, right);
		}

		private readonly TreeViewItemComparer<CheckableProductInstanceItem> _nameComparer = new();
	}
}
