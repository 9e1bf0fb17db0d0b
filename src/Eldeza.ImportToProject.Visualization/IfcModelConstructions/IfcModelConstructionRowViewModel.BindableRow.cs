/*
 * Holds one display row of the construction comparison: a file-side tree node with its name,
 * elevation and indent, and a construction cell with its text, tool-tip, status and indent. Every
 * value is fixed when the row is built except IsHighlighted, which is the only property that
 * raises PropertyChanged.
 */
using System.ComponentModel;
using System.Windows;
using Eldeza.Import.Commands.IfcModelConstructions;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionRowViewModel : INotifyPropertyChanged
{
	private const double IndentStep = 14;
	private bool _isHighlighted;

	internal IfcModelConstructionRowViewModel(IfcModelConstructionRowFileCell fileCell, IfcModelConstructionRowConstructionCell constructionCell)
	{
		NodeIndent = ToIndent(fileCell.Depth);
		NodeName = fileCell.Name;
		ElevationText = fileCell.ElevationText;
		FileBuildingNumber = fileCell.BuildingNumber;
		ConstructionIndent = ToIndent(constructionCell.Depth);
		ConstructionText = constructionCell.Text;
		ConstructionToolTip = constructionCell.ToolTip;
		Status = constructionCell.Status;
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	public Thickness NodeIndent { get; }
	public Thickness ConstructionIndent { get; }
	public string NodeName { get; }
	public string ElevationText { get; }
	public string ConstructionText { get; }
	public string ConstructionToolTip { get; }
	public IfcModelConstructionStatus Status { get; }

	public bool IsHighlighted
	{
		get => _isHighlighted;
		internal set
		{
			// An event is raised only on an actual change; assigning the current value again stays
			// silent.
			if (_isHighlighted == value)
			{
				return;
			}

			_isHighlighted = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsHighlighted)));
		}
	}

	/// <summary>
	/// Number of the nearest plan-unit node on the file side, the node itself included, as chosen
	/// by the rows builder; null when no such node lies on the path from the root.
	/// </summary>
	internal IfcModelImportedConstructionTree.NodeNumber? FileBuildingNumber { get; }

	/// <summary>
	/// Converts tree depth into a left margin of 14 units per level with zero on the other sides;
	/// for example, depth 3 gives a left inset of 42.
	/// </summary>
	private static Thickness ToIndent(int depth)
	{
		return new Thickness(depth * IndentStep, 0, 0, 0);
	}
}
