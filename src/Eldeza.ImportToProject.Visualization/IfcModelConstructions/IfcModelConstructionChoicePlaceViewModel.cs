/*
 * A leaf of the choice tree tied to one option of a shared choice model; it has no children and
 * reads its chosen state from the model instead of storing it. Whoever owns these view models must
 * call OnChoiceChanged after the model's selection changes, so that bindings to IsChosen refresh.
 */
using System;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionChoicePlaceViewModel : IfcModelConstructionChoiceNodeViewModel
{
    private readonly IfcModelConstructionChoiceModel _model;

    internal IfcModelConstructionChoicePlaceViewModel(
        IfcModelConstructionChoiceModel model,
        IfcModelConstructionChoiceOption option,
        string name,
        string remark)
        : base(name, remark, Array.Empty<IfcModelConstructionChoiceNodeViewModel>())
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(option);
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(remark);

        _model = model;
        Option = option;
    }

    /// <summary>
    /// Compares by reference, the same way the model identifies its options.
    /// </summary>
    public bool IsChosen => ReferenceEquals(_model.ChosenOption, Option);

    public bool IsAcceptable => Option.IsAcceptable;

    internal IfcModelConstructionChoiceOption Option { get; }

    internal void OnChoiceChanged()
    {
        OnPropertyChanged(nameof(IsChosen));
    }
}
