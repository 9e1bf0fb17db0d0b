using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization;

/// <summary>
/// A group of the IFC export filter: a tree of checkable product instances under one root.
/// </summary>
public abstract class IfcExportFilterGroupViewModel
{
	protected IfcExportFilterGroupViewModel(CheckableProductInstanceItem rootItem, bool isRootShown)
	{
		Guard.ThrowIf.Argument.IsNull(rootItem);
		RootItem = rootItem;
		IsRootShown = isRootShown;
	}

	public CheckableProductInstanceItem RootItem { get; }

	/// <summary>
	/// Whether the view shows the root itself or only its items.
	/// </summary>
	public bool IsRootShown { get; }
}
