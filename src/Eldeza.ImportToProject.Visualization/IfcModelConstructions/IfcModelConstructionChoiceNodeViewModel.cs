/*
 * Base class for the nodes of the dialog's choice tree. Each node has a name, an optional remark
 * and a fixed list of children, plus IsExpanded and IsSelected, which raise PropertyChanged only
 * when their value really changes. Subclasses call the protected OnPropertyChanged to report their
 * own derived properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal abstract class IfcModelConstructionChoiceNodeViewModel : INotifyPropertyChanged
{
    private bool _isSelected;
    /// <summary>
    /// Nodes start expanded, so the whole tree is visible at first.
    /// </summary>
    private bool _isExpanded = true;

    private protected IfcModelConstructionChoiceNodeViewModel(
        string name,
        string remark,
        IReadOnlyList<IfcModelConstructionChoiceNodeViewModel> children)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(remark);
        Guard.ThrowIf.Argument.IsNull(children);

        Name = name;
        Remark = remark;
        Children = children;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Name { get; }

    public string Remark { get; }

    /// <summary>
    /// An empty remark counts as no remark; branch nodes always pass string.Empty.
    /// </summary>
    public bool HasRemark => Remark.Length > 0;

    public IReadOnlyList<IfcModelConstructionChoiceNodeViewModel> Children { get; }

    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            // Assigning the current value raises no event, which avoids redundant notifications
            // back to the binding.
            if (_isExpanded == value)
            {
                return;
            }

            _isExpanded = value;
            OnPropertyChanged();
        }
    }

    public bool IsSelected
    {
        get => _isSelected;
        set
        {
            if (_isSelected == value)
            {
                return;
            }

            _isSelected = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Called from a setter with no argument, CallerMemberName fills in that property's name;
    /// derived classes pass the name explicitly for computed properties.
    /// </summary>
    private protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
