/*
 * Presents one option of a shared choice model as a bindable item. IsChosen is read from the model
 * by reference identity and is never stored here, so the item reports a change only when
 * OnChoiceChanged is called.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionOptionViewModel : INotifyPropertyChanged
{
    private readonly IfcModelConstructionChoiceModel _model;

    internal IfcModelConstructionOptionViewModel(
        IfcModelConstructionChoiceModel model,
        IfcModelConstructionChoiceOption option,
        string title)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(option);
        Guard.ThrowIf.Argument.IsNull(title);
        _model = model;
        Option = option;
        Title = title;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public string Title { get; }

    public bool IsChosen
    {
        get => ReferenceEquals(_model.ChosenOption, Option);
        // Setting false is ignored: an option stops being chosen only when another option is
        // chosen.
        set { if (value) _model.Choose(Option); }
    }

    private IfcModelConstructionChoiceOption Option { get; }

    internal void OnChoiceChanged() => OnPropertyChanged(nameof(IsChosen));

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
