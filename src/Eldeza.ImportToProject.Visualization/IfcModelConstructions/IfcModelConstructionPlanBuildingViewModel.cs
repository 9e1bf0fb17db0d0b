using System.ComponentModel;
using Eldeza.Import.Commands.IfcModelConstructions;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

/// <summary>
/// One mark on the plan. Its position can be moved and its highlight changed; everything else is
/// fixed at construction.
/// </summary>
internal sealed class IfcModelConstructionPlanBuildingViewModel : INotifyPropertyChanged
{
    private bool _isHighlighted;

    internal IfcModelConstructionPlanBuildingViewModel(
        double left,
        double top,
        double markAngle,
        IfcModelConstructionStatus status,
        string toolTip,
        IfcModelImportedConstructionTree.NodeNumber? fileBuildingNumber)
    {
        Guard.ThrowIf.Argument.IsNull(toolTip);
        Left = left;
        Top = top;
        MarkAngle = markAngle;
        Status = status;
        ToolTip = toolTip;
        FileBuildingNumber = fileBuildingNumber;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Left, in pixels of the plan.</summary>
    public double Left { get; private set; }

    /// <summary>Top, in pixels of the plan.</summary>
    public double Top { get; private set; }

    /// <summary>Angle of the rotation of the mark, in degrees.</summary>
    public double MarkAngle { get; }

    public string ToolTip { get; }

    public IfcModelConstructionStatus Status { get; }

    public bool IsHighlighted
    {
        get => _isHighlighted;
        internal set
        {
            // Raises no event when the value has not changed, so bindings are not refreshed
            // needlessly.
            if (_isHighlighted == value)
            {
                return;
            }

            _isHighlighted = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsHighlighted)));
        }
    }

    /// <summary>The building of the file the mark stands for; none if it stands for an unused building of the project.</summary>
    internal IfcModelImportedConstructionTree.NodeNumber? FileBuildingNumber { get; }

    /// <summary>
    /// Both coordinates are set before either event is raised, so listeners never see a half-moved
    /// mark.
    /// </summary>
    internal void MoveTo(double left, double top)
    {
        Left = left;
        Top = top;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Left)));
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Top)));
    }
}
