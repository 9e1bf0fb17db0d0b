/*
 * Holds one sketch name, the shared product collection and the product chosen for that sketch. It
 * raises no change notifications.
 */
using Eldeza.ProductCategorization.Data;

namespace Eldeza.CadConnectionPoints.Commands.ViewModels;

public sealed class SketchToPointRowViewModel
{
	private CategorizedProduct _selectedPoint;

	public SketchToPointRowViewModel(string sketchName, ProjectAndStandardProductCollection points)
	{
		Guard.ThrowIf.Argument.IsNull(points);
		Guard.ThrowIf.Argument.IsNull(sketchName);
		SketchName = sketchName;
		Points = points;
		// First throws on an empty collection, so callers must pass a non-empty one.
		_selectedPoint = Points.First();
	}

	public string SketchName { get; }
	public ProjectAndStandardProductCollection Points { get; }

	public CategorizedProduct SelectedPoint
	{
		get => _selectedPoint;
		set
		{
			// Null is rejected, so a selection always exists after construction.
			Guard.ThrowIf.Argument.IsNull(value);
			_selectedPoint = value;
		}
	}
}
